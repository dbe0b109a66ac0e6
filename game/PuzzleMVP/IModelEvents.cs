/*
 * Receives the model's full vertex state, one flag per vertex, after a change.
 */
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace PuzzleMVP
{
    public interface IModelEvents : IEventSystemHandler
    {
        void ModelChangedMessage(List<bool> state);
    }
}
