/*
 * Keeps a puzzle state as binary vectors built from a square set of operations, each a vector as
 * long as the model, and from loops. A loop picks operations whose vectors add up to zero.
 * ApplyOperation adds an operation's vector to the state and adds that operation's one-component
 * vector to an operations record. OptimizeState then adds loops to the record for as long as that
 * lowers its power. Complexity is fixed at construction as the power of maxCombination, the
 * all-ones vector after each loop in turn has passed through the maximizer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace LogicModel
{
    [Serializable]
    public sealed class BinaryModel
    {
        public const int MaxSize = 32;
            
        [SerializeField] List<BinaryVector> operationsList;
        [SerializeField] List<BinaryVector> loopsList;
        [SerializeField] int _complexity;

        [SerializeField] ILoopMaximizer maximizer;

        [SerializeField] BinaryVector _stateVector;
        [SerializeField] BinaryVector _operationsStateVector;

        /// <summary>
        /// Order matters here. Operations are checked before loops because LoopsCheck takes its
        /// size from them. The maximizer must be set before maxCombination is read for complexity.
        /// A null loops sequence becomes an empty list.
        /// </summary>
        public BinaryModel (IEnumerable <BinaryVector> operations, IEnumerable <BinaryVector> loops, ILoopMaximizer maximizer)
        {
            if (maximizer == null)
                throw new ArgumentException("Null maximizer reference");

            operationsList = operations.ToList();
            OperationsCheck(operationsList);

            loopsList = loops == null ? new List <BinaryVector>() : loops.ToList();
            LoopsCheck(loopsList, operationsList);

            this.maximizer = maximizer;

            _complexity = maxCombination.power;

            _stateVector = BinaryVector.ZeroVector(size);
            _operationsStateVector = BinaryVector.ZeroVector(size);
        }

        void LoopsCheck(List<BinaryVector> loopsList, List<BinaryVector> operationsList)
        {
            int size = operationsList.Count;
            // Each loop needs one component per operation, and the operations it selects must sum
            // to zero; e.g. loop 1,1,0 passes only if operations 0 and 1 add up to the zero
            // vector.
            foreach (var loop in loopsList)
            {
                if (loop.size != size)
                    throw new ArgumentException("Wrong loop size");

                BinaryVector sumOperations = BinaryVector.ZeroVector(size);
                for (int i = 0; i < loop.size; i++)
                {
                    if (loop[i] == BVComponent.one)
                        sumOperations += operationsList[i];
                }

                if (!sumOperations.isZero)
                    throw new ArgumentException("Wrong loop error");
            }
        }

        void OperationsCheck(List<BinaryVector> operationsList)
        {
            // An empty operations list throws here from the List indexer, before any size check.
            int size = operationsList[0].size;

            //количество операций должно равняться размерности
            if (operationsList.Count != size)
                throw new ArgumentException("Model size error");

            // Each operation must be as long as the model and have a one at its own index, so
            // operation i always affects component i.
            for(int i = 0; i < size; i++)
            {
                if (operationsList[i].size != size)
                    throw new ArgumentException("Operation size error");

                if (operationsList[i][i] != BVComponent.one)
                    throw new ArgumentException("Operation Error");
            }
        }

        public int complexity {get { return _complexity; } } 

        public int size { get {return operationsList.Count; } }

        public BinaryVector stateVector { get { return _stateVector; } }

        public BinaryVector operationsStateVector { get { return _operationsStateVector; } }

        public void ApplyOperation (int num)
        {
            // ArgumentOutOfRangeException is thrown before any vector changes; PuzzleModel catches
            // it and logs an error.
            if (num < 0 || num >= size)
                throw new ArgumentOutOfRangeException("Operation number out of range");
            
            _stateVector += operationsList[num];
            _operationsStateVector += BinaryVector.OneComponentVector(size, num);
            // Runs after every move, so the record is reduced again each time a bit is added.
            OptimizeState();
        }

        public BinaryVector maxCombination
        {
            get
            {
                // Starts from every operation selected and lets the maximizer adjust it once per
                // loop, in list order. With no loops the result stays the all-ones vector.
                BinaryVector result = BinaryVector.OneVector(size);
                loopsList.ForEach ( x => result = maximizer.MaximizeVector(result, x) );
                return result; 
            }
        }

        /// <summary>
        /// Clears both vectors but keeps the operations, loops and complexity set at construction.
        /// </summary>
        public void Reset()
        {
            _stateVector = BinaryVector.ZeroVector(size);
            _operationsStateVector = BinaryVector.ZeroVector(size);
        }

        void OptimizeState ()
        {
            // Tries the loops in order. Whenever adding a loop lowers the record's power, it keeps
            // the result and restarts from the first loop, and it stops only after a full pass
            // with no drop.
            int counter = 0;
            while (counter < loopsList.Count)
            {
                BinaryVector possibleState = _operationsStateVector + loopsList[counter];
                if (possibleState.power < _operationsStateVector.power)
                {
                    _operationsStateVector = possibleState;
                    counter = 0;
                    continue;
                }
                counter++; 
            }
        }
    }
}
