/*
 * Keeps one lazily loaded PlayerServerInfo in a static field and saves it with BinaryFormatter to
 * a primary file under _closePath and a second copy under _openPath. The first read of
 * PlayerServerInfo tries the primary file. If that fails, it reads the second copy and rewrites
 * the primary file from it. If both reads fail, it starts a new instance and writes both files.
 * The identity properties read and write string keys in _IdentityDictionary in memory only, so
 * changes reach disk only when a save method is called.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

using UnityEngine;

public class PlayerInfo_Talnerix
{
    // ============================================================ //
    // Private

    private static PlayerServerInfo _PlayerServerInfo;
    /// <summary>
    /// Both paths are computed once, at type initialization, from Util.Other.Path with true and
    /// false.
    /// </summary>
    private static string _openPath = Util.Other.Path(true) + "/Unity/09ac64ea-bf34-8ae6-db36-ac6d5fab1cda";
    private static string _closePath = Util.Other.Path(false);

    // ============================================================ //
    // Public

    // User Infos
    public static string UserID
    {
        // A missing key returns an empty string, so this getter alone cannot tell an absent id
        // from a stored empty one; IsRegistered tells them apart.
        get
        {
            if (PlayerServerInfo._IdentityDictionary.ContainsKey("user_id"))
                return PlayerServerInfo._IdentityDictionary["user_id"];
            return string.Empty;
        }
        // Overwrites the value if the key exists and adds it otherwise, so repeated sets never
        // throw on a duplicate key.
        set
        {
            if (PlayerServerInfo._IdentityDictionary.ContainsKey("user_id"))
                PlayerServerInfo._IdentityDictionary["user_id"] = value;
            else
                PlayerServerInfo._IdentityDictionary.Add("user_id", value);
        }
    }

    public static string ClientID
    {
        get
        {
            if (PlayerServerInfo._IdentityDictionary.ContainsKey("client_id"))
                return PlayerServerInfo._IdentityDictionary["client_id"];
            return string.Empty;
        }
        set
        {
            if (PlayerServerInfo._IdentityDictionary.ContainsKey("client_id"))
                PlayerServerInfo._IdentityDictionary["client_id"] = value;
            else
                PlayerServerInfo._IdentityDictionary.Add("client_id", value);
        }
    }

    public static string FacebookID
    {
        get
        {
            if (PlayerServerInfo._IdentityDictionary.ContainsKey("facebook_id"))
                return PlayerServerInfo._IdentityDictionary["facebook_id"];
            return string.Empty;
        }
        set
        {
            if (PlayerServerInfo._IdentityDictionary.ContainsKey("facebook_id"))
                PlayerServerInfo._IdentityDictionary["facebook_id"] = value;
            else
                PlayerServerInfo._IdentityDictionary.Add("facebook_id", value);
        }
    }

    public static string Nickname
    {
        get
        {
            if (PlayerServerInfo._IdentityDictionary.ContainsKey("nickname"))
                return PlayerServerInfo._IdentityDictionary["nickname"];
            return string.Empty;
        }
        set
        {
            if (PlayerServerInfo._IdentityDictionary.ContainsKey("nickname"))
                PlayerServerInfo._IdentityDictionary["nickname"] = value;
            else
                PlayerServerInfo._IdentityDictionary.Add("nickname", value);
        }
    }

    // isSomething
    public static bool IsRegistered
    {
        // Tests only that the key is present, so setting UserID to an empty string still makes
        // this true.
        get { return PlayerServerInfo._IdentityDictionary.ContainsKey("user_id"); }
    }

    public static bool IsFacebook
    {
        get { return PlayerServerInfo._IdentityDictionary.ContainsKey("facebook_id"); }
    }

    public static bool IsNickname
    {
        get { return PlayerServerInfo._IdentityDictionary.ContainsKey("nickname"); }
    }

    // PlayerServerInfo
    public static PlayerServerInfo PlayerServerInfo
    {
        get
        {
            // Any first access, including through the identity properties, triggers a disk read
            // here.
            if (_PlayerServerInfo == null)
            {
                LoadPlayerServerInfoData("serverManager");
                // The load left the field null, meaning both files failed to load, so fresh data
                // replaces them.
                if (_PlayerServerInfo == null)
                    RestartPlayerServerInfoData("serverManager");
            }
            return _PlayerServerInfo;
        }
    }

    /// <summary>
    /// Discards the current data and overwrites both files with an empty instance; the method
    /// string only labels the log line, and an empty one suppresses it.
    /// </summary>
    public static void RestartPlayerServerInfoData(string method)
    {
        _PlayerServerInfo = new PlayerServerInfo();
        SavePlayerServerInfoData(string.Empty);
        SaveSecPlayerServerInfoData();

        if (!string.IsNullOrEmpty(method))
            Debug.Log(method + ": Restarting PlayerServerInfo Data");
    }

    public static void SavePlayerServerInfoData(string method)
    {
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create truncates any existing primary file before the new data is written.
        FileStream file = File.Create(_closePath + "/tb_playerServerInfo_00.dat");
        bf.Serialize(file, _PlayerServerInfo);
        file.Close();

        if (!string.IsNullOrEmpty(method))
            Debug.Log(method + ": Saving PlayerServerInfo Data");
    }

    /// <summary>
    /// Writes only the second copy and never logs; RestartPlayerServerInfoData calls it after the
    /// primary save so both files hold the same data.
    /// </summary>
    public static void SaveSecPlayerServerInfoData()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(_openPath + "/server");
        bf.Serialize(file, _PlayerServerInfo);
        file.Close();
    }

    private static void LoadPlayerServerInfoData(string method)
    {
        try
        {
            BinaryFormatter bf = new BinaryFormatter();
            using (FileStream file = File.Open(_closePath + "/tb_playerServerInfo_00.dat", FileMode.Open))
            {
                _PlayerServerInfo = (PlayerServerInfo)bf.Deserialize(file);
            }

            if (!string.IsNullOrEmpty(method))
                Debug.Log(method + ": Loading First PlayerServerInfo Data");
        }
        catch (Exception e)
        {
            // A missing or unreadable primary file both land here and fall through to the second
            // copy.
            Debug.LogError("SerializationException: " + e.Message);

            try
            {
                BinaryFormatter bf = new BinaryFormatter();
                // Only this second read sets DataManager.SaveDataBinder as the binder; the primary
                // read uses the default binding.
                bf.Binder = new DataManager.SaveDataBinder();
                using (FileStream file = File.Open(_openPath + "/server", FileMode.Open))
                {
                    _PlayerServerInfo = (PlayerServerInfo)bf.Deserialize(file);
                }

                // Copies the recovered data back to the primary file so the next load succeeds on
                // the first try.
                SavePlayerServerInfoData(string.Empty);

                if (!string.IsNullOrEmpty(method))
                    Debug.Log(method + ": Loading Second PlayerServerInfo Data");
            }
            catch (Exception ex)
            {
                // When both reads fail, _PlayerServerInfo remains null, which makes the
                // PlayerServerInfo getter call RestartPlayerServerInfoData.
                Debug.LogError("SerializationException: " + ex.Message);
            }
        }
    }
}
