#if UNITY_ANDROID

using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender of the user for ad requests.
    /// </summary>
    public enum Gender
    {
        Unknown = 0, // Unknown gender.
        Male = 1,    // Male gender.
        Female = 2,  // Female gender.
    }
}

#endif
