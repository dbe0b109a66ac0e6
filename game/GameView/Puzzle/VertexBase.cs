namespace GameView.Puzzle {

  using System;
  using UnityEngine;

  /// <summary>
  /// Base implementation of Puzzle parts
  /// </summary>
  /// \ingroup MVP_ViewBase
  public abstract class VertexBase : MonoBehaviour
  {

    /// \brief Event that Activates then move made
    public abstract event Action MoveMadeEvent;

    /// \brief Event that Activates then puzzle complete on vertex
    public abstract event Action VertexCompleteEvent;

    /// \brief Active State of curretn vertex
    /// \auto
    public abstract bool state {get;set;}

    /// <summary>Activate Vertex Animation that Phase Completement</summary>
    public abstract void VertexComplete();

    /// <summary>Activate Hint Effect</summary>
    public abstract void ShowHint();

  }
}
