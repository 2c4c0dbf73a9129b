/*
 * Keeps heart, key and coin counts in a dictionary that BinaryFormatter persists to two primary
 * copies in one directory and a backup in another. The lazy Market property loads the first copy
 * and falls back to the second and then the backup, rewriting the primary copies from whichever
 * read succeeds. When no copy can be read, it creates zeroed data. Each count change rewrites both
 * primary copies. Hearts and keys regenerate over time. Their getters read a next-arrival
 * timestamp from ObscuredPrefs, credit elapsed intervals up to a maximum and store the new
 * timestamp. The add and take methods call those getters first, change the count, then reschedule
 * or cancel a local notification.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;
using Util;

[System.Serializable]
public class Market
{
    /// <summary>
    /// RestartMarketData fills this with applicationID, heart, key and coin. Readers index it
    /// directly, so a missing key throws KeyNotFoundException.
    /// </summary>
    public Dictionary<string, int> _MarketDictionary = new Dictionary<string, int>();
}

/// <summary>
/// 마켓 저장 파일을 읽을 때 허용된 형식만 복원하도록 제한한다.
/// </summary>
sealed class MarketSerializationBinder : SerializationBinder
{
    /// <summary>
    /// Resolves the type name written in the stream and refuses any type that IsAllowed rejects.
    /// LoadMarketData catches the resulting SerializationException and moves on to the next copy.
    /// </summary>
    public override Type BindToType(string assemblyName, string typeName)
    {
        Type type = Type.GetType(typeName + ", " + assemblyName);
        if (type != null && IsAllowed(type)) return type;
        throw new SerializationException("Unexpected type in market data: " + typeName);
    }

    /// <summary>
    /// Arrays are judged by their element type, and Market, string and int pass directly. Any other
    /// type must come from the core library's System.Collections.Generic namespace, and each of its
    /// generic arguments must pass in turn. Example: Dictionary&lt;string, int&gt; passes because
    /// string and int do, while Dictionary&lt;string, object&gt; fails because object sits in the
    /// System namespace.
    /// </summary>
    private static bool IsAllowed(Type type)
    {
        if (type.IsArray) return IsAllowed(type.GetElementType());
        if (type == typeof(Market) || type == typeof(string) || type == typeof(int)) return true;
        if (type.Assembly != typeof(object).Assembly || type.Namespace != "System.Collections.Generic") return false;

        foreach (Type argument in type.GetGenericArguments())
        {
            if (!IsAllowed(argument)) return false;
        }
        return true;
    }
}

/// <summary>
/// 마켓에 관한 모든 부분을 관리하는 관리자
/// </summary>
public static class MarketManager
{
    /// <summary>
    /// _openPath holds the backup file and _closePath holds the two primary copies; both are fixed
    /// when the class initializes.
    /// </summary>
    private static string _openPath = Other.Path(true) + "/Unity/09ac64ea-bf34-8ae6-db36-ac6d5fab1cda";
    private static string _closePath = Other.Path(false);

    // 마켓 정보 통합
    private static Market _Market;
    /// <summary>
    /// Every count access below goes through this property. The first access loads from disk, and
    /// if all three copies fail, RestartMarketData creates zeroed data and writes it to every file.
    /// </summary>
    private static Market Market
    {
        get
        {
            if (_Market == null)
            {
                LoadMarketData("marketManager");

                if (_Market == null)
                {
                    RestartMarketData("marketManager");
                }
            }

            return _Market;
        }
    }

    /// <summary>
    /// A stored applicationID that differs from DataManager.ApplicationID resets all counts to
    /// zero. A match refreshes the backup copy, which otherwise only RestartMarketData writes.
    /// </summary>
    public static void MarketValidation(string method)
    {
        // 리뉴얼되면서 applicationID가 추가되었기 때문에, 없으면, 오류가 발생한 것임
        if (Market._MarketDictionary["applicationID"] != DataManager.ApplicationID)
        {
            Debug.Log(method + ": Validation Failed");
            RestartMarketData(method);
        }
        else
        {
            Debug.Log(method + ": Validation Complete");
            SaveBackupMarketData(method);
        }
    }

    // Local
    // Market
    // 하트 : 30, 키 : 60
    private static void ChangeHeart(string method, int value)
    {
        // No clamping happens here. value is negative for spending, and the count can rise above
        // the maximum or fall below zero. Both primary copies are rewritten on each change, but
        // the backup is not.
        Market._MarketDictionary["heart"] += value;
        NGUIStatus_StatusBar._isOutdated = true;
        SaveMarketData(string.Empty);
        SaveSecMarketData();

        if (!string.IsNullOrEmpty(method)) Debug.Log(method + ": Changing Heart Value");
    }

    private static void ChangeKey(string method, int value)
    {
        // Same steps as ChangeHeart, applied to the key count.
        Market._MarketDictionary["key"] += value;
        NGUIStatus_StatusBar._isOutdated = true;
        SaveMarketData(string.Empty);
        SaveSecMarketData();

        if (!string.IsNullOrEmpty(method)) Debug.Log(method + ": Changing Key Value");
    }

    public static int SavedCoin
    {
        get { return Market._MarketDictionary["coin"]; }
    }

    /// <summary>
    /// Follows the same save path as ChangeHeart; an empty method string suppresses only the log
    /// line.
    /// </summary>
    public static void ChangeCoin(string method, int value)
    {
        // 어차피 Add, Take로 만 사용하지, =으로 조정하지는 않는다.
        Market._MarketDictionary["coin"] += value;
        NGUIStatus_StatusBar._isOutdated = true;

        SaveMarketData(string.Empty);
        SaveSecMarketData();

        if (!string.IsNullOrEmpty(method)) Debug.Log(method + ": Changing Coin Value");
    }

    public static void RestartMarketData(string method)
    {
        // _Market is assigned before the saves because they serialize the field directly rather
        // than the lazy property. They therefore write what is in memory without triggering a
        // load.
        _Market = new Market(); // init
        _Market._MarketDictionary.Add("applicationID", DataManager.ApplicationID);

        _Market._MarketDictionary.Add("heart", 0);
        _Market._MarketDictionary.Add("key", 0);
        _Market._MarketDictionary.Add("coin", 0);

        // All three files are rewritten, so no older copy remains for a later load to fall back
        // to.
        SaveMarketData(string.Empty);
        SaveSecMarketData();
        SaveBackupMarketData(string.Empty);

        if (!string.IsNullOrEmpty(method)) Debug.Log(method + ": Restarting Market Data");
    }

    public static void SaveMarketData(string method)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        // File.Create truncates an existing file, so the previous copy is gone before
        // serialization completes.
        FileStream stream = File.Create(_closePath + "/tb_market_00.dat");
        formatter.Serialize(stream, MarketManager._Market);
        stream.Close();

        if (!string.IsNullOrEmpty(method)) Debug.Log(method + ": Saving Market Data");
    }

    public static void SaveSecMarketData()
    {
        BinaryFormatter formatter = new BinaryFormatter();
        FileStream stream = File.Create(_closePath + "/tb_market_01.dat");
        formatter.Serialize(stream, MarketManager._Market);
        stream.Close();
    }
    
    public static void SaveBackupMarketData(string method)
    {
        // The backup directory may not exist yet; CreateDirectory does nothing when it already
        // does.
        Directory.CreateDirectory(_openPath);
        BinaryFormatter formatter = new BinaryFormatter();
        FileStream stream = File.Create(_openPath + "/system");
        formatter.Serialize(stream, MarketManager._Market);
        stream.Close();

        if (!string.IsNullOrEmpty(method)) Debug.Log(method + ": Saving Backup Market Data");
    }

    // Market
    private static void LoadMarketData(string method)
    {
        // 보안에 실패하면, SerializationException 오류가 발생한다. 알림을 이거로는 못받고 넘어간다.
        try
        {
            // The binder limits which types can be rebuilt. A rejected type, a missing file or a
            // damaged stream all throw and fall through to the next copy.
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new MarketSerializationBinder();
            using (FileStream stream = File.Open(_closePath + "/tb_market_00.dat", FileMode.Open))
            {
                _Market = (Market)formatter.Deserialize(stream);
            }

            if (!string.IsNullOrEmpty(method)) Debug.Log(method + ": Loading First Market Data");
        }
        catch (System.Exception e)
        {
            // Any exception, including a missing file, lands here.
            Debug.LogError("SerializationException: " + e.Message);
            // Tries the second copy. On success, the first copy is rewritten from it so that the
            // next load succeeds at the first step.
            try
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Binder = new MarketSerializationBinder();
                using (FileStream stream = File.Open(_closePath + "/tb_market_01.dat", FileMode.Open))
                {
                    _Market = (Market)formatter.Deserialize(stream);
                }

                // First 저장을 시도하고, 없으면 오류 발생(FolderList 미saveManager load 때문)
                SaveMarketData(string.Empty);
                if (!string.IsNullOrEmpty(method)) Debug.Log(method + ": Loading Second Market Data");
            }
            catch (System.Exception e2)
            {
                Debug.LogError("SerializationException: " + e2.Message);
                // Tries the backup copy. On success, both primary copies are rewritten from it.
                try
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Binder = new MarketSerializationBinder();
                    using (FileStream stream = File.Open(_openPath + "/system", FileMode.Open))
                    {
                        _Market = (Market)formatter.Deserialize(stream);
                    }

                    // First 저장을 시도하고, 없으면 오류 발생(FolderList 미saveManager load 때문)
                    SaveMarketData(string.Empty);
                    SaveSecMarketData();
                    if (!string.IsNullOrEmpty(method)) Debug.Log(method + ": Loading Backup Market Data");
                }
                catch (System.Exception e3)
                {
                    // Reaching this leaves _Market unassigned by this call, and the Market
                    // property then calls RestartMarketData.
                    Debug.LogError("SerializationException: " + e3.Message);

                    // 다시 읽었는 데도, 없는 경우, 저장된 것이 없는 것.
                    // 조작되었음을 확인했으면, 이곳으로 들어오지는 않는다.
                }
            }
        }
    }

    /// <summary>
    /// 하트 획득, 남은 시간 가져오기
    /// </summary>
    // Market
    // 하트 : 30, 키 : 60
    public static int SavedHeart
    {
        // HeartDateTime stores when the next heart arrives. Reading this property credits one
        // heart per elapsed interval, up to _maxHeart, and stores the next arrival time. Example
        // with a 30-minute interval, a maximum of 5, a count of 2, a stored time of 10:00 and a
        // current time of 11:10: the loop moves the time to 10:30 (count 3) and 11:00 (count 4),
        // stops at 11:30 because it lies ahead, and saves 11:30.
        get
        {
            int tempValue = Market._MarketDictionary["heart"];

            string tempTime = ObscuredPrefs.GetString("HeartDateTime");
            // 값이 없을 때만 작동함, 30분이 지나면 0이 된다. (0이 지났을 때 상세한 처리는 아래 else if)
            // ObscuredPrefs.DeleteKey("HeartDateTime") 진행하면 안됨.
            if (tempTime == DateTime.MaxValue.ToString() /* 상징적 수치 */)
            {
                tempTime = DataManager.UtcDateTimeNow.AddMinutes(Lib.Bal._getHeartMinutes).ToString();
                ObscuredPrefs.SetString("HeartDateTime", tempTime);
            }

            // An empty stored string adds a full _maxHeart to the current count and starts the
            // timer at the current time. A count already at or above _maxHeart with a stored time
            // skips both branches, and the stored time stays unchanged.
            if (string.IsNullOrEmpty(tempTime))
            {
                tempValue += Lib.Bal._maxHeart;
                ChangeHeart("marketManager", Lib.Bal._maxHeart);
                ObscuredPrefs.SetString("HeartDateTime", DataManager.UtcDateTimeNow.ToString());
            }
            else if (tempValue < Lib.Bal._maxHeart)
            {
                // SaveMarketData =========== 살짝 불안+_+ 
                DateTime thisTime = Convert.ToDateTime(tempTime);
                TimeSpan resultTime = thisTime - DataManager.UtcDateTimeNow;
                // ObscuredPrefs 저장/불러오기를 통해서, 내 기기의 시간을 조작해도 반영이 된다. (6가지 정상)
                // 결국 광고가 보이면서, UtcDataTimeNow를 다시 돌리는 작업중에 적용 시켜줘야 한다. (불러왔다가 변경하면 염두한 기점과 어긋남)

                while (resultTime.TotalSeconds <= 0.0f && tempValue < Lib.Bal._maxHeart)
                {
                    // Each credited heart calls ChangeHeart, so both primary copies are rewritten
                    // once per loop iteration.
                    thisTime = thisTime.AddMinutes(Lib.Bal._getHeartMinutes);
                    resultTime = thisTime - DataManager.UtcDateTimeNow;
                    tempValue++;
                    ChangeHeart("marketManager", 1);
                }

                // Once the count reaches the maximum, the timer restarts from the current time and
                // the pending heart notification is cancelled.
                if (tempValue >= Lib.Bal._maxHeart)
                {
                    thisTime = DataManager.UtcDateTimeNow.AddMinutes(Lib.Bal._getHeartMinutes);
                    Other.CancelNotification(10010);
                }

                ObscuredPrefs.SetString("HeartDateTime", thisTime.ToString());
            }

            return tempValue;
        }
    }

    /// <summary>
    /// 하트 획득에 알맞은 임시 처리 (HeartValue, 획득량)
    /// </summary>
    public static void HeartAddValue(int value)
    {
        // SavedHeart runs first so that elapsed regeneration is credited before the addition.
        int heartValue = SavedHeart;
        heartValue += value;
        ChangeHeart("marketManager", value);

        if (heartValue >= Lib.Bal._maxHeart)
        {
            Other.CancelNotification(10010);
        }
        else
        {
            string tempTime = ObscuredPrefs.GetString("HeartDateTime");
            DateTime thisTime = Convert.ToDateTime(tempTime);
            // Schedules the notification for when the last missing heart arrives: the stored next
            // arrival plus one interval for each further missing heart. Example with a maximum of
            // 5 and a 30-minute interval: a count of 2 and a next arrival of 11:30 give 11:30 plus
            // 60 minutes, which is 12:30.
            thisTime = thisTime.AddMinutes(Lib.Bal._getHeartMinutes * (Lib.Bal._maxHeart - heartValue - 1));
            TimeSpan resultTime = thisTime - DataManager.UtcDateTimeNow;

            // 기존에는 가장 마지막(4) 값을 토글시켰는데, 이제는 첫번째(0) 값이다.
            string notificationTitle = Other.FindText(DataManager.TextNodeList, "NO", 40900, "KEYNO", 0, OptionManager.Language);
            string notificationMessage = Other.FindText(DataManager.TextNodeList, "NO", 40900, "KEYNO", 1, OptionManager.Language);

            Other.Notification(10010, notificationTitle, notificationMessage, resultTime);
        }
    }

    /// <summary>
    /// 하트 소모에 알맞은 임시 처리 (HeartValue, 소모량)
    /// </summary>
    public static void HeartTakeValue(int value)
    {
        // As in HeartAddValue, regeneration is credited before the spend.
        int heartValue = SavedHeart;
        heartValue -= value;
        ChangeHeart("marketManager", -value);

        // This branch runs when the count is still at or above the maximum after the spend, either
        // because value is negative or because the count was over the maximum. No refill is
        // pending in that case.
        if (heartValue >= Lib.Bal._maxHeart)
        {
            Other.CancelNotification(10010);
        }
        else
        {
            string tempTime = ObscuredPrefs.GetString("HeartDateTime");
            DateTime thisTime = Convert.ToDateTime(tempTime);
            TimeSpan resultTime = TimeSpan.Zero;

            // Dropping to one below the maximum starts a refill. The stored time may date from
            // when the count was full, so it is moved to at least one interval from the current
            // time and saved.
            if (heartValue == Lib.Bal._maxHeart - 1)
            {
                // 비교 대상이 이미 검증되었을 것이다. 
                // 설령 비교했는 데 MAX였어도 이거와 연동한 SavedHeart에서 이미 밀어줬을 것이기 때문에, 현재의 UTCTimeNow가 선행할 수는 없다.
                // 결국, 이미 밀렸어야(시간적으로 선행) 하는 시간이 아직 현재사도 사이클에 돌아오지 않았다는 의미이다.
                if (DataManager.UtcDateTimeNow.AddMinutes(Lib.Bal._getHeartMinutes) > thisTime)
                {
                    thisTime = DataManager.UtcDateTimeNow.AddMinutes(Lib.Bal._getHeartMinutes);
                }

                resultTime = thisTime - DataManager.UtcDateTimeNow;
                ObscuredPrefs.SetString("HeartDateTime", thisTime.ToString());
            }
            else if (heartValue < Lib.Bal._maxHeart)
            {
                // Further below the maximum, the stored next arrival is kept and only the
                // notification time is extended, using the same formula as HeartAddValue.
                thisTime = thisTime.AddMinutes(Lib.Bal._getHeartMinutes * (Lib.Bal._maxHeart - heartValue - 1));
                resultTime = thisTime - DataManager.UtcDateTimeNow;
            }

            string notificationTitle = Other.FindText(DataManager.TextNodeList, "NO", 40900, "KEYNO", 0, OptionManager.Language);
            string notificationMessage = Other.FindText(DataManager.TextNodeList, "NO", 40900, "KEYNO", 1, OptionManager.Language);

            Other.Notification(10010, notificationTitle, notificationMessage, resultTime);
        }
    }

    /// <summary>
    /// 키 획득, 남은 시간 가져오기
    /// </summary>
    // Market
    // 키 : 60
    public static int SavedKey
    {
        // Same regeneration as SavedHeart, using KeyDateTime, _maxKey, _getKeyMinutes and
        // notification id 10011.
        get
        {
            int tempValue = Market._MarketDictionary["key"];

            string tempTime = ObscuredPrefs.GetString("KeyDateTime");
            if (tempTime == DateTime.MaxValue.ToString()/* 상징적 수치 */)
            {
                tempTime = DataManager.UtcDateTimeNow.AddMinutes(Lib.Bal._getKeyMinutes).ToString();
                ObscuredPrefs.SetString("KeyDateTime", tempTime);
            }

            if (string.IsNullOrEmpty(tempTime))
            {
                tempValue += Lib.Bal._maxKey;
                ChangeKey("marketManager", Lib.Bal._maxKey);
                ObscuredPrefs.SetString("KeyDateTime", DataManager.UtcDateTimeNow.ToString());
            }
            else if (tempValue < Lib.Bal._maxKey)
            {
                // SaveMarketData =========== 살짝 불안+_+ 
                DateTime thisTime = Convert.ToDateTime(tempTime);

                TimeSpan resultTime = thisTime - DataManager.UtcDateTimeNow;

                while (resultTime.TotalSeconds <= 0.0f && tempValue < Lib.Bal._maxKey)
                {
                    thisTime = thisTime.AddMinutes(Lib.Bal._getKeyMinutes);
                    resultTime = thisTime - DataManager.UtcDateTimeNow;
                    tempValue++;
                    ChangeKey("marketManager", 1);
                }

                if(tempValue >= Lib.Bal._maxKey)
                {
                    // 새로운 thisTime을 갱신
                    thisTime = DataManager.UtcDateTimeNow.AddMinutes(Lib.Bal._getKeyMinutes);
                    Other.CancelNotification(10011);
                }

                ObscuredPrefs.SetString("KeyDateTime", thisTime.ToString());
            }

            return tempValue;
        }
    }

    /// <summary>
    /// 키 획득에 알맞은 임시 처리 (KeyValue, 획득량)
    /// </summary>
    public static void KeyAddValue(int value)
    {
        // Same steps as HeartAddValue for keys, using the key text entries and notification id
        // 10011.
        int keyValue = SavedKey;
        keyValue += value;
        ChangeKey("marketManager", value);

        if (keyValue >= Lib.Bal._maxKey)
        {
            Other.CancelNotification(10011);
        }
        else
        {
            string tempTime = ObscuredPrefs.GetString("KeyDateTime");
            DateTime thisTime = Convert.ToDateTime(tempTime);
            thisTime = thisTime.AddMinutes(Lib.Bal._getKeyMinutes * (Lib.Bal._maxKey - keyValue - 1));
            TimeSpan resultTime = thisTime - DataManager.UtcDateTimeNow;

            string notificationTitle = Other.FindText(DataManager.TextNodeList, "NO", 40901, "KEYNO", 0, OptionManager.Language);
            string notificationMessage = Other.FindText(DataManager.TextNodeList, "NO", 40901, "KEYNO", 1, OptionManager.Language);

            Other.Notification(10011, notificationTitle, notificationMessage, resultTime);
        }
    }

    /// <summary>
    /// 키 소모에 알맞은 임시 처리 (KeyValue, 소모량)
    /// </summary>
    public static void KeyTakeValue(int value)
    {
        // Same steps as HeartTakeValue for keys. Dropping to one below _maxKey restarts the timer
        // at least one interval from the current time; otherwise only the notification time moves.
        int keyValue = SavedKey;
        keyValue -= value;
        ChangeKey("marketManager", -value);

        if (keyValue >= Lib.Bal._maxKey)
        {
            Other.CancelNotification(10011);
        }
        else
        {
            string tempTime = ObscuredPrefs.GetString("KeyDateTime");
            DateTime thisTime = Convert.ToDateTime(tempTime);
            TimeSpan resultTime = TimeSpan.Zero;

            if (keyValue == Lib.Bal._maxKey - 1)
            {
                if (DataManager.UtcDateTimeNow.AddMinutes(Lib.Bal._getKeyMinutes) > thisTime)
                {
                    thisTime = DataManager.UtcDateTimeNow.AddMinutes(Lib.Bal._getKeyMinutes);
                }

                resultTime = thisTime - DataManager.UtcDateTimeNow;
                ObscuredPrefs.SetString("KeyDateTime", thisTime.ToString());
            }
            else if (keyValue < Lib.Bal._maxKey)
            {
                thisTime = thisTime.AddMinutes(Lib.Bal._getKeyMinutes * (Lib.Bal._maxKey - keyValue - 1));
                resultTime = thisTime - DataManager.UtcDateTimeNow;
            }

            string notificationTitle = Other.FindText(DataManager.TextNodeList, "NO", 40901, "KEYNO", 0, OptionManager.Language);
            string notificationMessage = Other.FindText(DataManager.TextNodeList, "NO", 40901, "KEYNO", 1, OptionManager.Language);

            Other.Notification(10011, notificationTitle, notificationMessage, resultTime);
        }
    }

}
