// Host program: plays a panel's show and hide animation, which in Unity is asset data. The panel's
// CanvasGroup follows its Animator: shown while the bool parameter is true, or for a while after the
// trigger is set; a hidden panel is transparent and takes no input.
using UnityEngine;

namespace Host
{
    sealed class PanelAnimation : MonoBehaviour
    {
        [SerializeField] private Animator animator;
        [SerializeField] private CanvasGroup group;
        [SerializeField] private string parameter;
        /// <summary>Seconds a trigger shows the panel; zero for a bool parameter.</summary>
        [SerializeField] private float triggerTime;

        private float shownUntil;

        private void Update()
        {
            var shown = animator.GetBool(parameter);
            if (triggerTime > 0)
            {
                if (shown)
                {
                    animator.ResetTrigger(parameter);
                    shownUntil = Time.time + triggerTime;
                }
                shown = Time.time < shownUntil;
            }
            group.alpha = shown ? 1 : 0;
            group.interactable = shown;
        }
    }
}
