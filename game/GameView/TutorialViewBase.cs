/*
 * Tutorial overlay contract: write-only message text and two highlight flags.
 */
using UnityEngine;

namespace GameView
{
    public abstract class TutorialViewBase : MonoBehaviour
    {
        public abstract string messageText { set; }

        public abstract bool hintHighlight { set; }

        public abstract bool undoMoveHighlight { set; }
    }
}
