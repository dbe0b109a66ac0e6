/*
 * Serializable data component that holds only the unsigned count of hints.
 */
using System;
using StandardAssets.DataContainer;

namespace GameData
{
    [Serializable]
    public sealed class HintsDataComponent : IDataComponent
    {
        public uint hintsNumber;
    }
}
