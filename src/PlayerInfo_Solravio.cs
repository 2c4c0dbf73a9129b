/*
 * Keeps one lazily loaded PlayerServerInfo in a static field and exposes identity strings from its
 * _IdentityDictionary as static properties. The first read of PlayerServerInfo tries the primary
 * file, then falls back to a second copy. If both reads fail, it creates a fresh object and writes
 * it to both places. Setters only change the in-memory dictionary; nothing reaches disk until a
 * save method runs.
 */
using UnityEngine;
using System.IO;
using System;
using System.Runtime.Serialization.Formatters.Binary;

public class PlayerInfo_Solravio{
    #region 폴더 경로 읽어오기
    /// <summary>
    /// Directory for the second copy, which the load fallback reads as "/server".
    /// </summary>
    private static string _openPath = Util.Other.Path(true) + "/Unity/09ac64ea-bf34-8ae6-db36-ac6d5fab1cda";
    /// <summary>
    /// Directory that holds the primary file tb_playerServerInfo_00.dat.
    /// </summary>
    private static string _closePath = Util.Other.Path(false);
    #endregion

    /// <summary>
    /// Null until the first PlayerServerInfo read; every identity property goes through that
    /// getter, so loading happens on demand.
    /// </summary>
    private static PlayerServerInfo _PlayerServerInfo;

    public static string ClientKey{
        get{ 
			// A missing key yields an empty string instead of throwing, which lets IsRegistered
			// and IsUserID treat absent and empty values alike.
			if(PlayerServerInfo._IdentityDictionary.ContainsKey("clientKey")){ return PlayerServerInfo._IdentityDictionary["clientKey"]; }
			return string.Empty;
        }set { 
			// Adds the key on the first write and overwrites it afterwards, so Add never meets a
			// duplicate key.
			if(PlayerServerInfo._IdentityDictionary.ContainsKey("clientKey"))
				PlayerServerInfo._IdentityDictionary["clientKey"] = value;
			else
				PlayerServerInfo._IdentityDictionary.Add("clientKey", value);
        }
    }
    public static string UserNumber{
        get{ 
			if(PlayerServerInfo._IdentityDictionary.ContainsKey("userNumber")){ return PlayerServerInfo._IdentityDictionary["userNumber"]; }
			return string.Empty;
        }set { 
			if(PlayerServerInfo._IdentityDictionary.ContainsKey("userNumber"))
				PlayerServerInfo._IdentityDictionary["userNumber"] = value;
			else
				PlayerServerInfo._IdentityDictionary.Add("userNumber", value);
        }
    }

    public static string UserID {
        get {
            if (PlayerServerInfo._IdentityDictionary.ContainsKey("userID")) { return PlayerServerInfo._IdentityDictionary["userID"]; }
            return string.Empty;
        }
        set {
            if (PlayerServerInfo._IdentityDictionary.ContainsKey("userID"))
                PlayerServerInfo._IdentityDictionary["userID"] = value;
            else
                PlayerServerInfo._IdentityDictionary.Add("userID", value);
        }
    }

    public static string GoogleEmail{
        get {
			if(PlayerServerInfo._IdentityDictionary.ContainsKey("googleMail")){ return PlayerServerInfo._IdentityDictionary["googleMail"]; }
			return string.Empty;
        }set { 
			if(PlayerServerInfo._IdentityDictionary.ContainsKey("googleMail"))
				PlayerServerInfo._IdentityDictionary["googleMail"] = value;
			else
				PlayerServerInfo._IdentityDictionary.Add("googleMail", value);
        }
    }
    public static string FacebookEmail{
        get {
			if(PlayerServerInfo._IdentityDictionary.ContainsKey("facebookMail")){ return PlayerServerInfo._IdentityDictionary["facebookMail"]; }
			return string.Empty;
        }set { 
			if(PlayerServerInfo._IdentityDictionary.ContainsKey("facebookMail"))
				PlayerServerInfo._IdentityDictionary["facebookMail"] = value;
			else
				PlayerServerInfo._IdentityDictionary.Add("facebookMail", value);
        }
    }

	public static bool IsRegistered{
		// An empty string that is actually stored under userNumber also counts as not registered.
		get{ return (!string.IsNullOrEmpty(UserNumber)); }
	}
    public static bool IsUserID{
        get { return (!string.IsNullOrEmpty(UserID)); }
    }

	public static PlayerServerInfo PlayerServerInfo{
		get{
			if(_PlayerServerInfo == null){
				LoadPlayerServerInfoData("serverManager");
				// Still null here means both files failed to load, so fresh data is created and
				// saved.
				if(_PlayerServerInfo == null){
					RestartPlayerServerInfoData("serverManager");
				}
			}
			return _PlayerServerInfo;
		}
	}

	/// <summary>
	/// Discards any current data, replaces it with a new PlayerServerInfo and overwrites both
	/// files; an empty method name suppresses the log line.
	/// </summary>
	public static void RestartPlayerServerInfoData(string method){
		_PlayerServerInfo = new PlayerServerInfo();
		SavePlayerServerInfoData("");
        SaveSecPlayerServerInfoData();
        if (!string.IsNullOrEmpty(method)){ UnityEngine.Debug.Log(method + ": Restarting PlayerServerInfo Data"); }
	}

	public static void SavePlayerServerInfoData(string method){
		BinaryFormatter bf = new BinaryFormatter();
		// File.Create truncates an existing file, so the previous primary copy is fully replaced.
		FileStream file = File.Create(_closePath + "/tb_playerServerInfo_00.dat");
		bf.Serialize(file, _PlayerServerInfo);
		file.Close();
        if (!string.IsNullOrEmpty(method)) { UnityEngine.Debug.Log(method + ": Saving PlayerServerInfo Data"); }
    }

    /// <summary>
    /// Writes the same object to the fallback location; it takes no method name and never logs.
    /// </summary>
    public static void SaveSecPlayerServerInfoData() {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(_openPath + "/server");
        bf.Serialize(file, _PlayerServerInfo);
        file.Close();
    }

    static void LoadPlayerServerInfoData(string method) {
        try{
            BinaryFormatter bf = new BinaryFormatter();
            // FileMode.Open throws when the file is missing, so a missing file takes the same
            // fallback path as a failed deserialization.
            using (FileStream file = File.Open(_closePath + "/tb_playerServerInfo_00.dat", FileMode.Open)) {
                _PlayerServerInfo = (PlayerServerInfo)bf.Deserialize(file);
            }
            if (!string.IsNullOrEmpty(method)) { UnityEngine.Debug.Log(method + ": Loading First PlayerServerInfo Data"); }
        }catch(Exception e){
            UnityEngine.Debug.LogError("SerializationException: " + e.Message);
            try {
                BinaryFormatter bf = new BinaryFormatter();
                // Only the fallback read sets a binder, so types from that file are resolved
                // through DataManager.SaveDataBinder.
                bf.Binder = new DataManager.SaveDataBinder();
                using (FileStream file = File.Open(_openPath + "/server", FileMode.Open)) {
                    _PlayerServerInfo = (PlayerServerInfo)bf.Deserialize(file);
                }
                // A successful fallback rewrites the primary file, so the next load reads it
                // directly.
                SavePlayerServerInfoData("");
                if (!string.IsNullOrEmpty(method)) { UnityEngine.Debug.Log(method + ": Loading Second PlayerServerInfo Data"); }
            }
            catch (Exception s) {
                // When both reads fail, _PlayerServerInfo is left as it was, and the getter's null
                // check decides whether to reset.
                UnityEngine.Debug.LogError("SerializationException: " + s.Message);
            }
        }
	}
}
