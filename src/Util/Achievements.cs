/*
 * Builds achievement records from the XML table in DataManager.AchievementNodeList and measures
 * progress from counters kept in ObscuredPrefs. Achievement reads one table row into an int array
 * and calls TypeStatus once to store a starting value for the achievement's type. TypeStatus maps
 * each type code to one stored counter or a sum of counters; for the best-score style types it
 * gives 0 at start and the stored value otherwise. ResetAllTracks sets most of the counters
 * TypeStatus reads to 0, so values taken after a reset start from 0.
 */
using System.Xml;
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

namespace Util
{
    public static class Achievements
    {
        /// <summary>
        /// Reads the row whose QUESTNO equals achievementNo and copies its TYPE, COND, REWARD,
        /// AMOUNT and NEXTQUEST fields into the array, then fills the starting value and state.
        /// int.Parse throws a FormatException if a field holds non-numeric text, and a missing
        /// child element makes SelectSingleNode return null, so the InnerText access throws.
        /// </summary>
        public static Achievement Achievement(int achievementNo)
        {
            XmlNode achievementNode = Other.FindNode(DataManager.AchievementNodeList, "QUESTNO", achievementNo);

            Achievement achievement = new Achievement();
            achievement._achievementInfoArray[(int)Lib.Enum.AchievementInfo.AchievementNo] = achievementNo;
            achievement._achievementInfoArray[1] = int.Parse(achievementNode.SelectSingleNode("TYPE").InnerText);
            achievement._achievementInfoArray[2] = int.Parse(achievementNode.SelectSingleNode("COND").InnerText);
            achievement._achievementInfoArray[(int)Lib.Enum.AchievementInfo.RewardType] = int.Parse(achievementNode.SelectSingleNode("REWARD").InnerText);
            achievement._achievementInfoArray[(int)Lib.Enum.AchievementInfo.RewardAmount] = int.Parse(achievementNode.SelectSingleNode("AMOUNT").InnerText);
            achievement._achievementInfoArray[(int)Lib.Enum.AchievementInfo.ReachedAchievement] = int.Parse(achievementNode.SelectSingleNode("NEXTQUEST").InnerText);
            // Slot 6 takes the counter as it stands now, with forStart true; for types 3, 4, 5,
            // 22, 23 and 25 that is always 0, so a counter of 12 for type 6 stores 12 here while a
            // best score of 900 for type 4 stores 0.
            achievement._achievementInfoArray[6] = TypeStatus(achievement._achievementInfoArray[1], true);
            // New records always start with state 0; nothing here looks at stored progress to set
            // it.
            achievement._achievementInfoArray[(int)Lib.Enum.AchievementInfo.State] = 0;

            return achievement;
        }

        /// <summary>
        /// Returns the stored value tracked for an achievement type. forStart only matters for
        /// types 3, 4, 5, 22, 23 and 25, which read best-score or highest-percent keys and give 0
        /// when forStart is true; every other type reads the same key either way.
        /// </summary>
        public static int TypeStatus(int type, bool forStart)
        {
            int value = 0;

            switch(type)
            {
                case 28:
                    value = ObscuredPrefs.GetInt("SuperMergeCnt");
                    break;
                case 27:
                    value = ObscuredPrefs.GetInt("Lvl5CardCnt");
                    break;
                case 25:
                    if(forStart)
                    {
                        value = 0;
                    }
                    else
                    {
                        value = ObscuredPrefs.GetInt("ChallBestScore");
                    }
                    break;
                case 24:
                    value = ObscuredPrefs.GetInt("ChalCnt");
                    break;
                // Types 23 and 22 both read HighestFailPercent, so with forStart false they return
                // the same number.
                case 23:
                    if(forStart)
                    {
                        value = 0;
                    }
                    else
                    {
                        value = ObscuredPrefs.GetInt("HighestFailPercent");
                    }
                    break;
                case 22:
                    if(forStart)
                    {
                        value = 0;
                    }
                    else
                    {
                        value = ObscuredPrefs.GetInt("HighestFailPercent");
                    }
                    break;
                case 21:
                    value = ObscuredPrefs.GetInt("ClassMutDestroyCnt");
                    break;
                case 20:
                    value = ObscuredPrefs.GetInt("ClassNormDestroyCnt");
                    break;
                case 17:
                    value = ObscuredPrefs.GetInt("1x5CardPackCnt");
                    break;
                case 16:
                    value = ObscuredPrefs.GetInt("1x1CardPackCnt");
                    break;
                case 14:
                    value = ObscuredPrefs.GetInt("40PerMergeCnt");;
                    break;
                case 12:
                    value = ObscuredPrefs.GetInt("100PerMergeCnt");
                    break;
                // Type 10 totals five merge counters: with Lvl1MergeCnt 3, Lvl2MergeCnt 2,
                // Lvl3MergeCnt 0, Lvl4MergeCnt 1 and SuperMergeCnt 1 it returns 7; SuperMergeCnt
                // is also read alone by type 28.
                case 10:
                    value = ObscuredPrefs.GetInt("Lvl1MergeCnt") 
                        + ObscuredPrefs.GetInt("Lvl2MergeCnt")
                        + ObscuredPrefs.GetInt("Lvl3MergeCnt") 
                        + ObscuredPrefs.GetInt("Lvl4MergeCnt")
                        + ObscuredPrefs.GetInt("SuperMergeCnt");
                    break;
                // Type 9 totals the five card-level counters; types 6, 7, 8 and 27 read
                // Lvl2CardCnt to Lvl5CardCnt alone, while Lvl1CardCnt has no type of its own.
                case 9:
                    value = ObscuredPrefs.GetInt("Lvl1CardCnt") 
                        + ObscuredPrefs.GetInt("Lvl2CardCnt")
                        + ObscuredPrefs.GetInt("Lvl3CardCnt")
                        + ObscuredPrefs.GetInt("Lvl4CardCnt")
                        + ObscuredPrefs.GetInt("Lvl5CardCnt");
                    break;
                case 8:
                    value = ObscuredPrefs.GetInt("Lvl4CardCnt");
                    break;
                case 7:
                    value = ObscuredPrefs.GetInt("Lvl3CardCnt");
                    break;
                case 6:
                    value = ObscuredPrefs.GetInt("Lvl2CardCnt");
                    break;
                case 5:
                    if(forStart)
                    {
                        value = 0;
                    }
                    else
                    {
                        value = ObscuredPrefs.GetInt("ClassHardBestScore");
                    }
                    break;
                case 4:
                    if(forStart)
                    {
                        value = 0;
                    }
                    else
                    {
                        value = ObscuredPrefs.GetInt("ClassNormBestScore");
                    }
                    break;
                case 3:
                    if(forStart)
                    {
                        value = 0;
                    }
                    else
                    {
                        value = ObscuredPrefs.GetInt("ClassEasyBestScore");
                    }
                    break;
                case 2:
                    value = ObscuredPrefs.GetInt("ClassHardCnt");
                    break;
                case 1:
                    value = ObscuredPrefs.GetInt("ClassNormCnt");
                    break;
                case 0:
                    value = ObscuredPrefs.GetInt("ClassEasyCnt");;
                    break;
                // Codes with no case, such as 11, 13, 15, 18, 19, 26, anything above 28 or
                // anything below 0, log the code and return 0.
                default:
                    Debug.Log("Wrong Index: " + type);
                    break;
            }

            return value;
        }
        
        /// <summary>
        /// Sets the counter keys to 0, including 2x5CardPackCnt and 2x1CardPackCnt, which
        /// TypeStatus never reads; ChalCnt, ChallBestScore and HighestFailPercent are not touched,
        /// so types 22 to 25 keep their values after a reset.
        /// </summary>
        public static void ResetAllTracks()
        {
            ObscuredPrefs.SetInt("ClassMutDestroyCnt", 0);
            ObscuredPrefs.SetInt("ClassNormDestroyCnt", 0);
            ObscuredPrefs.SetInt("2x5CardPackCnt", 0);
            ObscuredPrefs.SetInt("2x1CardPackCnt", 0);
            ObscuredPrefs.SetInt("1x5CardPackCnt", 0);
            ObscuredPrefs.SetInt("1x1CardPackCnt", 0);
            ObscuredPrefs.SetInt("40PerMergeCnt", 0);
            ObscuredPrefs.SetInt("100PerMergeCnt", 0);
            ObscuredPrefs.SetInt("Lvl1MergeCnt", 0);
            ObscuredPrefs.SetInt("Lvl2MergeCnt", 0);
            ObscuredPrefs.SetInt("Lvl3MergeCnt", 0);
            ObscuredPrefs.SetInt("Lvl4MergeCnt", 0);
            ObscuredPrefs.SetInt("SuperMergeCnt", 0);
            ObscuredPrefs.SetInt("Lvl1CardCnt", 0);
            ObscuredPrefs.SetInt("Lvl2CardCnt", 0);
            ObscuredPrefs.SetInt("Lvl3CardCnt", 0);
            ObscuredPrefs.SetInt("Lvl4CardCnt", 0);
            ObscuredPrefs.SetInt("Lvl5CardCnt", 0);
            ObscuredPrefs.SetInt("ClassHardBestScore", 0);
            ObscuredPrefs.SetInt("ClassNormBestScore", 0);
            ObscuredPrefs.SetInt("ClassEasyBestScore", 0);
            ObscuredPrefs.SetInt("ClassHardCnt", 0);
            ObscuredPrefs.SetInt("ClassNormCnt", 0);
            ObscuredPrefs.SetInt("ClassEasyCnt", 0);
        }
    }
}
