/*
 * Abstract face of the localization singleton, which components reach through instance. GetString
 * and the event default to no-op forms, so a subclass overrides only what it needs.
 */
using Localization.Stub;
using System.Collections.Generic;
using System.Globalization;

namespace Localization
{
    public abstract class LocalizationSystemBase : ExistComponentSingleton<LocalizationSystemBase>
    {
        public abstract CultureInfo currentCulture { get; set; }

        public abstract List<CultureInfo> avalibleCultures { get; protected set; }

        public abstract CultureInfo systemCulture { get; }

        internal virtual string GetString(string stringName) { return null; }

        internal virtual event System.Action<LocalizationSystemBase> CultureChangedEvent = (k) => { };
    }
}
