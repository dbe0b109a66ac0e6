/*
 * Abstract asset type that exposes one localized string.
 */
using UnityEngine;

namespace Localization
{
    public abstract class StringLocalizatorBase : ScriptableObject
    {
        public abstract string localizedString { get; }
    }
}
