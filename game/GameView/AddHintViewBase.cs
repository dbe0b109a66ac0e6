/*
 * Abstract view contract for showing a hint-award message with a count and a reason.
 */
using UnityEngine;

namespace GameView
{
    public abstract class AddHintViewBase : MonoBehaviour
    {
        public abstract void AddHintMessage( uint num, string reason );

    }
}
