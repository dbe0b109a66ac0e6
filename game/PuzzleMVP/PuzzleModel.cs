/*
 * Wraps a serialized BinaryModel for the view side. It turns the model's vectors into lists of
 * indices or bools, and after each change it sends ModelChangedMessage with the new state to
 * IModelEvents handlers on this GameObject. MakeMove applies one operation. NewCombination resets
 * the model and then applies every operation listed in maxCombination to build the starting state.
 */
using LogicModel;
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace PuzzleMVP
{
    public sealed class PuzzleModel : PuzzleModelBase
    {
        [SerializeField, HideInInspector]
        BinaryModel binaryModel;

        public override List<int> maxCombination 
        {
            get 
            {
                return BinaryVectorToComponentList(binaryModel.maxCombination);
            }
        }

        public override List<int> operationsState 
        {
            get 
            {
                return BinaryVectorToComponentList(binaryModel.operationsStateVector);
            }
        }

        public override List<bool> state 
        {
            get 
            {
                List<bool> result = new List<bool>(binaryModel.stateVector.size);
                foreach (var x in binaryModel.stateVector)
                {result.Add(x == BVComponent.one);}

                return result;
            }
        }

        public override int complexity { get {return binaryModel.complexity;} }

        public override void MakeMove (int number)
        {
            try
            {
                binaryModel.ApplyOperation (number);
                // The message goes out only after the operation succeeds. An out-of-range number
                // logs an error and leaves the model unchanged.
                ExecuteEvents.Execute<IModelEvents>(gameObject, null, (x,y) => x.ModelChangedMessage(state));
            }
            catch (ArgumentOutOfRangeException)
            {
               Debug.LogError("Move number is out of range");
            }
        }

        public override void NewCombination ()
        {
            binaryModel.Reset();
            // maxCombination is read once into a new list of indices, and ApplyOperation does not
            // touch the loops it is built from.
            maxCombination.ForEach (x => binaryModel.ApplyOperation(x) );
            ExecuteEvents.Execute<IModelEvents>(gameObject, null, (x,y) => x.ModelChangedMessage(state));
        }

        #region Helpers

        /// <summary>
        /// Lists the indices whose component is one, in ascending order; e.g. vector 1,0,1,1 gives
        /// 0, 2, 3. The list's starting capacity is the vector's power.
        /// </summary>
        static List<int> BinaryVectorToComponentList (BinaryVector bv) 
        {
            List<int> result = new List<int> (bv.power);
            for (int i = 0; i < bv.size; i++)
            {
                if (bv[i] == BVComponent.one)
                   result.Add(i);
            }

            return result;
        }

        #endregion
    }
}
