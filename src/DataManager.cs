/*
 * Keeps the player's cards, achievements, presents and a set of named timestamps in static fields
 * that load lazily, and writes each of them with BinaryFormatter to a primary file under
 * _closePath and to one or more mirror copies. Each public getter treats an empty list (or a null
 * track) as not loaded: it reads the primary file, then falls back through the copies in order,
 * and builds defaults if nothing loads. When a fallback copy loads, the earlier copies are
 * rewritten from it. Save methods write whatever the static field holds, so callers change the
 * object the getter returns and then call the matching Save method. The class also caches XML data
 * tables and a per-install ID, and defines a binder that limits which types the fallback reads may
 * create.
 */
using System;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using CodeStage.AntiCheat.ObscuredTypes;

using static Lib.Enum;

using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// All members are static, so this state is shared by every caller for the whole run; the static
/// field initializers, including the two paths, run before any member is first used.
/// </summary>
public static class DataManager
{
    // Variables
    // - Edit Mode
    public static bool IsDev { get { return false; } }
    public static bool IsServerOn { get { return true; } }
    public static BuildMode BuildMode { get { return BuildMode.Beta; } }
    public static ServerDeveloper ServerDeveloper { get { return ServerDeveloper.Solravio; } }

    /// <summary>
    /// Zero means not yet read. A generated ID is never zero, so the prefs lookup happens at most
    /// once per run once an ID exists.
    /// </summary>
    private static ObscuredInt _applicationID;
    public static int ApplicationID
    {
        get
        {
            if (_applicationID == 0)
            {
                _applicationID = ObscuredPrefs.GetInt("AppID", 0);

                if (_applicationID == 0)
                {
                    // The upper bound of the int Range overload is exclusive, so the ID has eight
                    // digits, from 10000000 to 99999999.
                    _applicationID = UnityEngine.Random.Range(10000000, 100000000);
                    // Storing the ID makes later runs return the same value instead of drawing a
                    // new one.
                    ObscuredPrefs.SetInt("AppID", _applicationID);
                }
            }

            return _applicationID;
        }
    }

    /// <summary>
    /// An empty list means not loaded. A list the game empties on purpose cannot be told apart from
    /// that, so the next access reloads it from disk, or resets it.
    /// </summary>
    private static List<Card> _SavedCardList = new List<Card>();
    public static List<Card> SavedCardList
    {
        get
        {
            if (_SavedCardList.Count == 0)
            {
                LoadCardList("dataManager");

                // This is reached only when all three card files fail to load or hold an empty
                // list.
                if (_SavedCardList.Count == 0)
                    RestartCardList("dataManager");
            }

            return _SavedCardList;
        }
    }

    /// <summary>
    /// Replaces the cards with the default set and writes all three copies, so whichever copy a
    /// later load reads, the data matches. The method argument only labels the log line; an empty
    /// string suppresses logging.
    /// </summary>
    public static void RestartCardList(string method)
    {
        _SavedCardList.Clear();

        // The loop counts down, so the cards are built with second arguments 5, 4, 3, 2, 1 in that
        // order.
        for (int i = 5; i > 0; i--)
            _SavedCardList.Add(Util.CardTools.NewFixedCard(1, i));

        // The empty string suppresses the save log here, so a restart logs once.
        SaveCardList(string.Empty);
        SaveSecCardList();
        SaveBackupCardList(string.Empty);

        if (!string.IsNullOrEmpty(method))
            Debug.Log(method + ": Restarting Card Data");
    }

    /// <summary>
    /// Writes only the primary card file; the second copy and the backup are written by their own
    /// methods. File.Create truncates an existing file, so the old contents are replaced rather
    /// than appended to.
    /// </summary>
    public static void SaveCardList(string method)
    {
        BinaryFormatter _binaryFormatter = new BinaryFormatter();
        FileStream _fileStream = File.Create(_closePath + "/tb_card_00.dat");
        _binaryFormatter.Serialize(_fileStream, _SavedCardList);
        _fileStream.Close();

        if (!string.IsNullOrEmpty(method)) Debug.Log(method + ": Saving Card Data");
    }

    /// <summary>
    /// Second copy with the same contents as the primary, read by LoadCardList when the primary
    /// fails.
    /// </summary>
    public static void SaveSecCardList()
    {
        BinaryFormatter _binaryFormatter = new BinaryFormatter();
        FileStream _fileStream = File.Create(_closePath + "/tb_card_01.dat");
        _binaryFormatter.Serialize(_fileStream, _SavedCardList);
        _fileStream.Close();
    }

    /// <summary>
    /// The backup folder may not exist yet; CreateDirectory creates it, including any missing
    /// parents, and does nothing if it is already there.
    /// </summary>
    public static void SaveBackupCardList(string method)
    {
        Directory.CreateDirectory(_openPath);

        BinaryFormatter _binaryFormatter = new BinaryFormatter();
        FileStream _fileStream = File.Create(_openPath + "/config");
        _binaryFormatter.Serialize(_fileStream, _SavedCardList);
        _fileStream.Close();

        if (!string.IsNullOrEmpty(method)) Debug.Log(method + ": Saving Backup Card Data");
    }

    /// <summary>
    /// Serializes the list passed in, not _SavedCardList, to a file that none of the load methods
    /// in this class read.
    /// </summary>
    public static void SaveFakeCardList(List<Card> _FakeCardList)
    {
        BinaryFormatter _binaryFormatter = new BinaryFormatter();
        FileStream _fileStream = File.Create(_closePath + "/tb_discarded_00.dat");
        _binaryFormatter.Serialize(_fileStream, _FakeCardList);
        _fileStream.Close();
    }

    /// <summary>
    /// Tries three sources in order: the primary file, the second copy, then the backup under
    /// _openPath. Each later try runs only if the one before threw. If all three fail,
    /// _SavedCardList keeps the list it had, and the getter then resets it.
    /// </summary>
    private static void LoadCardList(string method)
    {
        #region First Try
        // Any exception moves on to the next source, whether it is a missing file, an IO error, a
        // deserialization error or a failed cast.
        try
        {
            BinaryFormatter _binaryFormatter = new BinaryFormatter();
            using (FileStream _fileStream = File.Open(_closePath + "/tb_card_00.dat", FileMode.Open))
            {
                // This replaces the list object instead of filling it, so a list reference
                // obtained before the load still points at the old list.
                _SavedCardList = (List<Card>)_binaryFormatter.Deserialize(_fileStream);
            }

            if (!string.IsNullOrEmpty(method)) Debug.Log(method + ": Loading First Card Data");
        }
        #endregion

        #region Second Try
        catch (Exception e)
        {
            Debug.LogError("SerializationException: " + e.Message);

            try
            {
                BinaryFormatter _binaryFormatter = new BinaryFormatter();
                using (FileStream _fileStream = File.Open(_closePath + "/tb_card_01.dat", FileMode.Open))
                {
                    _SavedCardList = (List<Card>)_binaryFormatter.Deserialize(_fileStream);
                }

                // Repairs the primary from the second copy. For example, if the primary is corrupt
                // and the second copy is good, the primary is rewritten here and the next run
                // loads at the first try.
                SaveCardList(string.Empty);

                if (!string.IsNullOrEmpty(method)) Debug.Log(method + ": Loading Second Card Data");
            }
            #endregion

            #region Third Try
            catch (Exception r)
            {
                Debug.LogError("SerializationException: " + r.Message);

                try
                {
                    BinaryFormatter _binaryFormatter = new BinaryFormatter();
                    // Only this fallback read goes through SaveDataBinder; the first two tries use
                    // the formatter's default type binding.
                    _binaryFormatter.Binder = new SaveDataBinder();
                    using (FileStream _fileStream = File.Open(_openPath + "/config", FileMode.Open))
                    {
                        _SavedCardList = (List<Card>)_binaryFormatter.Deserialize(_fileStream);
                    }

                    // Both closed-path copies are restored from the backup, and the backup file
                    // itself is left as it was.
                    SaveCardList(string.Empty);
                    SaveSecCardList();

                    if (!string.IsNullOrEmpty(method)) Debug.Log(method + ": Loading Backup Card Data");
                }
                #endregion

                #region Last Try
                catch (Exception _error)
                {
                    // Error
                    Debug.LogError("SerializationException: " + _error.Message);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Uses the same empty-means-unloaded rule as the card list. In addition, a list that does load
    /// is brought up to date with the XML achievement table.
    /// </summary>
    private static List<Achievement> _SavedAchievementList = new List<Achievement>();
    public static List<Achievement> SavedAchievementList
    {
        get
        {
            if (_SavedAchievementList.Count == 0)
            {
                LoadAchievementList("dataManager");

                if (_SavedAchievementList.Count == 0)
                {
                    // Called only when nothing loaded, just before the list is rebuilt from the
                    // XML.
                    Util.Achievements.ResetAllTracks();

                    RestartAchievementList("dataManager");
                }

                else
                {
                    // Finds the highest value stored at index 1 of any entry's info array. This
                    // code compares that value with the TYPE numbers searched in the XML.
                    int _maxType = 0;

                    for (int i = 0; i < _SavedAchievementList.Count; i++)
                    {
                        if (_SavedAchievementList[i]._achievementInfoArray[1] > _maxType)
                            _maxType = _SavedAchievementList[i]._achievementInfoArray[1];
                    }

                    bool _updated = false;
                    // New types start one past the highest saved one. For example, if the saved
                    // types reach 24, the loop looks up 25, 26 and so on, and stops at the first
                    // type with no node or at the node count. A type at or below the maximum that
                    // is missing from the list is never added back.
                    _maxType += 1;

                    for (int i = _maxType; i < AchievementNodeList.Count; i++)
                    {
                        XmlNode _XmlNode = Util.Other.FindNode(AchievementNodeList, "TYPE", i);

                        if (_XmlNode != null)
                        {
                            _updated = true;

                            // int.Parse throws on text that is not a number, and nothing in this
                            // getter catches it, so the exception leaves the property.
                            _SavedAchievementList.Add(Util.Achievements.Achievement(int.Parse(_XmlNode.SelectSingleNode("QUESTNO").InnerText)));
                        }

                        else break;
                    }

                    // Removes entries whose type is in this fixed excluded set, including any the
                    // loop above just appended. Such a removal still marks the list as updated.
                    for (int i = 0; i < _SavedAchievementList.Count; i++)
                    {
                        if (_SavedAchievementList[i]._achievementInfoArray[1] == 11 ||
                            _SavedAchievementList[i]._achievementInfoArray[1] == 13 ||
                            _SavedAchievementList[i]._achievementInfoArray[1] == 15 ||
                            _SavedAchievementList[i]._achievementInfoArray[1] == 18 ||
                            _SavedAchievementList[i]._achievementInfoArray[1] == 19 ||
                            _SavedAchievementList[i]._achievementInfoArray[1] == 26 ||
                            _SavedAchievementList[i]._achievementInfoArray[1] == 29 ||
                            _SavedAchievementList[i]._achievementInfoArray[1] == 30)
                        {
                            _SavedAchievementList.Remove(_SavedAchievementList[i]);
                            // Remove shifts the later elements down by one, so the index is
                            // stepped back to check the element that moved into this slot. Without
                            // it, that element would be skipped.
                            i--;

                            Debug.Log("Obsolete Achievement Removed");

                            _updated = true;
                        }
                    }

                    // The list is saved only when entries were added or removed, and the save
                    // writes both the primary and the mirror file.
                    if (_updated)
                    {
                        Debug.Log("Achievement Updated");
                        SaveAchievementList(string.Empty);
                    }
                }
            }

            return _SavedAchievementList;
        }
    }

    /// <summary>
    /// Rebuilds the list from the XML table, with one entry for each type number from 0 up to the
    /// node count. Excluded numbers and types without a node are skipped, and type numbers at or
    /// above the node count are never looked up.
    /// </summary>
    public static void RestartAchievementList(string method)
    {
        _SavedAchievementList.Clear();

        for (int i = 0; i < AchievementNodeList.Count; i++)
        {
            if (i == 11
              || i == 13
              || i == 15
              || i == 18
              || i == 19
              || i == 26
              || i == 29
              || i == 30)
            {
                continue;
            }

            else
            {
                XmlNode _XmlNode = Util.Other.FindNode(AchievementNodeList, "TYPE", i);

                if (_XmlNode != null)
                    _SavedAchievementList.Add(Util.Achievements.Achievement(int.Parse(_XmlNode.SelectSingleNode("QUESTNO").InnerText)));
            }
        }

        // This second pass filters on the type stored in each built entry, not on the loop index
        // used above, and removes the same excluded set.
        for (int i = 0; i < _SavedAchievementList.Count; i++)
        {
            if (_SavedAchievementList[i]._achievementInfoArray[1] == 11 ||
                _SavedAchievementList[i]._achievementInfoArray[1] == 13 ||
                _SavedAchievementList[i]._achievementInfoArray[1] == 15 ||
                _SavedAchievementList[i]._achievementInfoArray[1] == 18 ||
                _SavedAchievementList[i]._achievementInfoArray[1] == 19 ||
                _SavedAchievementList[i]._achievementInfoArray[1] == 26 ||
                _SavedAchievementList[i]._achievementInfoArray[1] == 29 ||
                _SavedAchievementList[i]._achievementInfoArray[1] == 30)
            {
                _SavedAchievementList.Remove(_SavedAchievementList[i]);
                i--;

                Debug.Log("Obsolete Achievement Removed");
            }
        }

        // Writes both the primary and the mirror file.
        SaveAchievementList(string.Empty);

        if (!string.IsNullOrEmpty(method)) Debug.Log(method + ": Restarting Achievement Data");
    }

    /// <summary>
    /// Sorts the field in place without going through the getter, so calling it before the list has
    /// loaded sorts the empty list. Entries in the same state are ordered by ascending
    /// AchievementNo. Between different states, Done comes first, then state 0, and any two other
    /// states compare as equal. List.Sort is not stable, so entries that compare equal can end up
    /// in any order.
    /// </summary>
    public static void SortAchievementList()
    {
        _SavedAchievementList.Sort((_Achievement1, _Achievement2) =>
        {
            if (_Achievement1._achievementInfoArray[(int)AchievementInfo.State] == _Achievement2._achievementInfoArray[(int)AchievementInfo.State])
            {
                if (_Achievement1._achievementInfoArray[(int)AchievementInfo.AchievementNo] > _Achievement2._achievementInfoArray[(int)AchievementInfo.AchievementNo]) return 1;
                if (_Achievement1._achievementInfoArray[(int)AchievementInfo.AchievementNo] < _Achievement2._achievementInfoArray[(int)AchievementInfo.AchievementNo]) return -1;
            }

            else
            {
                // The Done check runs before the zero check, so a Done entry ranks ahead of a
                // state-0 entry whichever side it is on.
                if (_Achievement1._achievementInfoArray[(int)AchievementInfo.State] == (int)AchievementState.Done) return -1;
                if (_Achievement2._achievementInfoArray[(int)AchievementInfo.State] == (int)AchievementState.Done) return 1;

                if (_Achievement1._achievementInfoArray[(int)AchievementInfo.State] == 0) return -1;
                if (_Achievement2._achievementInfoArray[(int)AchievementInfo.State] == 0) return 1;
            }

            return 0;
        });
    }

    /// <summary>
    /// Every save writes the primary file and then the mirror, so the two copies always match after
    /// a save.
    /// </summary>
    public static void SaveAchievementList(string method)
    {
        BinaryFormatter _binaryFormatter = new BinaryFormatter();
        FileStream _fileStream = File.Create(_closePath + "/tb_achievement_00.dat");
        _binaryFormatter.Serialize(_fileStream, _SavedAchievementList);
        _fileStream.Close();

        if (!string.IsNullOrEmpty(method)) Debug.Log(method + ": Saving Achievement Data");

        SaveSecAchievementList();
    }

    private static void SaveSecAchievementList()
    {
        // Creates the services subfolder if it is missing before the mirror file is created.
        Directory.CreateDirectory(_openPath + "/services");

        BinaryFormatter _binaryFormatter = new BinaryFormatter();
        FileStream _fileStream = File.Create(_openPath + "/services/ec71d4c4");
        _binaryFormatter.Serialize(_fileStream, _SavedAchievementList);
        _fileStream.Close();
    }

    /// <summary>
    /// Tries two sources: the primary file, then the mirror through SaveDataBinder. If both fail,
    /// the list is left unchanged and the getter rebuilds it.
    /// </summary>
    private static void LoadAchievementList(string method)
    {
        #region First Try
        try
        {
            BinaryFormatter _binaryFormatter = new BinaryFormatter();
            using (FileStream _fileStream = File.Open(_closePath + "/tb_achievement_00.dat", FileMode.Open))
            {
                _SavedAchievementList = (List<Achievement>)_binaryFormatter.Deserialize(_fileStream);
            }

            if (!string.IsNullOrEmpty(method)) Debug.Log(method + ": Loading First Achievement Data");
        }
        #endregion

        #region Second Try
        catch (Exception e)
        {
            Debug.LogError("SerializationException: " + e.Message);

            try
            {
                BinaryFormatter _binaryFormatter = new BinaryFormatter();
                _binaryFormatter.Binder = new SaveDataBinder();
                using (FileStream _fileStream = File.Open(_openPath + "/services/ec71d4c4", FileMode.Open))
                {
                    _SavedAchievementList = (List<Achievement>)_binaryFormatter.Deserialize(_fileStream);
                }

                // SaveAchievementList rewrites the primary from the mirror and writes the mirror
                // again with the same contents.
                SaveAchievementList(string.Empty);

                if (!string.IsNullOrEmpty(method)) Debug.Log(method + ": Loading Second Achievement Data");
            }
            #endregion

            #region Last Try
            catch (Exception _error)
            {
                // Error
                Debug.LogError("SerializationException: " + _error.Message);
            }
        }
        #endregion
    }

    /// <summary>
    /// Uses the same empty-means-unloaded rule. If nothing loads, the list is replaced by the
    /// single default present.
    /// </summary>
    private static List<Present> _SavedPresentList = new List<Present>();
    public static List<Present> SavedPresentList
    {
        get
        {
            if (_SavedPresentList.Count == 0)
            {
                LoadPresentList("dataManager");

                if (_SavedPresentList.Count == 0)
                    RestartPresentList("dataManager");
            }

            return _SavedPresentList;
        }
    }

    /// <summary>
    /// Leaves exactly one present in the list and saves both copies.
    /// </summary>
    public static void RestartPresentList(string method)
    {
        _SavedPresentList.Clear();

        _SavedPresentList.Add(Util.Presents.Present(50068, 0, 500));

        SavePresentList(string.Empty);

        if (!string.IsNullOrEmpty(method)) Debug.Log(method + ": Restarting Present Data");
    }

    /// <summary>
    /// Sorts in place on element 3 of each info array, then element 0. When element 3 is equal, a
    /// larger element 0 comes first. Otherwise an entry with 0 at element 3 comes first; for
    /// example, 0 sorts ahead of 1, while 1 and 2 compare as equal.
    /// </summary>
    public static void SortPresentList()
    {
        _SavedPresentList.Sort((_Present1, _Present2) =>
        {
            if (_Present1._presentInfoArray[3] == _Present2._presentInfoArray[3])
            {
                if (_Present1._presentInfoArray[0] > _Present2._presentInfoArray[0]) return -1;
                if (_Present1._presentInfoArray[0] < _Present2._presentInfoArray[0]) return 1;
            }

            else
            {
                if (_Present1._presentInfoArray[3] == 0) return -1;
                if (_Present2._presentInfoArray[3] == 0) return 1;
            }

            return 0;
        });
    }

    /// <summary>
    /// Writes the primary present file and then the mirror.
    /// </summary>
    public static void SavePresentList(string method)
    {
        BinaryFormatter _binaryFormatter = new BinaryFormatter();
        FileStream _fileStream = File.Create(_closePath + "/tb_present_00.dat");
        _binaryFormatter.Serialize(_fileStream, _SavedPresentList);
        _fileStream.Close();

        if (!string.IsNullOrEmpty(method)) Debug.Log(method + ": Saving Present Data");

        SaveSecPresentList();
    }

    private static void SaveSecPresentList()
    {
        Directory.CreateDirectory(_openPath + "/services");

        BinaryFormatter _binaryFormatter = new BinaryFormatter();
        FileStream _fileStream = File.Create(_openPath + "/services/ec71d4c6");
        _binaryFormatter.Serialize(_fileStream, _SavedPresentList);
        _fileStream.Close();
    }

    /// <summary>
    /// Tries the primary file, then the mirror through the binder. A successful mirror read
    /// rewrites both files.
    /// </summary>
    private static void LoadPresentList(string method)
    {
        #region First Try
        try
        {
            BinaryFormatter _binaryFormatter = new BinaryFormatter();
            using (FileStream _fileStream = File.Open(_closePath + "/tb_present_00.dat", FileMode.Open))
            {
                _SavedPresentList = (List<Present>)_binaryFormatter.Deserialize(_fileStream);
            }

            if (!string.IsNullOrEmpty(method)) Debug.Log(method + ": Loading First Present Data");
        }
        #endregion

        #region Second Try
        catch (Exception e)
        {
            Debug.LogError("SerializationException: " + e.Message);

            try
            {
                BinaryFormatter _binaryFormatter = new BinaryFormatter();
                _binaryFormatter.Binder = new SaveDataBinder();
                using (FileStream _fileStream = File.Open(_openPath + "/services/ec71d4c6", FileMode.Open))
                {
                    _SavedPresentList = (List<Present>)_binaryFormatter.Deserialize(_fileStream);
                }

                SavePresentList(string.Empty);

                if (!string.IsNullOrEmpty(method)) Debug.Log(method + ": Loading Second Present Data");
            }
            #endregion

            #region Last Try
            catch (Exception _error)
            {
                // Error
                Debug.LogError("SerializationException: " + _error.Message);
            }
        }
        #endregion
    }

    /// <summary>
    /// Null means not loaded, unlike the lists, which use an empty count.
    /// </summary>
    private static DateTimeTrack _SavedTrack;
    public static DateTimeTrack SavedTimeTrack
    {
        get
        {
            if (_SavedTrack == null)
            {
                LoadTimeTrack("dataManager");

                if (_SavedTrack == null)
                    RestartTimeTrack("dataManager");
            }

            return _SavedTrack;
        }
    }

    /// <summary>
    /// Creates a new track holding four keys, each set to DateTime.MinValue. Dictionary.Add throws
    /// on a duplicate key, which cannot happen here because the dictionary starts empty.
    /// </summary>
    public static void RestartTimeTrack(string method)
    {
        _SavedTrack = new DateTimeTrack();

        _SavedTrack._TimeDictionary.Add("facebookShare", DateTime.MinValue);
        _SavedTrack._TimeDictionary.Add("infiniteHeart", DateTime.MinValue);
        _SavedTrack._TimeDictionary.Add("infiniteHeartUtcTimeNow", DateTime.MinValue);
        _SavedTrack._TimeDictionary.Add("facebookRequestCount", DateTime.MinValue);

        SaveTimeTrack(string.Empty);

        if (!string.IsNullOrEmpty(method)) Debug.Log(method + ": Restarting Track Data");
    }

    /// <summary>
    /// Writes the primary track file and then the mirror.
    /// </summary>
    public static void SaveTimeTrack(string method)
    {
        BinaryFormatter _binaryFormatter = new BinaryFormatter();
        FileStream _fileStream = File.Create(_closePath + "/tb_track_00.dat");
        _binaryFormatter.Serialize(_fileStream, _SavedTrack);
        _fileStream.Close();

        if (!string.IsNullOrEmpty(method)) Debug.Log(method + ": Saving Track Data");

        SaveSecTimeTrack();
    }

    private static void SaveSecTimeTrack()
    {
        Directory.CreateDirectory(_openPath + "/services");

        BinaryFormatter _binaryFormatter = new BinaryFormatter();
        FileStream _fileStream = File.Create(_openPath + "/services/ec71d4c7");
        _binaryFormatter.Serialize(_fileStream, _SavedTrack);
        _fileStream.Close();
    }

    /// <summary>
    /// Tries the primary file, then the mirror through the binder. If both fail, _SavedTrack stays
    /// null and the getter builds a new track.
    /// </summary>
    private static void LoadTimeTrack(string method)
    {
        #region First Try
        try
        {
            BinaryFormatter _binaryFormatter = new BinaryFormatter();
            using (FileStream _fileStream = File.Open(_closePath + "/tb_track_00.dat", FileMode.Open))
            {
                _SavedTrack = (DateTimeTrack)_binaryFormatter.Deserialize(_fileStream);
            }

            if (!string.IsNullOrEmpty(method)) Debug.Log(method + ": Loading First Track Data");
        }
        #endregion

        #region Second Try
        catch (Exception e)
        {
            Debug.LogError("SerializationException: " + e.Message);

            try
            {
                BinaryFormatter _binaryFormatter = new BinaryFormatter();
                _binaryFormatter.Binder = new SaveDataBinder();
                // After this read succeeds, SaveTimeTrack rewrites both files from it.
                using (FileStream _fileStream = File.Open(_openPath + "/services/ec71d4c7", FileMode.Open))
                {
                    _SavedTrack = (DateTimeTrack)_binaryFormatter.Deserialize(_fileStream);
                }

                SaveTimeTrack(string.Empty);

                if (!string.IsNullOrEmpty(method)) Debug.Log(method + ": Loading Second Track Data");
            }
            #endregion

            #region Last Try
            catch (Exception _error)
            {
                // Error
                Debug.LogError("SerializationException: " + _error.Message);
            }
        }
        #endregion
    }

    /// <summary>
    /// Each XML table is loaded on first use and then cached. If the loader returns null, the null
    /// check retries the load on every access.
    /// </summary>
    private static XmlNodeList _SkillNodeList;
    public static XmlNodeList SkillNodeList
    {
        get
        {
            if (_SkillNodeList == null)
                _SkillNodeList = Util.Other.LoadNodeList("Data/SKILL_DATA");

            return _SkillNodeList;
        }
    }

    private static XmlNodeList _TextNodeList;
    public static XmlNodeList TextNodeList
    {
        get
        {
            if (_TextNodeList == null)
                _TextNodeList = Util.Other.LoadNodeList("Data/TEXT_DATA");

            return _TextNodeList;
        }
    }

    private static XmlNodeList _AchievementNodeList;
    public static XmlNodeList AchievementNodeList
    {
        get
        {
            if (_AchievementNodeList == null)
                _AchievementNodeList = Util.Other.LoadNodeList("Data/ACHIEVEMENT_DATA");

            return _AchievementNodeList;
        }
    }

    private static XmlNodeList _MissionNodeList;
    public static XmlNodeList MissionNodeList
    {
        get
        {
            if (_MissionNodeList == null)
                _MissionNodeList = Util.Other.LoadNodeList("Data/CHAL_DATA");

            return _MissionNodeList;
        }
    }

    private static XmlNodeList _RewardNodeList;
    public static XmlNodeList RewardNodeList
    {
        get
        {
            if (_RewardNodeList == null)
                _RewardNodeList = Util.Other.LoadNodeList("Data/CHALRWD_DATA");

            return _RewardNodeList;
        }
    }

    private static XmlNodeList _InvasionNodeList;
    public static XmlNodeList InvasionNodeList
    {
        get
        {
            if (_InvasionNodeList == null)
                _InvasionNodeList = Util.Other.LoadNodeList("Data/INV_DATA");

            return _InvasionNodeList;
        }
    }

    // Function
    private static string _openPath = Util.Other.Path(true) + "/Unity/09ac64ea-bf34-8ae6-db36-ac6d5fab1cda";
    /// <summary>
    /// Both paths come from Util.Other.Path and are computed once, when the class is first used.
    /// </summary>
    private static string _closePath = Util.Other.Path(false);

    /// <summary>
    /// Used by the fallback reads to refuse any serialized type outside an allowed set. A refused
    /// type raises SerializationException, which the surrounding catch handles like any other
    /// failed read.
    /// </summary>
    internal sealed class SaveDataBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // The type is resolved from its assembly-qualified name. An unknown type gives null
            // and is refused the same way as a disallowed one.
            Type _type = Type.GetType(typeName + ", " + assemblyName);
            if (_type == null || !IsAllowed(_type))
                throw new SerializationException("Unexpected type: " + typeName);
            return _type;
        }

        private static bool IsAllowed(Type type)
        {
            // An array is checked by its element type. For example, int[] is allowed because int
            // is a primitive type.
            if (type.IsArray) return IsAllowed(type.GetElementType());
            if (type.IsGenericType)
            {
                foreach (Type _arg in type.GetGenericArguments())
                    if (!IsAllowed(_arg)) return false;
                // Each type argument must pass first; then the open definition is checked. For
                // example, List<Achievement> passes because Achievement comes from this assembly
                // and List<> is on the allowed list.
                type = type.GetGenericTypeDefinition();
            }
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(decimal)) return true;
            // Any type from this game's assembly or from the obscured-types assembly is allowed,
            // so the saved classes and their obscured fields can be read.
            if (type.Assembly == typeof(DataManager).Assembly || type.Assembly == typeof(ObscuredInt).Assembly) return true;
            if (type == typeof(List<>) || type == typeof(Dictionary<,>) || type == typeof(KeyValuePair<,>)) return true;
            // Also allows comparer types from System.Collections.Generic, such as the equality
            // comparer that a serialized Dictionary carries with it.
            return type.Namespace == "System.Collections.Generic" && type.Name.Contains("Comparer");
        }
    }

    // Time
    public static DateTime CetDateTimeNow
    {
        // Adds a fixed one-hour offset to UTC.
        get { return DateTime.UtcNow.AddHours(1); }
    }
    public static DateTime UtcDateTimeNow
    {
        get { return DateTime.UtcNow; }
    }
    public static DateTime DateTimeNow
    {
        // Uses the device's local time, which depends on its time zone setting.
        get { return DateTime.Now; }
    }
}
