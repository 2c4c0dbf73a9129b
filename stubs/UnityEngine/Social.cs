// Stand-in for Unity's Social API on a device with no game-service account: the local user is never signed in.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        sealed class LocalUser : SocialPlatforms.ILocalUser
        {
            public bool authenticated => false;

            // There is no account to sign in with: the answer is always "not signed in".
            public void Authenticate(Action<bool> callback) { callback?.Invoke(false); }
        }

        public static SocialPlatforms.ILocalUser localUser { get; } = new LocalUser();

        // Not signed in, so nothing is shown.
        public static void ShowAchievementsUI() { }

        // Not signed in, so every report fails.
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback?.Invoke(false); }
    }
}
