using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Client of the Solravio server (endpoints in Lib.Server.Solravio). Every public job starts its
/// sequence unless it is already running; the sequence sets its _is... flag, waits on the WWW,
/// stores the results and clears the flag on every path, so callers can wait on the flag.
/// The server answers plain text: a single value, a comma-separated record, or rows separated by
/// '|' and closed by a newline (an empty list is only the newline). A negative number is an error
/// code.
/// </summary>
public class ServerManager_Solravio : ServerManager {
	private static ServerManager_Solravio _Manager;

	public static ServerManager_Solravio Instance {
		get {
			if (_Manager == null) {
				_Manager = FindObjectOfType(typeof(ServerManager_Solravio)) as ServerManager_Solravio;

				if (_Manager == null) {
					GameObject _gameObject = new GameObject("serverManager");
					_Manager = _gameObject.AddComponent<ServerManager_Solravio>();
				}
			}

			return _Manager;
		}
	}

	// Account
	public bool _isRegistering;
	private bool _isGettingUser;

	public bool _isCheckingDupID;
	public bool _isGenuineID;

	public bool _isUpdatingUserID;
	public bool _isUpdateUserIDSuccess;

	// Time
	public bool _isGettingTime;
	public DateTime _ServerTimeNow;

	// Ranking
	public bool _isGettingRanking;
	private float _rankingGetTime = -Lib.Server.Solravio._getRankingTime;

	private bool _isGettingRewardList;
	private bool _isCheckingReward;

	public bool _isUpdatingReward;
	public bool _isUpdateRewardSuccess;

	public bool _isUpdatingScore;

	// Bricks
	public bool _isGettingBricksBalance;
	public bool _isGetBricksBalanceSuccess;

	public bool _isDoingHardPurchase;
	public bool _isDoHardPurchaseSuccess;

	public bool _isDoingSoftPurchase;
	public bool _isDoSoftPurchaseSuccess;

	// Log
	private bool _hasLogStarted;

	// Coupon & Daily Reward & Items
	public bool _isGettingCoupon;
	public int _couponIntOutput;

	private bool _isGettingDailyRewardList;
	public string _dailyRewardListStringOutput = string.Empty;

	private bool _isGettingDailyReward;
	public int _dailyRewardIntOutput;

	private bool _isGettingTimeRestrictedItem;

	#region Common
	/// <summary>
	/// The trimmed answer, or null when the request timed out or came back empty.
	/// </summary>
	private static string Output(WWW www) {
		if (www.isDone == false || string.IsNullOrEmpty(www.text)) {
			Debug.LogError("Error: WWW Unavailable");
			return null;
		}

		Debug.Log("Output: " + www.text);
		return www.text.Trim();
	}

	/// <summary>
	/// True when the answer is a negative number, the server's error code.
	/// </summary>
	private static bool IsErrorCode(string output, out int code) {
		return int.TryParse(output, NumberStyles.Integer, CultureInfo.InvariantCulture, out code) && code < 0;
	}

	private static string UserQuery() {
		return "userNumber=" + WWW.EscapeURL(PlayerInfo_Solravio.UserNumber) + "&clientKey=" + WWW.EscapeURL(PlayerInfo_Solravio.ClientKey);
	}

	private static void SavePlayerInfo() {
		PlayerInfo_Solravio.SavePlayerServerInfoData("serverManager");
		PlayerInfo_Solravio.SaveSecPlayerServerInfoData();
	}
	#endregion

	#region Account
	public void Register() {
		if (!_isRegistering && !PlayerInfo_Solravio.IsRegistered)
			StartCoroutine(RegisterSequence());
	}

	/// <summary>
	/// The answer is "userNumber,clientKey".
	/// </summary>
	private IEnumerator RegisterSequence() {
		_isRegistering = true;

		WWW _www = new WWW(Lib.Server.Solravio._register);
		yield return WaitWWW(_www);

		string _output = Output(_www);
		int _code;

		if (_output != null) {
			List<string> _userStringList = ServerUtil_Solravio.StringArrangement(_output);

			if (IsErrorCode(_output, out _code) || _userStringList.Count < 2) {
				Debug.LogWarning("Register Error: " + _output);
			}
			else {
				PlayerInfo_Solravio.UserNumber = _userStringList[0];
				PlayerInfo_Solravio.ClientKey = _userStringList[1];
				SavePlayerInfo();

				Debug.Log("Register: " + PlayerInfo_Solravio.UserNumber);
			}
		}

		_isRegistering = false;
	}

	public void GetUser() {
		if (!_isGettingUser && PlayerInfo_Solravio.IsRegistered)
			StartCoroutine(GetUserSequence());
	}

	/// <summary>
	/// The answer is "userNumber,userID"; the user ID is empty until one is set.
	/// </summary>
	private IEnumerator GetUserSequence() {
		_isGettingUser = true;

		WWW _www = new WWW(Lib.Server.Solravio._getUser + UserQuery());
		yield return WaitWWW(_www);

		string _output = Output(_www);
		int _code;

		if (_output != null) {
			string[] _userStrings = _output.Split(',');

			if (IsErrorCode(_output, out _code) || _userStrings.Length < 2 || _userStrings[0] != PlayerInfo_Solravio.UserNumber) {
				Debug.LogWarning("GetUser Error: " + _output);
			}
			else if (!string.IsNullOrEmpty(_userStrings[1]) && _userStrings[1] != PlayerInfo_Solravio.UserID) {
				PlayerInfo_Solravio.UserID = _userStrings[1];
				SavePlayerInfo();

				Debug.Log("GetUser: " + PlayerInfo_Solravio.UserID);
			}
		}

		_isGettingUser = false;
	}

	public void CheckDupID(string userID) {
		if (!_isCheckingDupID)
			StartCoroutine(CheckDupIDSequence(userID));
	}

	/// <summary>
	/// The answer is 1 when nobody uses the ID yet, 0 when it is taken.
	/// </summary>
	private IEnumerator CheckDupIDSequence(string userID) {
		_isCheckingDupID = true;
		_isGenuineID = false;

		WWW _www = new WWW(Lib.Server.Solravio._checkDupID + "userID=" + WWW.EscapeURL(userID));
		yield return WaitWWW(_www);

		string _output = Output(_www);

		if (_output != null) {
			_isGenuineID = _output == "1";
			Debug.Log("CheckDupID: " + userID + " (" + _output + ")");
		}

		_isCheckingDupID = false;
	}

	public void UpdateUserID(string userID) {
		if (!_isUpdatingUserID) {
			_isUpdateUserIDSuccess = false;

			if (PlayerInfo_Solravio.IsRegistered)
				StartCoroutine(UpdateUserIDSequence(userID));
		}
	}

	/// <summary>
	/// The answer is 1 on success, or an error code (for example when the ID is taken).
	/// </summary>
	private IEnumerator UpdateUserIDSequence(string userID) {
		_isUpdatingUserID = true;
		_isUpdateUserIDSuccess = false;

		WWW _www = new WWW(Lib.Server.Solravio._updateUser + UserQuery() + "&userID=" + WWW.EscapeURL(userID));
		yield return WaitWWW(_www);

		string _output = Output(_www);

		if (_output != null) {
			if (_output == "1") {
				PlayerInfo_Solravio.UserID = userID;
				SavePlayerInfo();
				_isUpdateUserIDSuccess = true;

				Debug.Log("UpdateUserID: " + userID);
			}
			else {
				Debug.LogWarning("UpdateUserID Error: " + _output);
			}
		}

		_isUpdatingUserID = false;
	}
	#endregion

	#region Time
	public void GetTime() {
		if (!_isGettingTime)
			StartCoroutine(GetTimeSequence());
	}

	/// <summary>
	/// The answer is the server time as "yyyy-MM-dd HH:mm:ss" (the form of
	/// ServerUtil_Solravio.DateTimeToString); DateTime.MinValue is left when there is none.
	/// </summary>
	private IEnumerator GetTimeSequence() {
		_isGettingTime = true;
		_ServerTimeNow = DateTime.MinValue;

		WWW _www = new WWW(Lib.Server.Solravio._getTime);
		yield return WaitWWW(_www);

		string _output = Output(_www);
		DateTime _dateTime;

		if (_output != null) {
			if (DateTime.TryParseExact(_output, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out _dateTime)) {
				_ServerTimeNow = _dateTime;
				Debug.Log("GetTime: " + ServerUtil_Solravio.DateTimeToString(_ServerTimeNow));
			}
			else {
				Debug.LogWarning("GetTime Error: " + _output);
			}
		}

		_isGettingTime = false;
	}
	#endregion

	#region Ranking
	/// <summary>
	/// Asks at most once every _getRankingTime seconds; in between the last board stays.
	/// </summary>
	public void GetRanking() {
		if (!_isGettingRanking && Time.realtimeSinceStartup - _rankingGetTime >= Lib.Server.Solravio._getRankingTime)
			StartCoroutine(GetRankingSequence());
	}

	/// <summary>
	/// Rows tagged 0 to 4 as GarneTixLeaderboard.SetScoreBoardData reads them.
	/// </summary>
	private IEnumerator GetRankingSequence() {
		_isGettingRanking = true;

		WWW _www = new WWW(Lib.Server.Solravio._getRanking + UserQuery());
		yield return WaitWWW(_www);

		string _output = Output(_www);
		int _code;

		if (_output != null) {
			if (IsErrorCode(_output, out _code)) {
				Debug.LogWarning("GetRanking Error: " + _output);
			}
			else {
				try {
					GarneTixLeaderboard.SetScoreBoardData(ServerUtil_Solravio.MultipleStringsArrangement(_www.text));
					_rankingGetTime = Time.realtimeSinceStartup;
					Debug.Log("GetRanking: Success");
				}
				catch (Exception e) {
					Debug.LogError("ServerException: " + e.Message);
				}
			}
		}

		_isGettingRanking = false;
	}

	public void GetRewardList() {
		if (!_isGettingRewardList)
			StartCoroutine(GetRewardListSequence());
	}

	private IEnumerator GetRewardListSequence() {
		_isGettingRewardList = true;

		WWW _www = new WWW(Lib.Server.Solravio._getRewardList);
		yield return WaitWWW(_www);

		string _output = Output(_www);
		int _code;

		if (_output != null) {
			if (IsErrorCode(_output, out _code)) {
				Debug.LogWarning("GetRewardList Error: " + _output);
			}
			else {
				try {
					GarneTixLeaderboard.SetRewardData(ServerUtil_Solravio.MultipleStringsArrangement(_www.text));
					Debug.Log("GetRewardList: Success");
				}
				catch (Exception e) {
					Debug.LogError("ServerException: " + e.Message);
				}
			}
		}

		_isGettingRewardList = false;
	}

	public void CheckReward() {
		if (!_isCheckingReward && PlayerInfo_Solravio.IsRegistered)
			StartCoroutine(CheckRewardSequence());
	}

	/// <summary>
	/// The rank rewards the player has not received yet, one row each.
	/// </summary>
	private IEnumerator CheckRewardSequence() {
		_isCheckingReward = true;

		WWW _www = new WWW(Lib.Server.Solravio._checkReward + UserQuery());
		yield return WaitWWW(_www);

		string _output = Output(_www);
		int _code;

		if (_output != null) {
			if (IsErrorCode(_output, out _code)) {
				Debug.LogWarning("CheckReward Error: " + _output);
			}
			else {
				try {
					GarneTixLeaderboard.SetRankRewardData(ServerUtil_Solravio.MultipleStringsArrangement(_www.text));
					Debug.Log("CheckReward: " + GarneTixLeaderboard.RankRewardDataList.Count);
				}
				catch (Exception e) {
					Debug.LogError("ServerException: " + e.Message);
				}
			}
		}

		_isCheckingReward = false;
	}

	public void UpdateReward(int userRewardLogID) {
		if (!_isUpdatingReward) {
			_isUpdateRewardSuccess = false;

			if (PlayerInfo_Solravio.IsRegistered)
				StartCoroutine(UpdateRewardSequence(userRewardLogID));
		}
	}

	/// <summary>
	/// Marks the rank reward received; the answer is 1 only the first time.
	/// </summary>
	private IEnumerator UpdateRewardSequence(int userRewardLogID) {
		_isUpdatingReward = true;
		_isUpdateRewardSuccess = false;

		WWW _www = new WWW(Lib.Server.Solravio._updateReward + UserQuery() + "&userRewardLogID=" + userRewardLogID);
		yield return WaitWWW(_www);

		string _output = Output(_www);

		if (_output != null) {
			_isUpdateRewardSuccess = _output == "1";

			if (_isUpdateRewardSuccess)
				Debug.Log("UpdateReward: " + userRewardLogID);
			else
				Debug.LogWarning("UpdateReward Error: " + _output);
		}

		_isUpdatingReward = false;
	}

	/// <summary>
	/// userStringList is {score, level, cardNo, colorNo, skill1No, skill2No}.
	/// </summary>
	public void UpdateScore(List<string> userStringList) {
		if (!_isUpdatingScore && PlayerInfo_Solravio.IsRegistered && PlayerInfo_Solravio.IsUserID)
			StartCoroutine(UpdateScoreSequence(userStringList));
	}

	/// <summary>
	/// The answer is "highScore,totalScore" of the season, handed with the card to
	/// GarneTixLeaderboard.SetPlayerData.
	/// </summary>
	private IEnumerator UpdateScoreSequence(List<string> userStringList) {
		_isUpdatingScore = true;

		string _url = Lib.Server.Solravio._updateScore + UserQuery()
			+ "&score=" + userStringList[0] + "&level=" + userStringList[1] + "&cardNo=" + userStringList[2]
			+ "&colorNo=" + userStringList[3] + "&skill1No=" + userStringList[4] + "&skill2No=" + userStringList[5];
		WWW _www = new WWW(_url);
		yield return WaitWWW(_www);

		string _output = Output(_www);
		int _code;

		if (_output != null) {
			List<int> _scoreList = ServerUtil_Solravio.IntArrangement(_output);

			if (IsErrorCode(_output, out _code) || _scoreList.Count < 2) {
				Debug.LogWarning("UpdateScore Error: " + _output);
			}
			else {
				try {
					GarneTixLeaderboard.SetPlayerData(_scoreList[0], _scoreList[1], userStringList);
					Debug.Log("UpdateScore: " + _scoreList[0] + ", " + _scoreList[1]);
				}
				catch (Exception e) {
					Debug.LogError("ServerException: " + e.Message);
				}
			}
		}

		_isUpdatingScore = false;
	}
	#endregion

	#region Bricks
	public void GetBricksBalance() {
		if (!_isGettingBricksBalance) {
			_isGetBricksBalanceSuccess = false;

			if (PlayerInfo_Solravio.IsRegistered)
				StartCoroutine(GetBricksBalanceSequence());
		}
	}

	/// <summary>
	/// The answer is the balance. As with the sibling server, the balance reads 0 when it cannot be
	/// had.
	/// </summary>
	private IEnumerator GetBricksBalanceSequence() {
		_isGettingBricksBalance = true;
		_isGetBricksBalanceSuccess = false;

		WWW _www = new WWW(Lib.Server.Solravio._getBricksBalance + UserQuery());
		yield return WaitWWW(_www);

		string _output = Output(_www);
		int _balance;

		if (_output != null && int.TryParse(_output, NumberStyles.Integer, CultureInfo.InvariantCulture, out _balance) && _balance >= 0) {
			BricksManager.SetBricks("serverManager", _balance);
			_isGetBricksBalanceSuccess = true;

			Debug.Log("GetBricksBalance: " + _balance);
		}
		else {
			BricksManager.SetBricks("serverManager", 0);
			Debug.LogWarning("GetBricksBalance Error: " + _output);
		}

		_isGettingBricksBalance = false;
	}

	/// <summary>
	/// productID is the server code from BricksManager.HardPurchaseID.
	/// </summary>
	public void DoHardPurchase(string transactionID, string productID) {
		if (!_isDoingHardPurchase) {
			_isDoHardPurchaseSuccess = false;

			if (PlayerInfo_Solravio.IsRegistered)
				StartCoroutine(DoHardPurchaseSequence(transactionID, productID));
		}
	}

	/// <summary>
	/// The server checks the store transaction and credits its bricks once; the answer is the new
	/// balance, or an error code when the purchase is refused.
	/// </summary>
	private IEnumerator DoHardPurchaseSequence(string transactionID, string productID) {
		_isDoingHardPurchase = true;
		_isDoHardPurchaseSuccess = false;

		WWW _www = new WWW(Lib.Server.Solravio._doHardPurchase + UserQuery() + "&transactionID=" + WWW.EscapeURL(transactionID) + "&productID=" + WWW.EscapeURL(productID));
		yield return WaitWWW(_www);

		string _output = Output(_www);
		int _balance;

		if (_output != null && int.TryParse(_output, NumberStyles.Integer, CultureInfo.InvariantCulture, out _balance) && _balance >= 0) {
			BricksManager.SetBricks("serverManager", _balance);
			_isDoHardPurchaseSuccess = true;

			Debug.Log("DoHardPurchase: " + productID + " (" + _balance + ")");
		}
		else {
			Debug.LogWarning("DoHardPurchase Error: " + _output);
		}

		_isDoingHardPurchase = false;
	}

	/// <summary>
	/// productID is the server code from BricksManager.SoftPurchaseID.
	/// </summary>
	public void DoSoftPurchase(string productID) {
		if (!_isDoingSoftPurchase) {
			_isDoSoftPurchaseSuccess = false;

			if (PlayerInfo_Solravio.IsRegistered)
				StartCoroutine(DoSoftPurchaseSequence(productID));
		}
	}

	/// <summary>
	/// The server takes the price in bricks; the answer is the new balance, or an error code when
	/// the balance is short.
	/// </summary>
	private IEnumerator DoSoftPurchaseSequence(string productID) {
		_isDoingSoftPurchase = true;
		_isDoSoftPurchaseSuccess = false;

		WWW _www = new WWW(Lib.Server.Solravio._doSoftPurchase + UserQuery() + "&productID=" + WWW.EscapeURL(productID));
		yield return WaitWWW(_www);

		string _output = Output(_www);
		int _balance;

		if (_output != null && int.TryParse(_output, NumberStyles.Integer, CultureInfo.InvariantCulture, out _balance) && _balance >= 0) {
			BricksManager.SetBricks("serverManager", _balance);
			_isDoSoftPurchaseSuccess = true;

			Debug.Log("DoSoftPurchase: " + productID + " (" + _balance + ")");
		}
		else {
			Debug.LogWarning("DoSoftPurchase Error: " + _output);
		}

		_isDoingSoftPurchase = false;
	}
	#endregion

	#region Log
	/// <summary>
	/// Starts the usage log once; it is sent every _updateLogTime seconds while the game runs.
	/// </summary>
	public void UpdateLog() {
		if (!_hasLogStarted) {
			_hasLogStarted = true;
			StartCoroutine(UpdateLogSequence());
		}
	}

	private IEnumerator UpdateLogSequence() {
		while (true) {
			if (PlayerInfo_Solravio.IsRegistered) {
				WWW _www = new WWW(Lib.Server.Solravio._updateLog + UserQuery() + "&time=" + WWW.EscapeURL(ServerUtil_Solravio.DateTimeToString(DataManager.CetDateTimeNow)));
				yield return WaitWWW(_www);

				string _output = Output(_www);

				if (_output != "1")
					Debug.LogWarning("UpdateLog Error: " + _output);
			}

			yield return new WaitForSeconds(Lib.Server.Solravio._updateLogTime);
		}
	}
	#endregion

	#region Coupon & Daily Reward & Items
	public void GetCoupon(string coupon) {
		if (!_isGettingCoupon) {
			_couponIntOutput = 0;

			if (PlayerInfo_Solravio.IsRegistered)
				StartCoroutine(GetCouponSequence(coupon));
		}
	}

	/// <summary>
	/// The answer is the server product code of the coupon (over 0), or an error code from -10 to
	/// -70. -100 means no answer.
	/// </summary>
	private IEnumerator GetCouponSequence(string coupon) {
		_isGettingCoupon = true;
		_couponIntOutput = 0;

		WWW _www = new WWW(Lib.Server.Solravio._getCoupon + UserQuery() + "&coupon=" + WWW.EscapeURL(coupon));
		yield return WaitWWW(_www);

		string _output = Output(_www);
		int _code;

		if (_output == null) {
			_couponIntOutput = -100;
		}
		else if (int.TryParse(_output, NumberStyles.Integer, CultureInfo.InvariantCulture, out _code)) {
			_couponIntOutput = _code;
			Debug.Log("GetCoupon: " + coupon + " (" + _code + ")");
		}
		else {
			Debug.LogWarning("GetCoupon Error: " + _output);
		}

		_isGettingCoupon = false;
	}

	public void GetDailyRewardList() {
		if (!_isGettingDailyRewardList)
			StartCoroutine(GetDailyRewardListSequence());
	}

	/// <summary>
	/// Keeps the list as it came: rows "day,productID" for NGUIPopUp_DailyBonus.
	/// </summary>
	private IEnumerator GetDailyRewardListSequence() {
		_isGettingDailyRewardList = true;

		WWW _www = new WWW(Lib.Server.Solravio._getDailyRewardList);
		yield return WaitWWW(_www);

		string _output = Output(_www);
		int _code;

		if (_output != null) {
			if (IsErrorCode(_output, out _code)) {
				Debug.LogWarning("GetDailyRewardList Error: " + _output);
			}
			else {
				_dailyRewardListStringOutput = _www.text;
				Debug.Log("GetDailyRewardList: Success");
			}
		}

		_isGettingDailyRewardList = false;
	}

	public void GetDailyReward() {
		if (!_isGettingDailyReward && PlayerInfo_Solravio.IsRegistered)
			StartCoroutine(GetDailyRewardSequence());
	}

	/// <summary>
	/// The answer is "productID,textNo" when today's reward is given now; it goes to the mailbox
	/// and stays in _dailyRewardIntOutput until the title shows it. 0 means it was given already
	/// today, and leaves the output as it is.
	/// </summary>
	private IEnumerator GetDailyRewardSequence() {
		_isGettingDailyReward = true;

		WWW _www = new WWW(Lib.Server.Solravio._getDailyReward + UserQuery());
		yield return WaitWWW(_www);

		string _output = Output(_www);

		if (_output != null) {
			List<int> _rewardList = ServerUtil_Solravio.IntArrangement(_output);

			if (_rewardList.Count >= 2 && _rewardList[0] > 0) {
				List<int> _productList = BricksManager.ServerProductID(_rewardList[0]);

				if (_productList != null) {
					Util.Presents.AddPresent(Util.Presents.Present(_rewardList[1], _productList));
					DataManager.SavePresentList("serverManager");
				}

				_dailyRewardIntOutput = _rewardList[0];
				Debug.Log("GetDailyReward: " + _dailyRewardIntOutput);
			}
			else {
				Debug.Log("GetDailyReward: " + _output);
			}
		}

		_isGettingDailyReward = false;
	}

	public void GetTimeRestrictedItem() {
		if (!_isGettingTimeRestrictedItem && PlayerInfo_Solravio.IsRegistered)
			StartCoroutine(GetTimeRestrictedItemSequence());
	}

	/// <summary>
	/// Rows "textNo,productID": the items of the moment not yet sent to this player. Each goes to
	/// the mailbox as a present.
	/// </summary>
	private IEnumerator GetTimeRestrictedItemSequence() {
		_isGettingTimeRestrictedItem = true;

		WWW _www = new WWW(Lib.Server.Solravio._getTimeRestrictedItem + UserQuery());
		yield return WaitWWW(_www);

		string _output = Output(_www);
		int _code;

		if (_output != null) {
			if (IsErrorCode(_output, out _code)) {
				Debug.LogWarning("GetTimeRestrictedItem Error: " + _output);
			}
			else {
				List<string> _itemStringList = ServerUtil_Solravio.MultipleStringsArrangement(_www.text);

				for (int i = 0; i < _itemStringList.Count; i++) {
					List<int> _itemList = ServerUtil_Solravio.IntArrangement(_itemStringList[i]);
					List<int> _productList = _itemList.Count >= 2 ? BricksManager.ServerProductID(_itemList[1]) : null;

					if (_productList != null)
						Util.Presents.AddPresent(Util.Presents.Present(_itemList[0], _productList));
				}

				if (_itemStringList.Count > 0)
					DataManager.SavePresentList("serverManager");

				Debug.Log("GetTimeRestrictedItem: " + _itemStringList.Count);
			}
		}

		_isGettingTimeRestrictedItem = false;
	}
	#endregion
}
