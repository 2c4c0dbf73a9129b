/*
 * Creates gift entries, numbers them and keeps DataManager.SavedPresentList within
 * Lib.Bal._maxPresent. Slot 0 holds the entry's number, slots 1 and 2 its type and amount, and
 * slot 3 is compared with 1 for marked and 0 for unmarked entries. AddPresent numbers a new entry
 * after the unmarked ones, GetPresent marks an entry and renumbers it after the marked ones, and
 * both re-sort the list.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Util
{
    public static class Presents
    {
        /// <summary>
        /// Slot 0 starts at 0 and is set when the entry is added; _TextId gets the text whose NO
        /// equals textNo for each language in OptionManager._languageArray.
        /// </summary>
        public static Present Present(int textNo, int presentType, int presentAmount)
        {            
            Present present = new Present();
            present._presentInfoArray[0] = 0;
            present._presentInfoArray[1] = presentType;
            present._presentInfoArray[2] = presentAmount;

            for(int i = 0; i < OptionManager._languageArray.Length; i++)
            {
                present._TextId.Add(OptionManager._languageArray[i], Other.FindText(DataManager.TextNodeList, "NO", textNo, OptionManager._languageArray[i]));
            }

            return present;
        }

        public static Present Present(int textNo, List<int> presentIntList)
        {
            // Fewer than two values gives null, which AddPresent ignores; values after the second
            // are not used.
            if(presentIntList.Count < 2)
            {
                return null;
            }

            Present present = new Present();
            present._presentInfoArray[0] = 0;
            present._presentInfoArray[1] = presentIntList[0];
            present._presentInfoArray[2] = presentIntList[1];

            for(int i = 0; i < OptionManager._languageArray.Length; i++)
            {
                present._TextId.Add(OptionManager._languageArray[i], Other.FindText(DataManager.TextNodeList, "NO", textNo, OptionManager._languageArray[i]));
            }

            return present;
        }

        /// <summary>
        /// Slot 0 is cleared before the scan so this entry's own old number, if it is already in
        /// the list, does not count; marked numbers 1, 2 and 4 give it 5.
        /// </summary>
        public static void GetPresent(Present present)
        {
            present._presentInfoArray[3] = 1;
            present._presentInfoArray[0] = 0;
            
            int presentNumber = 0;
            
            for(int i = 0; i < DataManager.SavedPresentList.Count; i++)
            {
                if(DataManager.SavedPresentList[i]._presentInfoArray[3] == 1)
                {
                    if(presentNumber<DataManager.SavedPresentList[i]._presentInfoArray[0])
                    {
                         presentNumber = DataManager.SavedPresentList[i]._presentInfoArray[0];
                    }
                }
            }
            
            present._presentInfoArray[0] = presentNumber + 1;

            DataManager.SortPresentList();
        }

        public static void AddPresent(Present present)
        {
            if(present == null)
            {
                return ;
            }

            int presentNumber = 0;

            // Only unmarked entries set the number; with unmarked numbers 3 and 6 the new entry
            // gets 7.
            for(int i = 0; i < DataManager.SavedPresentList.Count; i++)
            {
                if(DataManager.SavedPresentList[i]._presentInfoArray[3] == 0)
                {
                    if(presentNumber < DataManager.SavedPresentList[i]._presentInfoArray[0])
                    {
                        presentNumber = DataManager.SavedPresentList[i]._presentInfoArray[0];
                    }
                }
            }
            
            present._presentInfoArray[0] = presentNumber + 1;

            DataManager.SavedPresentList.Add(present);

            DataManager.SortPresentList();

            // Trimming runs after sorting, since DeletePresent removes from the end of the list.
            if(DataManager.SavedPresentList.Count > Lib.Bal._maxPresent)
            {
                DeletePresent();
            }
        }

        /// <summary>
        /// Removes marked entries from the end while the list is over the limit; it stops at the
        /// first unmarked entry it meets, so the list can stay above _maxPresent.
        /// </summary>
        public static void DeletePresent()
        {
            int presentCount = DataManager.SavedPresentList.Count;

            while(DataManager.SavedPresentList.Count > Lib.Bal._maxPresent)
            {
                presentCount--;
                if(DataManager.SavedPresentList[presentCount]._presentInfoArray[3] == 1)
                {
                    DataManager.SavedPresentList.Remove(DataManager.SavedPresentList[presentCount]);
                }
                else
                {
                    break;
                }
            }
        }
    }
}
