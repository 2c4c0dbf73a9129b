using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using Firebase.Analytics;

using Analytics = Lib.Pref.Analytics;

/// <summary>
/// The Firebase twin of UnityAnalytics: logs the same merge and card-pack counters. Firebase
/// parameter names must start with a letter, so the card packs are named "CardPack_1x1" and so on.
/// </summary>
public static class GoogleFirebaseAnalytics
{
    public static IEnumerator UpdateMerge()
    {
        int lv1 = ObscuredPrefs.GetInt(Analytics._level1MergeCnt);
        int lv2 = ObscuredPrefs.GetInt(Analytics._level2MergeCnt);
        int lv3 = ObscuredPrefs.GetInt(Analytics._level3MergeCnt);
        int lv4 = ObscuredPrefs.GetInt(Analytics._level4MergeCnt);
        int super = ObscuredPrefs.GetInt(Analytics._superCardMergeCnt);

        FirebaseAnalytics.LogEvent("Merge",
            new Parameter("TotalMergeCount", lv1 + lv2 + lv3 + lv4 + super),
            new Parameter("Lv1MergeCount", lv1),
            new Parameter("Lv2MergeCount", lv2),
            new Parameter("Lv3MergeCount", lv3),
            new Parameter("Lv4MergeCount", lv4),
            new Parameter("SuperMergeCount", super));
        yield break;
    }

    public static IEnumerator UpdateCardPurchase()
    {
        FirebaseAnalytics.LogEvent("CardPurchase",
            new Parameter("CardPack_1x1", ObscuredPrefs.GetInt(Analytics._1x1CardCnt)),
            new Parameter("CardPack_1x5", ObscuredPrefs.GetInt(Analytics._1x5CardCnt)),
            new Parameter("CardPack_2x1", ObscuredPrefs.GetInt(Analytics._2x1CardCnt)),
            new Parameter("CardPack_2x5", ObscuredPrefs.GetInt(Analytics._2x5CardCnt)));
        yield break;
    }
}
