using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using GooglePlayGames;

/// <summary>
/// Google Play Games sign-in and achievements (Android). A successful sign-in sets the "LoggedIn"
/// pref, so NGUILogo_WarningPanel signs in again at the next start; a failed one clears it.
/// </summary>
public static class GooglePlayService
{
    #region[Authenticate]
    public static void Authenticate()
    {
        PlayGamesPlatform.Instance.Authenticate(SetLoggedIn);
    }

    private static void SetLoggedIn(bool success)
    {
        ObscuredPrefs.SetBool(Lib.Pref._hasLoggedIn, success);
        Debug.Log("GooglePlay Authenticate: " + success);
    }

    /// <summary>
    /// Stores the player's e-mail (the client is configured with RequestEmail) in
    /// PlayerInfo_Solravio; a player who shares none leaves it empty.
    /// </summary>
    public static void UpdateEmail()
    {
        string email = PlayGamesPlatform.Instance.GetUserEmail();
        if (!string.IsNullOrEmpty(email))
        {
            PlayerInfo_Solravio.GoogleEmail = email;
            PlayerInfo_Solravio.SavePlayerServerInfoData("googlePlayService");
        }
    }
    #endregion[Authenticate]

    #region[Achievement]
    /// <summary>
    /// Opens the achievements screen, signing in first when needed.
    /// </summary>
    public static void AchievementList()
    {
        if (PlayGamesPlatform.Instance.IsAuthenticated())
        {
            PlayGamesPlatform.Instance.ShowAchievementsUI();
        }
        else
        {
            PlayGamesPlatform.Instance.Authenticate((bool success) =>
            {
                SetLoggedIn(success);
                if (success)
                {
                    PlayGamesPlatform.Instance.ShowAchievementsUI();
                }
            });
        }
    }

    /// <summary>
    /// Unlocks the achievement. Only an accepted report marks it uploaded and saves the list, so a
    /// failed one is retried the next time the achievements screen opens.
    /// </summary>
    public static void ReportProgress(string achievementID, Achievement achievement)
    {
        PlayGamesPlatform.Instance.ReportProgress(achievementID, 100.0, (bool success) =>
        {
            if (success)
            {
                achievement._isUploaded = true;
                DataManager.SaveAchievementList("googlePlayService");
            }
            Debug.Log("GooglePlay ReportProgress " + achievementID + ": " + success);
        });
    }
    #endregion[Achievement]
}
