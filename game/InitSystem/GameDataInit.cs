/*
 * Supplies the default data components to the base ComponentsInitializer: one new instance each of
 * game progress, hint data and game settings.
 */
using System.Collections.Generic;
using StandardAssets.DataContainer;
using StandardAssets.InitSystem;


namespace InitSystem
{
    public sealed class GameDataInit : ComponentsInitializer
    {
        protected override List<IDataComponent> GetDefaultComponents ()
        {
            return new List<IDataComponent>
            {
                new GameStatistics.GameProgress(),
                new GameData.HintsDataComponent(),
                new GameData.GameSettings()
            };
        }
    }
}
