/*
 * Abstract level-select view holding the serialized list of previews, the holder object they sit
 * in and the distance between blocks, all hidden in the inspector.
 */
namespace GameView.MainMenu {

  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;

  using UnityEngine;

  public abstract class LevelSelectViewBase : MonoBehaviour {

    #region Properties

    /// <summary>
    /// Builds a new read-only wrapper on each access, so callers can read the previews but cannot
    /// add or remove them.
    /// </summary>
    public   ReadOnlyCollection <LevelPreviewBase> levelPreviewsList {
      get {return _levelPreviewsList.AsReadOnly();}
    }

    #endregion

    #region API

    public   abstract void SetBlockInstantly(int blockNum);

    public   abstract void SetBlock(int blockNum);

    public   abstract event Action <int, int> StartGameEvent;

    #endregion

    #region Protected Fields

    [SerializeField, HideInInspector] protected List<LevelPreviewBase>  _levelPreviewsList;

    [SerializeField, HideInInspector] protected GameObject     levelsHolder;

    [SerializeField, HideInInspector] protected int      blockOffset;

    #endregion
  }
}
