using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Game Center sign-in and achievements (iOS), through Unity's Social API. The twin of
/// GooglePlayService: a successful sign-in sets the "LoggedIn" pref, a failed one clears it.
/// </summary>
public static class GameCenterService
{
    #region[Authenticate]
    public static void Authenticate()
    {
        Social.localUser.Authenticate(SetLoggedIn);
    }

    private static void SetLoggedIn(bool success)
    {
        ObscuredPrefs.SetBool(Lib.Pref._hasLoggedIn, success);
        Debug.Log("GameCenter Authenticate: " + success);
    }
    #endregion[Authenticate]

    #region[Achievement]
    /// <summary>
    /// Opens the achievements screen, signing in first when needed.
    /// </summary>
    public static void AchievementList()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }
        else
        {
            Social.localUser.Authenticate((bool success) =>
            {
                SetLoggedIn(success);
                if (success)
                {
                    Social.ShowAchievementsUI();
                }
            });
        }
    }

    /// <summary>
    /// The id is the AchievementNo as a decimal string. Only an accepted report marks the
    /// achievement uploaded and saves the list.
    /// </summary>
    public static void ReportProgress(string achievementID, Achievement achievement)
    {
        Social.ReportProgress(achievementID, 100.0, (bool success) =>
        {
            if (success)
            {
                achievement._isUploaded = true;
                DataManager.SaveAchievementList("gameCenterService");
            }
            Debug.Log("GameCenter ReportProgress " + achievementID + ": " + success);
        });
    }
    #endregion[Achievement]
}
