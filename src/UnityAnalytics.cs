/*
 * Sends custom analytics events built from game state. Each public static method fills a new
 * dictionary of named values and submits it under one event name. Most values are read from
 * ObscuredPrefs by fixed keys. UpdateClassic instead chooses its event name from a difficulty
 * index and takes its values as arguments. The class keeps no state, so the methods can be called
 * in any order.
 */
using UnityEngine;
using UnityEngine.Analytics;

using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class UnityAnalytics
{
    // ============================================================ //
    // Public Functions

    public static void UpdateBasic()
    {
        string eventName = "Basic";
        Dictionary<string, object> eventData = new Dictionary<string, object>();

        // The coin total comes from MarketManager; every other value in this event is read from
        // prefs.
        eventData.Add("Coin", MarketManager.SavedCoin);
        // Pref keys and reported field names are spelled differently, for example Lvl1CardCnt
        // becomes Lv1CardCount, so renaming either side must keep this pairing.
        eventData.Add("Lv1CardCount", ObscuredPrefs.GetInt("Lvl1CardCnt"));
        eventData.Add("Lv2CardCount", ObscuredPrefs.GetInt("Lvl2CardCnt"));
        eventData.Add("Lv3CardCount", ObscuredPrefs.GetInt("Lvl3CardCnt"));
        eventData.Add("Lv4CardCount", ObscuredPrefs.GetInt("Lvl4CardCnt"));
        eventData.Add("Lv5CardCount", ObscuredPrefs.GetInt("Lvl5CardCnt"));
        eventData.Add("SuperCardCount", ObscuredPrefs.GetInt("SuperCardCnt"));

        // The event is sent once per call, with the dictionary built just above.
        Analytics.CustomEvent(eventName, eventData);
    }

    public static void UpdateClassic(int level, int score, int coin, float time)
    {
        string eventName = string.Empty;

        // Maps the difficulty index to an event name: 0 is Easy, 1 is Normal, 2 is Hard. For
        // example, level 1 sends Classic_Normal.
        switch (level)
        {
            case 2:
                eventName = "Classic_Hard";
                break;
            case 1:
                eventName = "Classic_Normal";
                break;
            case 0:
                eventName = "Classic_Easy";
                break;
            // Any other index logs it and returns before a dictionary is built, so no event is
            // sent.
            default:
                Debug.Log("Wrong Index: " + level);
                return;
        }

        Dictionary<string, object> eventData = new Dictionary<string, object>();

        // These values come straight from the arguments rather than from prefs, and time is sent
        // as a float.
        eventData.Add("Time", time);
        eventData.Add("Score", score);
        eventData.Add("Coin", coin);

        Analytics.CustomEvent(eventName, eventData);
    }

    public static void UpdateChallenge()
    {
        string eventName = "Challenge";
        Dictionary<string, object> eventData = new Dictionary<string, object>();

        // The two keys use different prefixes, ChalCnt and ChallBestScore, and must keep exactly
        // these spellings to read the stored values.
        eventData.Add("ChallengeCount", ObscuredPrefs.GetInt("ChalCnt"));
        eventData.Add("ChallengeBestScore", ObscuredPrefs.GetInt("ChallBestScore"));

        Analytics.CustomEvent(eventName, eventData);
    }

    public static void UpdateInvasion()
    {
        string eventName = "Invasion";
        Dictionary<string, object> eventData = new Dictionary<string, object>();

        eventData.Add("InvasionBestScore", ObscuredPrefs.GetInt("InvasionBestScore"));

        Analytics.CustomEvent(eventName, eventData);
    }

    public static void UpdateCardStore()
    {
        string eventName = "CardStore";
        Dictionary<string, object> eventData = new Dictionary<string, object>();

        // Field names are sent exactly as written here, including the lowercase p in 2x5Cardpack.
        eventData.Add("1x1CardPack", ObscuredPrefs.GetInt("1x1CardPackCnt"));
        eventData.Add("1x5CardPack", ObscuredPrefs.GetInt("1x5CardPackCnt"));
        eventData.Add("2x1CardPack", ObscuredPrefs.GetInt("2x1CardPackCnt"));
        eventData.Add("2x5Cardpack", ObscuredPrefs.GetInt("2x5CardPackCnt"));

        Analytics.CustomEvent(eventName, eventData);
    }

    public static void UpdateMerge()
    {
        // Sums the five per-level merge counters; for example, counts 3, 2, 1, 0 and 1 give 7. The
        // parts are read again below, so the total and the parts come from separate reads.
        int totalMergeCount = ObscuredPrefs.GetInt("Lvl1MergeCnt") + ObscuredPrefs.GetInt("Lvl2MergeCnt") + ObscuredPrefs.GetInt("Lvl3MergeCnt") + ObscuredPrefs.GetInt("Lvl4MergeCnt") + ObscuredPrefs.GetInt("SuperMergeCnt");

        string eventName = "Merge";
        Dictionary<string, object> eventData = new Dictionary<string, object>();

        // Dictionary.Add throws on a duplicate key, so each field name here must stay unique.
        eventData.Add("TotalMergeCount", totalMergeCount);
        eventData.Add("Lv1MergeCount", ObscuredPrefs.GetInt("Lvl1MergeCnt"));
        eventData.Add("Lv2MergeCount", ObscuredPrefs.GetInt("Lvl2MergeCnt"));
        eventData.Add("Lv3MergeCount", ObscuredPrefs.GetInt("Lvl3MergeCnt"));
        eventData.Add("Lv4MergeCount", ObscuredPrefs.GetInt("Lvl4MergeCnt"));
        eventData.Add("SuperMergeCount", ObscuredPrefs.GetInt("SuperMergeCnt"));

        Analytics.CustomEvent(eventName, eventData);
    }
}
