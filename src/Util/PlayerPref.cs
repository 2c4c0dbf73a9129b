/*
 * Small helpers over ObscuredPrefs integer keys: an increment that returns the new count, a reset
 * to 0, and a keep-the-maximum store that returns the value kept.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace Util
{
    public static class PlayerPref
    {
        public static int AddInt(string prefKey)
        {
            int intValue = ObscuredPrefs.GetInt(prefKey);
            intValue++;
            ObscuredPrefs.SetInt(prefKey, intValue);
            
            return intValue;
        }

        public static void ResetInt(string prefKey)
        {
            ObscuredPrefs.SetInt(prefKey, 0);
        }

        /// <summary>
        /// Example: stored 40 with value 25 keeps and returns 40; value 55 stores and returns 55.
        /// </summary>
        public static int SetHighestInt(string prefKey, int value)
        {
            int prefInt = ObscuredPrefs.GetInt(prefKey);
            int highestValue = UnityEngine.Mathf.Max(value, prefInt);
            ObscuredPrefs.SetInt(prefKey, highestValue);
            
            return highestValue;
        }
    }
}
