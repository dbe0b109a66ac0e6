/*
 * Abstract level preview: block and level numbers kept in hidden serialized fields and exposed
 * read-only, plus the state property and the start event.
 */
namespace GameView.MainMenu {
  using System;
  using UnityEngine;

    public abstract class LevelPreviewBase : MonoBehaviour {

    public    int blockNum  { get { return _blockNum;} }
    public    int levelNum  { get { return _levelNum;} }

    public    abstract LevelPreviewStateEnum  previewState {get; set;}
    [SerializeField, HideInInspector] int _blockNum;
    [SerializeField, HideInInspector] int _levelNum;

    public   abstract event Action <int, int> GameStartEvent;
  }
}
