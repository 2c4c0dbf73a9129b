// Stand-in for Google Play Games services for Unity (GooglePlayGames): not signed in until a sign-in is asked; achievement reports are kept in a list.
using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        public class Builder
        {
            public Builder RequestEmail()
            {
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        bool _isAuthenticated;

        /// <summary>
        /// Every achievement report that reached the service, in order: (achievement id, progress).
        /// </summary>
        public static readonly List<KeyValuePair<string, double>> ReportedProgress = new List<KeyValuePair<string, double>>();

        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration)
        {
        }

        public static PlayGamesPlatform Activate()
        {
            return Instance;
        }

        // The user answers the sign-in dialog with the device's local player.
        public void Authenticate(Action<bool> callback)
        {
            _isAuthenticated = true;
            if (callback != null) callback(true);
        }

        public bool IsAuthenticated()
        {
            return _isAuthenticated;
        }

        // The local player has no e-mail address to share.
        public string GetUserEmail()
        {
            return null;
        }

        public void ShowAchievementsUI()
        {
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (_isAuthenticated)
            {
                ReportedProgress.Add(new KeyValuePair<string, double>(achievementID, progress));
            }
            if (callback != null) callback(_isAuthenticated);
        }
    }
}
