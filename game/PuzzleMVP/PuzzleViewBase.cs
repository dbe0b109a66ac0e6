/*
 * Draws the puzzle: SetVertex sets one vertex's on or off look, and ShowHint marks a vertex to
 * push.
 */
using UnityEngine;

namespace PuzzleMVP
{
    public abstract class PuzzleViewBase : MonoBehaviour
    {
        public abstract void SetVertex(int vertexNumber, bool state);

        public abstract void ShowHint(int vertexNumber);
    }
}
