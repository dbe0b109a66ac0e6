#if (UNITY_ANDROID || (UNITY_IPHONE && !NO_GPGS))
namespace GooglePlayGames
{
    using System;
    using GooglePlayGames.BasicApi;
    using UnityEngine.SocialPlatforms;
    using GooglePlayGames.Native.PInvoke;

    // internal delegate for reporting progress async
    internal delegate void ReportProgress(string id, double progress,
            Action<bool> callback);

    //
    // ABSTRACT INTERFACES
    //
    internal interface TokenClient
    {
        string GetEmail();

        // Returns the OAuth 2.0 authorization code, if one was requested using
        // requestAuthCode.
        string GetAuthCode();

        // Returns the OpenID Connect ID token, if one was requested using
        // requestIdToken.
        string GetIdToken();

        // Sign the user out.  This prevents silent sign-in from occurring the next
        // time the app is started.
        void Signout();

        // Configuration methods:
        // Should return an OAuth2 authorization code?
        // forceRefresh: if true, will obtain a new auth code every time.
        void SetRequestAuthCode(bool flag, bool forceRefresh);

        // Request user email (obtainable via GetEmail())
        void SetRequestEmail(bool flag);

        // Request ID Token (obtainable via GetIdToken())
        void SetRequestIdToken(bool flag);

        // Web Client ID to use as the audience for the auth code and ID token.
        void SetWebClientId(string webClientId);

        // Account name to pass to Google Sign-In. (Sets account)
        void SetAccountName(string accountName);

        // Scopes to use to use in addition to the defaults in Google Sign-In.
        void AddOauthScopes(string[] scopes);

        // Sets whether Google Plus views can be shown in windows other than the top window if
        // an Activity is available, such as straight after sign-in.
        void SetHidePopups(bool flag);

        bool NeedsToRun();

        void FetchTokens(Action<int> callback);
    }

    /// <summary>
    /// Reprents the Implementation of PlayGamesPlatform, which allows us to send
    /// messages to the platform-specific implementation without having to go
    /// through Unity's PlayGamesHelperObject.
    /// </summary>
    internal interface IClientImpl
    {
        /// <summary>
        /// Retrieves the current stats of the logged in player. This will include
        /// data such as the average session length in seconds, the days since the
        /// last play, and the player's percentile for session length and spend
        /// probability.
        /// </summary>
        /// <param name="apiClientPtr">API client for the current platform</param>
        /// <param name="callback">Callback used to send back the retrieved stats.</param>
        void GetPlayerStats(System.IntPtr apiClientPtr,
            Action<CommonStatusCodes, PlayerStats> callback);

        void SetGravityForPopups(System.IntPtr apiClient, Gravity gravity);

        TokenClient CreateTokenClient(bool reset);

        Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration(
            PlayGamesClientConfiguration clientConfig);
    }
}
#endif
