/*
 * Single puzzle vertex whose on/off state lives in its animator's ActiveState bool. Setting state
 * first clears the hint and complete flags. A real change flips ActiveState, while setting the
 * value it already has raises MoveMadeEvent at once instead.
 */
namespace GameView.Puzzle {

  using System;
  using UnityEngine;

  /// \brief MonoBehaviour-component that represent a part of puzzle
  public sealed class Vertex : VertexBase {

  #region Editor Fields

    [SerializeField] Animator animator;

    /// <summary>
    /// The hashes are cached so that animator calls skip string lookups.
    /// </summary>
    [SerializeField, HideInInspector] int hintStateHash     =  Animator.StringToHash("HintState");
    [SerializeField, HideInInspector] int activeStateHash   =  Animator.StringToHash("ActiveState");
    [SerializeField, HideInInspector] int completeStateHash =  Animator.StringToHash("CompleteState");

    #endregion

    #region Local API

    public   override event Action MoveMadeEvent = () => {};
    public   override event Action VertexCompleteEvent = () => {};
    #endregion

    #region VertexBase

    public   override bool state {
      get {return animator.GetBool(activeStateHash);}
      set {
        animator.SetBool(hintStateHash, false);
        animator.SetBool(completeStateHash, false);
        // Compares against the getter, which is the animator's current ActiveState.
        if (state == value) {
          // Reports the move right away and leaves ActiveState alone, so the board still receives
          // a move report from this vertex.
          MoveMadeEvent();
          return;
        }
        animator.SetBool(activeStateHash, value);
      }
    }

    /// <inheritdoc/>
    public   override void ShowHint() {
      animator.SetBool(hintStateHash, true);
    }

    /// <inheritdoc/>
    public   override void VertexComplete () {
      animator.SetBool(completeStateHash, true);
    }
    #endregion

    #region Methods
    private void VertexCompleteCallback() {
      VertexCompleteEvent();
    }

    private void MoveCompleteCallback() {
      MoveMadeEvent();
    }
    #endregion
  }

}
