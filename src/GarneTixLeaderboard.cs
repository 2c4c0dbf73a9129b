/*
 * Keeps the leaderboard, the local player's entries, a start and end time, and reward lists in
 * static fields that the setters fill from server data and the getters expose. Each JSON setter
 * rebuilds one score list. It takes the player's entry from the last "current_user" element only
 * when that element's nickname matches the local player. SetScoreBoardData instead splits string
 * rows with ServerUtil_Solravio.StringArrangement and routes each row by its first field into the
 * high or total list, a player entry or the time data. SetPlayerData builds both player entries
 * locally, and the ready flags report whether the lists have been set.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;

public class GarneTixLeaderboard
{
    public GarneTixLeaderboard()
    {
    }

    /// <summary>
    /// These fields are shared by all callers and stay null until a setter fills them; the
    /// readiness properties below test for that null. _TimeData is set only by SetScoreBoardData.
    /// </summary>
    private static List<Leaderboard_UserData> _HighUserDataList;
    private static List<Leaderboard_UserData> _TotalUserDataList;
    private static Leaderboard_UserData _PlayerHighData;
    private static Leaderboard_UserData _PlayerTotalData;
    private static Leaderboard_TimeData _TimeData;

    private static List<Leaderboard_RewardData> _RewardDataList;
    /// <summary>
    /// This list starts empty while _RewardDataList starts null. RankRewardDataList therefore
    /// returns an empty list before SetRankRewardData runs, whereas IsRewardReady depends on the
    /// reward list staying null until SetRewardData.
    /// </summary>
    private static List<Leaderboard_RankRewardData> _RankRewardDataList = new List<Leaderboard_RankRewardData>();

    public static bool IsLeaderboardReady
    {
        get
        {
            // Both lists must be set. SetScoreBoardData fills them together, but after only one of
            // the JSON setters has run this still reports false.
            if (_HighUserDataList == null || _TotalUserDataList == null) return false;
            else return true;
        }
    }

    public static bool IsRewardReady
    {
        get
        {
            if (_RewardDataList == null) return false;
            else return true;
        }
    }

    public static void SetHighScoreBoardData(JsonData _resultData)
    {
        _HighUserDataList = new List<Leaderboard_UserData>();
        // The entry is cleared first so that a player entry from an earlier response does not
        // survive when this response has no matching entry.
        _PlayerHighData = null;

        // Only the last element of "current_user" is read, and only when its nickname equals the
        // local player's. An empty array or a different nickname leaves _PlayerHighData null.
        if (_resultData["current_user"].Count > 0
            && (string)_resultData["current_user"][_resultData["current_user"].Count - 1]["nickname"] == PlayerInfo_Talnerix.Nickname)
        {
            int ranking = (int)_resultData["current_user"][_resultData["current_user"].Count - 1]["ranking"];
            string nickname = (string)_resultData["current_user"][_resultData["current_user"].Count - 1]["nickname"];
            int score = (int)_resultData["current_user"][_resultData["current_user"].Count - 1]["score"];
            string userData = (string)_resultData["current_user"][_resultData["current_user"].Count - 1]["user_data"];
            _PlayerHighData = new Leaderboard_UserData(ranking, nickname, score, userData);
        }

        // Entries are appended in response order, and each keeps the ranking the server sent
        // rather than one derived from its list position.
        for (int i = 0; i < _resultData["score_board"].Count; i++)
        {
            int ranking = (int)_resultData["score_board"][i]["ranking"];
            string nickname = (string)_resultData["score_board"][i]["nickname"];
            int score = (int)_resultData["score_board"][i]["score"];
            string userData = (string)_resultData["score_board"][i]["user_data"];
            _HighUserDataList.Add(new Leaderboard_UserData(ranking, nickname, score, userData));
        }
    }

    /// <summary>
    /// Follows the same steps as SetHighScoreBoardData, but writes the total-score list and the
    /// total player entry.
    /// </summary>
    public static void SetTotalScoreBoardData(JsonData _resultData)
    {
        _TotalUserDataList = new List<Leaderboard_UserData>();
        _PlayerTotalData = null;

        if (_resultData["current_user"].Count > 0
            && (string)_resultData["current_user"][_resultData["current_user"].Count - 1]["nickname"] == PlayerInfo_Talnerix.Nickname)
        {
            int ranking = (int)_resultData["current_user"][_resultData["current_user"].Count - 1]["ranking"];
            string nickname = (string)_resultData["current_user"][_resultData["current_user"].Count - 1]["nickname"];
            int score = (int)_resultData["current_user"][_resultData["current_user"].Count - 1]["score"];
            string userData = (string)_resultData["current_user"][_resultData["current_user"].Count - 1]["user_data"];
            _PlayerTotalData = new Leaderboard_UserData(ranking, nickname, score, userData);
        }

        for (int i = 0; i < _resultData["score_board"].Count; i++)
        {
            int ranking = (int)_resultData["score_board"][i]["ranking"];
            string nickname = (string)_resultData["score_board"][i]["nickname"];
            int score = (int)_resultData["score_board"][i]["score"];
            string userData = (string)_resultData["score_board"][i]["user_data"];
            _TotalUserDataList.Add(new Leaderboard_UserData(ranking, nickname, score, userData));
        }
    }

    public static void SetScoreBoardData(List<string> leaderboardStringList)
    {
        // Both lists are replaced, but the player entries and _TimeData are not reset here. They
        // keep earlier values unless this batch carries rows tagged "1", "3" or "4".
        _HighUserDataList = new List<Leaderboard_UserData>();
        _TotalUserDataList = new List<Leaderboard_UserData>();

        for (int i = 0; i < leaderboardStringList.Count; i++)
        {
            List<string> userStringList = ServerUtil_Solravio.StringArrangement(leaderboardStringList[i]);

            // Field 0 of each split row selects its target, and a row with any other tag is
            // skipped. If two rows carry "1" or "3", the later row wins.
            if (userStringList[0] == "0")
            {
                _HighUserDataList.Add(new Leaderboard_UserData(userStringList));
            }
            else if (userStringList[0] == "1")
            {
                _PlayerHighData = new Leaderboard_UserData(userStringList);
            }
            else if (userStringList[0] == "2")
            {
                _TotalUserDataList.Add(new Leaderboard_UserData(userStringList));
            }
            else if (userStringList[0] == "3")
            {
                _PlayerTotalData = new Leaderboard_UserData(userStringList);
            }
            else if (userStringList[0] == "4")
            {
                // A time row is split like a user row; its start and end sit at fields 9 and 10,
                // which Leaderboard_TimeData reads.
                _TimeData = new Leaderboard_TimeData(userStringList);
            }
        }
    }

    public static void SetPlayerData(int highScore, int totalScore, List<string> userStringList)
    {
        // Three leading placeholders (tag, ranking, nickname) shift the caller's list into the
        // layout read by the list constructor of Leaderboard_UserData. Caller element 0 lands at
        // index 3, the score, which is overwritten below. Elements 1 to 5 become level, image,
        // color and the two skill numbers. The caller's list therefore needs at least six entries,
        // and both resulting entries have ranking 0 and an empty nickname.
        List<string> _userStringList = new List<string>();
        _userStringList.Add("0");
        _userStringList.Add("0");
        _userStringList.Add(string.Empty);

        for (int i = 0; i < userStringList.Count; i++)
        {
            _userStringList.Add(userStringList[i]);
        }

        // One list serves both entries. The constructor parses index 3 into an int at once, so
        // overwriting it afterwards for the total entry leaves the high entry's score intact.
        // Example: highScore 900 and totalScore 4200 give two entries with scores 900 and 4200
        // that share all other fields.
        _userStringList[3] = highScore.ToString();
        _PlayerHighData = new Leaderboard_UserData(_userStringList);
        _userStringList[3] = totalScore.ToString();
        _PlayerTotalData = new Leaderboard_UserData(_userStringList);
    }

    public static List<Leaderboard_UserData> HighUserDataList
    {
        get { return _HighUserDataList; }
    }

    public static List<Leaderboard_UserData> TotalUserDataList
    {
        get { return _TotalUserDataList; }
    }

    public static Leaderboard_UserData PlayerHighData
    {
        get { return _PlayerHighData; }
    }

    public static Leaderboard_UserData PlayerTotalData
    {
        get { return _PlayerTotalData; }
    }

    public static Leaderboard_TimeData TimeData
    {
        get { return _TimeData; }
    }

    public static List<Leaderboard_RewardData> RewardDataList
    {
        get { return _RewardDataList; }
    }

    public static List<Leaderboard_RankRewardData> RankRewardDataList
    {
        get { return _RankRewardDataList; }
    }

    public static void SetRewardData(List<string> rewardStringList)
    {
        // The list is replaced on every call. Once this runs, IsRewardReady reports true even when
        // rewardStringList is empty.
        _RewardDataList = new List<Leaderboard_RewardData>();

        for (int i = 0; i < rewardStringList.Count; i++)
        {
            List<string> customStringList = ServerUtil_Solravio.StringArrangement(rewardStringList[i]);
            _RewardDataList.Add(new Leaderboard_RewardData(customStringList));
        }
    }

    public static void SetRankRewardData(List<string> rewardStringList)
    {
        // The list is replaced on every call, so entries whose _isGiven was set earlier are
        // discarded together with that flag.
        _RankRewardDataList = new List<Leaderboard_RankRewardData>();

        for(int i = 0; i < rewardStringList.Count; i++)
        {
            List<string> customStringList = ServerUtil_Solravio.StringArrangement(rewardStringList[i]);
            _RankRewardDataList.Add(new Leaderboard_RankRewardData(customStringList));
        }
    }
}

/// <summary>
/// One leaderboard row, built either from a JSON score-board entry or from a split server string.
/// </summary>
public class Leaderboard_UserData
{
    public int _ranking;
    public string _nickname;
    public int _score;
    public int _level;
    public int _imgNo;
    public int _colorNo;
    public int _skill1No;
    public int _skill2No;

    /// <summary>
    /// Ranking, nickname and score come from the entry itself. The profile fields come from
    /// user_data, a JSON string nested inside the entry that is parsed a second time. When
    /// user_data is null or empty, the profile fields stay 0.
    /// </summary>
    public Leaderboard_UserData(int ranking, string nickname, int score, string userData)
    {
        _ranking = ranking;
        _nickname = nickname;
        _score = score;

        if (!string.IsNullOrEmpty(userData))
        {
            JsonData userDataJson = JsonMapper.ToObject(userData);
            _level = (int)userDataJson["_level"];
            _imgNo = (int)userDataJson["_imgNo"];
            _colorNo = (int)userDataJson["_colorNo"];
            _skill1No = (int)userDataJson["_skill1No"];
            _skill2No = (int)userDataJson["_skill2No"];
        }
    }

    /// <summary>
    /// Expects at least nine fields, with index 0 (the row tag) unused. int.Parse throws
    /// FormatException on a non-numeric field, and a shorter list throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public Leaderboard_UserData(List<string> userStringList)
    {
        _ranking = int.Parse(userStringList[1]);
        _nickname = userStringList[2];
        _score = int.Parse(userStringList[3]);
        _level = int.Parse(userStringList[4]);
        _imgNo = int.Parse(userStringList[5]);
        _colorNo = int.Parse(userStringList[6]);
        _skill1No = int.Parse(userStringList[7]);
        _skill2No = int.Parse(userStringList[8]);
    }
}

public class Leaderboard_TimeData
{
    public DateTime _StartDT;
    public DateTime _EndDT;

    /// <summary>
    /// Reads only fields 9 and 10 of the split row; DateTime.Parse interprets them with the current
    /// culture's format.
    /// </summary>
    public Leaderboard_TimeData(List<string> timeStringList)
    {
        _StartDT = DateTime.Parse(timeStringList[9]);
        _EndDT = DateTime.Parse(timeStringList[10]);
    }
}

public class Leaderboard_RewardData
{
    public int _type;
    public int _rankMin;
    public int _rankMax;
    public int _reward01_type;
    public int _reward01_amount;
    public int _reward02_type;
    public int _reward02_amount;

    /// <summary>
    /// A reward tier read from a split server string. Field 0 is the type, fields 2 and 3 give the
    /// minimum and maximum rank, and fields 4 to 7 hold two type and amount pairs.
    /// </summary>
    public Leaderboard_RewardData(List<string> rewardStringList)
    {
        _type = int.Parse(rewardStringList[0]);
        // Index 1 is skipped. Reward types go through ServerUtil_Solravio.RewardType, so they are
        // stored in converted form, not as raw server codes.
        _rankMin = int.Parse(rewardStringList[2]);
        _rankMax = int.Parse(rewardStringList[3]);
        _reward01_type = ServerUtil_Solravio.RewardType(int.Parse(rewardStringList[4]));
        _reward01_amount = int.Parse(rewardStringList[5]);
        _reward02_type = ServerUtil_Solravio.RewardType(int.Parse(rewardStringList[6]));
        _reward02_amount = int.Parse(rewardStringList[7]);
    }
}

public class Leaderboard_RankRewardData
{
    public bool _isGiven;
    public int _userRewardLogID;
    public int _type;
    public int _rank;
    public int _reward01_type;
    public int _reward01_amount;
    public int _reward02_type;
    public int _reward02_amount;

    /// <summary>
    /// Reads fields 0, 2, 3 and 6 to 9 and leaves 1, 4 and 5 unread, so the list needs at least ten
    /// entries. _isGiven is not part of the server data and starts false here.
    /// </summary>
    public Leaderboard_RankRewardData(List<string> rewardStringList)
    {
        _isGiven = false;
        _userRewardLogID = int.Parse(rewardStringList[0]);
        _type = int.Parse(rewardStringList[2]);
        _rank = int.Parse(rewardStringList[3]);
        _reward01_type = ServerUtil_Solravio.RewardType(int.Parse(rewardStringList[6]));
        _reward01_amount = int.Parse(rewardStringList[7]);
        _reward02_type = ServerUtil_Solravio.RewardType(int.Parse(rewardStringList[8]));
        _reward02_amount = int.Parse(rewardStringList[9]);
    }
}
