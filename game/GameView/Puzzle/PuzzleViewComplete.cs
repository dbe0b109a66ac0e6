/*
 * Puzzle board view that connects vertex components to the play logic. Taps arrive through the
 * assigned motion source; a tapped vertex plays a sound, and its list index is sent as
 * IPlayViewEvents.VertexPush to handlers on this same GameObject. The presenter drives the
 * vertices back through SetVertex, ShowHint and CompletePuzzle. The view counts the vertices'
 * move-made and complete events and reports MoveMade or PuzzleComplete only after as many reports
 * as there are vertices.
 */
namespace GameView.Puzzle {

  using System;
  using System.Collections.Generic;

  using AudioSystem;
  using PuzzleMVP;
  using Presenter.Play;
  using StandardAssets.MotionInput;

  using UnityEngine;
  using UnityEngine.EventSystems;

  /// \brief View Component that Represent Puzzle View
  /// \nosubgrouping
  public sealed class PuzzleViewComplete : PuzzleViewBase, IPlayPresenterEvents {

    #region Editor Fields

    [SerializeField] AudioClip moveClip;
    [SerializeField] AudioClip completeClip;
    /// <summary>
    /// List order defines the vertex numbers: index i is the number used by SetVertex, ShowHint and
    /// VertexPush.
    /// </summary>
    [SerializeField, HideInInspector] List<VertexBase> vertexList =  new List<VertexBase>();

    #endregion

    #region Private Properties

    /// \brief container for field '_motion'
    private DiscreteMotionBase _motion;

    /// \brief Count for inner vertex events
    int vertexCompleteNum;
    /// <summary>
    /// Both counters return to zero each time they reach vertexList.Count.
    /// </summary>
    int vertexMovesNum ;

    #endregion

  #region Unity Events

    private void Awake() {
      // adds events handlers from vertices
      vertexList.ForEach (x => {
        x.MoveMadeEvent      += MoveMadeCallback;
        x.VertexCompleteEvent += VertexCompleteCallback;
      });
    }

    private void OnDestroy() {
       // Uses Unity's object truth test, so a motion component that has been destroyed is skipped
       // as well.
       if (motion) {
        motion.MotionCompleteEvent -= MotionCallback;
      }
    }

    #endregion

    #region IPlayPresenterEvents

    public   void CompletePuzzle() {

      SoundManager.instance.PlayEffect (completeClip);
      // Sets the complete animation state on every vertex after the completion sound starts.
      vertexList.ForEach(x => {x.VertexComplete();});
    }

    #endregion

    #region PuzzleViewBase

    public   override void SetVertex(int vertexNumber, bool state) {
      // vertexNumber must be a valid list index; otherwise the list indexer throws.
      vertexList[vertexNumber].state = state;
    }

    public   override void ShowHint(int vertexNumber) {
      vertexList[vertexNumber] . ShowHint();
    }

    #endregion

    #region Properties

    /// \copydoc PuzzleView::motion
    public    DiscreteMotionBase motion {
      get { return _motion; }
      // Detaches from the previous source before switching, so reassigning never leaves two
      // subscriptions; assigning null only detaches.
      set {
        if (_motion) {
          motion.MotionCompleteEvent -= MotionCallback;
        }
        _motion = value;
        if (_motion) {
          motion.MotionCompleteEvent += MotionCallback;
        }
      }
    }

    #endregion
    #region Inner Commands

    private void MotionCallback (MotionData data) {

      // A tap that hit no object is logged and ignored.
      if (data.selectedObject == null) {
        Debug.LogError ("PuzzleView Error: Null Object Selected");
        return;
      }

      var vertex = data.selectedObject.GetComponent <VertexBase>();
      if (vertex != null) {

        SoundManager.instance.PlayEffect (moveClip);

        // FindIndex yields -1 for a vertex that is not in vertexList, and that value is sent as
        // is.
        var vertexNum =  vertexList.FindIndex(x => x == vertex);

        // push event to parent (Presenter) via MV-home event
        ExecuteEvents.Execute<IPlayViewEvents> (gameObject, null,
                                                                 (x, y) => x.VertexPush(vertexNum)
                                                                );
      }
    }

    private void MoveMadeCallback() {
      vertexMovesNum++;
      // Example: with 4 vertices, the fourth MoveMadeEvent raises MoveMade once and restarts the
      // count. Setting a Vertex to the state it already has also counts, because Vertex raises
      // MoveMadeEvent in that case.
      if(vertexMovesNum == vertexList.Count) {
        vertexMovesNum = 0;
        ExecuteEvents. Execute<IPlayViewEvents> (gameObject, null,
                                              (x, y) => x.MoveMade()
                                             );
      }
    }

    private void VertexCompleteCallback() {
      vertexCompleteNum++;
      // Same counting as moves: PuzzleComplete is raised once per full round of vertex reports.
      if(vertexCompleteNum == vertexList.Count) {
        vertexCompleteNum = 0;
        ExecuteEvents. Execute<IPlayViewEvents> (gameObject, null,
                                                 (x, y) => x.PuzzleComplete()
                                                );
      }
    }

    #endregion

  }}
