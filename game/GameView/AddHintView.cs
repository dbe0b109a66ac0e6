/*
 * Shows a hint-award message by writing the count and reason into a text field, then firing an
 * animator trigger that plays the message animation.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameView
{
    public sealed class AddHintView : AddHintViewBase
    {
        #region Fields

        [SerializeField]
        private Text messageText;

        [SerializeField]
        private Animator animator;

        [SerializeField][HideInInspector]
        private int showViewTriggerHash = Animator.StringToHash( "ShowHintMessageTrigger" );

        #endregion Fields

        #region AddHintViewBaseImpl
        public override void AddHintMessage( uint num, string reason )
        {
            // The count and reason are joined by one space, so 3 and "bonus" show as "3 bonus".
            messageText.text = $"{num} {reason}";
            animator.SetTrigger( showViewTriggerHash );
        }
        #endregion AddHintViewBaseImpl
    }
}
