/*
 * Keeps the player's hint count in a HintsDataComponent held by a data container, and raises
 * events when the count changes. Each access reads the component from the container again. Each
 * change is written back with SetComponent before HintsNumberChangedEvent reports the new count.
 * GetHint spends one hint, or at zero raises ZeroHintsEvent and returns false without storing
 * anything.
 */
using System;
using UnityEngine;
using GameData;
using StandardAssets.DataContainer;

namespace Hints
{
    public sealed class HintManager : HintManagerBase
    {
        [SerializeField] DataConteinerBase dataContainer = default;

        /// <summary>
        /// Starting with an empty delegate lets the event be raised without a null check when
        /// nobody has subscribed.
        /// </summary>
        public override event Action<uint> HintsNumberChangedEvent = delegate {};

        public override event Action ZeroHintsEvent = delegate {};

        public override uint hintsCount 
        {
            get 
            {
                return GetData().hintsNumber;
            }  
        }

        public override void AddHints(uint number)
        {
            // Adding zero is logged as an error, and it neither stores data nor raises an event.
            if (number == 0)
            {
                Debug.LogError("HintManager Error: Try to Add Zero Hints");
                return;
            }
                
            var hintData = GetData();
            hintData.hintsNumber+=number;
            dataContainer.SetComponent(hintData);

            HintsNumberChangedEvent(hintData.hintsNumber);
        }

        public override bool GetHint()
        {
            var hintData = GetData();
            if (hintData.hintsNumber == 0)
            {
                ZeroHintsEvent();
                return false;
            }
            
            hintData.hintsNumber--;
            dataContainer.SetComponent(hintData);

            HintsNumberChangedEvent(hintData.hintsNumber);
            return true;
        }

        HintsDataComponent GetData()
        {
            HintsDataComponent hintData = dataContainer.GetComponent<HintsDataComponent>();
            if (hintData == null)
                StandardAssets.ErrorControl.FailGame("null data");

            return hintData;
        }
    }
}
