/*
 * Relays puzzle completion to another scene object through Unity's event system, calling
 * CompletePuzzle on the IPlayPresenterEvents components of otherObject. The motion property is
 * only stored here.
 */
using StandardAssets.Annotations;
using StandardAssets.MotionInput;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Presenter.Play.Tutorial
{
    /// <summary>
    /// Message Bus class. For sending messages to other scene objects.
    /// </summary>
    [UsedImplicitly]
    public sealed class PresenterMessageBus : MonoBehaviour, IPlayPresenterEvents
    {
        [SerializeField] [CanBeNull] private GameObject otherObject;

        public void CompletePuzzle()
        {
            ExecuteEvents.Execute<IPlayPresenterEvents>(otherObject, null, (listener, eventData) => listener.CompletePuzzle());
        }

        public DiscreteMotionBase motion { get; set; }
    }
}
