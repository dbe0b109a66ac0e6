using System;
using StandardAssets.DataContainer;

namespace GameData
{
    /// <summary>
    /// Game settings tupe
    /// Music - true = запущена
    /// Auth - true = Авторизирован
    /// </summary>
    [Serializable]
    public sealed class GameSettings : IDataComponent
    {
        /// <summary>
        /// Stores the state: true means the player is signed in.
        /// </summary>
        public bool authenticationEnable;

        /// <summary>
        /// Music and effects sounds default to on for new settings.
        /// </summary>
        public bool musicEnable = true;

        public bool effectsEnable = true;

        public bool adsEnable = true;

        public System.Globalization.CultureInfo currentCulture = System.Globalization.CultureInfo.InvariantCulture;
    }
}
