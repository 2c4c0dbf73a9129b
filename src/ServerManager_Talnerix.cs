/*
 * Client for a remote game web API that runs one Unity coroutine per endpoint: timestamp, account
 * registration, nickname and Facebook ID updates, score upload, two leaderboards, rewards, and a
 * bricks balance with purchases. Each public method resets that endpoint's result code and starts
 * its sequence only if the matching busy flag is clear and the player state allows it. Each
 * sequence sets the flag, sends a GET request, waits on it through the base class's WaitWWW,
 * parses the JSON reply with LitJson and reads its api.code. It then stores the result in
 * PlayerInfo_Talnerix, BricksManager, GarneTixLeaderboard or a public field, and clears the flag.
 * Callers learn the outcome by reading the public flag and code fields once the flag drops back to
 * false.
 */
using System;
using System.Collections;
using LitJson;
using UnityEngine;

/// <summary>
/// A MonoBehaviour-based component, because every request runs through StartCoroutine and needs a
/// live GameObject to host it.
/// </summary>
public class ServerManager_Talnerix : ServerManager {
	/// <summary>
	/// Cached singleton reference that Instance fills lazily; it stays null until Instance is first
	/// read.
	/// </summary>
	private static ServerManager_Talnerix _Manager;

	/// <summary>
	/// Left at DateTime.MinValue by GetTimestampSequence unless the server answers with code 100,
	/// so MinValue means no valid server time yet.
	/// </summary>
	public DateTime _ServerTimeNow;
	public bool _isGettingTimestamp;
	/// <summary>
	/// Every *ApiCode field follows the same convention: 0 while reset or pending, -100 when no
	/// response text arrived, and otherwise the api.code the server returned, where 100 means
	/// success.
	/// </summary>
	public int _getTimestampApiCode;

	public bool _isRegistering;
	public int _registerApiCode;

	public bool _isUpdatingNickname;
	public int _updateNicknameApiCode;

	public bool _isUpdatingFacebookID;
	public int _updateFacebookIDApiCode;

	public bool _isUpdatingScore;
	public int _updateScoreApiCode;

	/// <summary>
	/// Static times of the last successful leaderboard fetches, in seconds since startup. They
	/// start at -10 so the first GetScoreBoard call passes the 10-second check even at time 0.
	/// </summary>
	private static float _highScoreBoardGetTime = -10f;
	private static float _totalScoreBoardGetTime = -10f;

	public bool _isGettingHighScoreBoard;
	public int _getHighScoreBoardApiCode;

	public bool _isGettingTotalScoreBoard;
	public int _getTotalScoreBoardApiCode;

	public bool _isGettingAvailableRewards;
	public int _getAvailableRewardsApiCode;
	/// <summary>
	/// Raw "result" node from the last successful GetAvailableRewards reply; a failed call leaves
	/// the previous value in place.
	/// </summary>
	public JsonData _availableRewardsData;

	public bool _isGettingReward;
	public int _getRewardApiCode;
	/// <summary>
	/// Raw "result" node from the last successful GetReward reply; like the rewards data, a failed
	/// call does not overwrite it.
	/// </summary>
	public JsonData _getRewardResultData;

	public bool _isGettingBricksBalance;
	public int _getBricksBalanceApiCode;

	public bool _isDoingHardPurchase;
	public int _doHardPurchaseApiCode;

	public bool _isDoingSoftPurchase;
	public int _doSoftPurchaseApiCode;

	/// <summary>
	/// Returns the one instance, searching the scene first and creating a GameObject only if none
	/// exists, so a component placed in a scene takes priority.
	/// </summary>
	public static ServerManager_Talnerix Instance {
		get {
			if (_Manager == null) {
				_Manager = FindObjectOfType(typeof(ServerManager_Talnerix)) as ServerManager_Talnerix;

				if (_Manager == null) {
					// The created object gets no DontDestroyOnLoad call here, so whether it
					// outlives a scene change depends on code outside this class.
					GameObject _gameObject = new GameObject("serverManager");
					_Manager = _gameObject.AddComponent<ServerManager_Talnerix>();
				}
			}

			return _Manager;
		}
	}

	/// <summary>
	/// Ignores the call while a timestamp request is in flight, so two overlapping calls produce
	/// only one request.
	/// </summary>
	public void GetTimestamp() {
		if(!_isGettingTimestamp)
			StartCoroutine(GetTimestampSequence());
	}

	private IEnumerator GetTimestampSequence() {
		_isGettingTimestamp = true;
		_getTimestampApiCode = 0;
		// Clearing the time before the request means a failed attempt cannot leave a stale time
		// from an earlier success.
		_ServerTimeNow = DateTime.MinValue;

		string _url = "http://api.game.example/api/v1_0/GetTimestamp.json";
		WWW _www = new WWW(_url);
		yield return WaitWWW(_www);

		// WaitWWW has returned at this point, but the request may still be unfinished or empty;
		// both cases count as no response and get code -100.
		if (_www.isDone == false || string.IsNullOrEmpty(_www.text)) {
			_getTimestampApiCode = -100;
			Debug.LogError("Error: WWW Unavailable");
		}
		else {
			Debug.Log("Output: " + _www.text);

			try {
				JsonData data = JsonMapper.ToObject(_www.text);
				// A reply lacking api.code, or holding a non-integer there, throws on this cast
				// and falls into the catch, leaving the code at 0.
				_getTimestampApiCode = (int)data["api"]["code"];

				if(_getTimestampApiCode == 100) {
					// The timestamp counts seconds from 1970-01-01 and is read as an int. For
					// example, 86400 becomes 1970-01-02 00:00:00, with DateTimeKind Unspecified.
					_ServerTimeNow = new DateTime (1970, 1, 1).AddSeconds((double)((int)data["result"]["timestamp"]));
					Debug.Log("GetTimestamp: " + data["api"]["codeMsg"] + "(" + _getTimestampApiCode + ")");
				} else {
					Debug.LogError("Error: " + data["api"]["codeMsg"] + "(" + _getTimestampApiCode + ")");
				}

			}
			catch(Exception e) {
				// Parse and cast failures are only logged; the flag is still cleared below, so a
				// later call can retry.
				Debug.LogError("ServerException: " + e.Message);
			}
		}

		// This is the only exit from the sequence, so the flag is cleared on every path that
		// reaches here.
		_isGettingTimestamp = false;
	}

	/// <summary>
	/// The code is reset even when no new sequence starts, so a caller reading it straight after
	/// may see 0 while an earlier registration is still running.
	/// </summary>
	public void Register() {
		_registerApiCode = 0;

		// Registration runs only once per player: once PlayerInfo_Talnerix reports IsRegistered,
		// further calls do nothing.
		if(!_isRegistering && !PlayerInfo_Talnerix.IsRegistered)
			StartCoroutine(RegisterSequence());
	}

	private IEnumerator RegisterSequence() {
		_isRegistering = true;

		// Retries until the server returns success (100) or a code of 900 or more. Any other code,
		// such as 204, starts another attempt with a fresh client ID.
		while(_registerApiCode != 100 && _registerApiCode < 900) {
			// A new 10-character random client ID is drawn on every attempt, so a retry does not
			// resend the rejected ID.
			string _clientID = Util.Other.RandomString(10);

			string _url = "http://api.game.example/api/v1_0/account/Register.json" + "?client_id=" + _clientID;

			WWW _www = new WWW(_url);
			yield return WaitWWW(_www);

			// A missing response stops the loop at once instead of retrying, so an offline device
			// does not loop forever.
			if (_www.isDone == false || string.IsNullOrEmpty(_www.text)) {
				_registerApiCode = -100;
				_isRegistering = false;
				Debug.LogError("Error: WWW Unavailable");
				break;
			} else {
				Debug.Log(_www.text);

				try {
					JsonData data = JsonMapper.ToObject(_www.text);

					// This assignment drives the while condition: 100 ends the loop as success,
					// values of 900 or more end it as failure, and anything else repeats it.
					_registerApiCode = (int)data["api"]["code"];
					if (_registerApiCode == 100) {
						Debug.Log("Register: " + data["api"]["codeMsg"] + "(" + _registerApiCode + ")");

						JsonData registeredUser = data["result"]["registered_user"];

						// Both IDs come from the server reply, not from the locally generated one,
						// so PlayerInfo_Talnerix holds whatever the server registered.
						PlayerInfo_Talnerix.UserID = registeredUser["user_id"].ToString();
						PlayerInfo_Talnerix.ClientID = registeredUser["client_id"].ToString();

						// Both save calls run only on success, persisting the new IDs that every
						// later request sends as user_id and client_id.
						PlayerInfo_Talnerix.SavePlayerServerInfoData("serverManager");
						PlayerInfo_Talnerix.SaveSecPlayerServerInfoData();
					}
					else if(_registerApiCode == 204) {
						Debug.LogWarning("Error: " + data["api"]["codeMsg"] + "(" + _registerApiCode + ")");
					}
					else if(_updateNicknameApiCode == 903) {
						Debug.LogWarning("Error: " + data["api"]["codeMsg"] + "(" + _registerApiCode + ")");
					}
					else {
						Debug.LogWarning("Error: " + data["api"]["codeMsg"] + "(" + _registerApiCode + ")");
					}
				}
				catch(Exception e) {
					Debug.LogError("ServerException: " + e.Message);
					// An unparsable reply ends the loop, because retrying would probably produce
					// the same reply.
					break;
				}
			}

			// Waits one frame between attempts so back-to-back retries do not run within a single
			// frame.
			yield return 0;
		}

		_isRegistering = false;
	}

	/// <summary>
	/// Like the other account calls, this requires registration, because the request URL sends the
	/// stored user and client IDs.
	/// </summary>
	public void UpdateNickname(string nickname) {
		_updateNicknameApiCode = 0;

		if(!_isUpdatingNickname && PlayerInfo_Talnerix.IsRegistered)
			StartCoroutine(UpdateNicknameSequence(nickname));
	}

	private IEnumerator UpdateNicknameSequence(string nickname) {
		_isUpdatingNickname = true;

		// The nickname is URL-escaped because it is free user text that may contain spaces, '&' or
		// '=', which would otherwise break the query string.
		string _url = "http://api.game.example/api/v1_0/account/UpdateNickname.json" + "?client_id=" + PlayerInfo_Talnerix.ClientID + "&user_id=" + PlayerInfo_Talnerix.UserID + "&nickname=" + WWW.EscapeURL(nickname);
		WWW _www = new WWW(_url);
		yield return WaitWWW(_www);

		if (_www.isDone == false || string.IsNullOrEmpty(_www.text)) {
			_updateNicknameApiCode = -100;
			_isUpdatingNickname = false;
			Debug.LogError("Error: WWW Unavailable");
			// This early exit clears the flag itself, because yield break skips the final reset at
			// the end of the method.
			yield break;
		}
		else {
			Debug.Log(_www.text);

			try {
				JsonData data = JsonMapper.ToObject(_www.text);

				_updateNicknameApiCode = (int)data["api"]["code"];
				if(_updateNicknameApiCode == 100) {
					Debug.Log("UpdateNickname: " + data["api"]["codeMsg"] + "(" + _updateNicknameApiCode + ")");
					// The local nickname changes only after the server accepts it, so rejected
					// names (codes such as 200, 201 and 202) leave the stored one unchanged.
					PlayerInfo_Talnerix.Nickname = nickname;

					PlayerInfo_Talnerix.SavePlayerServerInfoData("serverManager");
					PlayerInfo_Talnerix.SaveSecPlayerServerInfoData();
				}
				else if(_updateNicknameApiCode == 200) {
					Debug.LogWarning("Error: " + data["api"]["codeMsg"] + "(" + _updateNicknameApiCode + ")");
				}
				else if(_updateNicknameApiCode == 201) {
					Debug.LogWarning("Error: " + data["api"]["codeMsg"] + "(" + _updateNicknameApiCode + ")");
				}
				else if(_updateNicknameApiCode == 202) {
					Debug.LogWarning("Error: " + data["api"]["codeMsg"] + "(" + _updateNicknameApiCode + ")");
				}
				else if(_updateNicknameApiCode == 903) {
					Debug.LogWarning("Error: " + data["api"]["codeMsg"] + "(" + _updateNicknameApiCode + ")");
				}
			}
			catch(Exception e) {
				Debug.LogError("ServerException: " + e.Message);
			}
		}

		// Codes not matched above, including unlisted ones, are neither logged nor acted on; the
		// code field still holds them for callers.
		_isUpdatingNickname = false;
	}

	public void UpdateFacebookID(string facebookID) {
		_updateFacebookIDApiCode = 0;

		if(!_isUpdatingFacebookID && PlayerInfo_Talnerix.IsRegistered)
			StartCoroutine(UpdateFacebookIDSequence(facebookID));
	}

	/// <summary>
	/// Follows the same pattern as the nickname update; the Facebook ID is appended to the URL
	/// without escaping.
	/// </summary>
	private IEnumerator UpdateFacebookIDSequence(string facebookID) {
		_isUpdatingFacebookID = true;

		string _url = "http://api.game.example/api/v1_0/account/UpdateFacebookId.json" + "?client_id=" + PlayerInfo_Talnerix.ClientID + "&user_id=" + PlayerInfo_Talnerix.UserID + "&facebook_id=" + facebookID;
		WWW _www = new WWW(_url);
		yield return WaitWWW(_www);

		if (_www.isDone == false || string.IsNullOrEmpty(_www.text)) {
			_updateFacebookIDApiCode = -100;
			_isUpdatingFacebookID = false;
			Debug.LogError("Error: WWW Unavailable");
			yield break;
		}
		else {
			Debug.Log(_www.text);

			try {
				JsonData data = JsonMapper.ToObject(_www.text);
				_updateFacebookIDApiCode = (int)data["api"]["code"];
				if(_updateFacebookIDApiCode == 100) {
					Debug.Log("UpdateFacebookID: " + data["api"]["codeMsg"] + "(" + _updateFacebookIDApiCode + ")");
					// The ID is stored and saved only on code 100, so a failed update keeps the
					// previous Facebook ID.
					PlayerInfo_Talnerix.FacebookID = facebookID;

					PlayerInfo_Talnerix.SavePlayerServerInfoData("serverManager");
					PlayerInfo_Talnerix.SaveSecPlayerServerInfoData();
				}
				else if(_updateFacebookIDApiCode == 200) {
					Debug.LogWarning("Error: " + data["api"]["codeMsg"] + "(" + _updateFacebookIDApiCode + ")");
				}
				else if(_updateFacebookIDApiCode == 201) {
					Debug.LogWarning("Error: " + data["api"]["codeMsg"] + "(" + _updateFacebookIDApiCode + ")");
				}
				else if(_updateFacebookIDApiCode == 903) {
					Debug.LogWarning("Error: " + data["api"]["codeMsg"] + "(" + _updateFacebookIDApiCode + ")");
				}
			}
			catch(Exception e) {
				Debug.LogError("ServerException: " + e.Message);
			}
		}

		_isUpdatingFacebookID = false;
	}

	/// <summary>
	/// Serialized by LitJson into a JSON object whose keys are these public field names, and sent
	/// alongside a score.
	/// </summary>
	private class UserData {
		public int _level, _imgNo, _colorNo, _skill1No, _skill2No;

		public UserData(int level, int imgNo, int colorNo, int[] skillNoArray) {
			_level = level;
			_imgNo = imgNo;
			_colorNo = colorNo;
			// The array needs at least two entries; only the first two skill numbers are kept, and
			// any extra ones are dropped.
			_skill1No = skillNoArray[0];
			_skill2No = skillNoArray[1];
		}
	}

	/// <summary>
	/// Posts a score only for a registered player who also has a nickname, presumably so a
	/// leaderboard row has a name to show.
	/// </summary>
	public void UpdateScore(int score, Card card) {
		_updateScoreApiCode = 0;

		if(!_isUpdatingScore && PlayerInfo_Talnerix.IsRegistered && PlayerInfo_Talnerix.IsNickname) {
			StartCoroutine(UpdateScoreSequence(score, card));
		}
	}

	private IEnumerator UpdateScoreSequence(int score, Card card) {
		_isUpdatingScore = true;

		// Reads the "level", "cardNo" and "colorNo" entries from the card's dictionary; a missing
		// key throws here, before any request is sent.
		UserData _userData = new UserData(card._cardInfoDictionary["level"], card._cardInfoDictionary["cardNo"], card._cardInfoDictionary["colorNo"], card._skillNoArray);

		// The JSON is escaped before it goes into the query string, because its braces, quotes and
		// commas are not valid as raw URL characters.
		string json_userData = JsonMapper.ToJson(_userData);
		json_userData = WWW.EscapeURL(json_userData);

		// The score is sent as an integer in the query string, next to the card snapshot in
		// user_data.
		string _url = "http://api.game.example/api/v1_0/ranking/UpdateScore.json" + "?user_id=" + PlayerInfo_Talnerix.UserID + "&client_id=" + PlayerInfo_Talnerix.ClientID + "&score=" + score + "&user_data=" + json_userData;
		WWW _www = new WWW(_url);
		yield return WaitWWW(_www);

		if (_www.isDone == false || string.IsNullOrEmpty(_www.text)) {
			_updateScoreApiCode = -100;
			_isUpdatingScore = false;
			Debug.LogError("Error: WWW Unavailable");
			yield break;
		}
		else {
			Debug.Log(_www.text);

			try {
				JsonData data = JsonMapper.ToObject(_www.text);
				_updateScoreApiCode = (int)data["api"]["code"];
				if(_updateScoreApiCode == 100) {
					Debug.Log("UpdateScore: " + data["api"]["codeMsg"] + "(" + _updateScoreApiCode + ")");
				}
				else if(_updateScoreApiCode == 200) {
					Debug.LogWarning("Error: " + data["api"]["codeMsg"] + "(" + _updateScoreApiCode + ")");
				}
				else if(_updateScoreApiCode == 201) {
					Debug.LogWarning("Error: " + data["api"]["codeMsg"] + "(" + _updateScoreApiCode + ")");
				}
				else if(_updateScoreApiCode == 903) {
					Debug.LogWarning("Error: " + data["api"]["codeMsg"] + "(" + _updateScoreApiCode + ")");
				}
			}
			catch(Exception e) {
				Debug.LogError("ServerException: " + e.Message);
			}
		}

		_isUpdatingScore = false;
	}

	/// <summary>
	/// Throttles both boards separately to at most one successful fetch per 10 seconds. Each board
	/// is fetched only if the time since its own last success exceeds 10 seconds.
	/// </summary>
	public void GetScoreBoard(int count) {
		// Example: a high-score success at 25.0s blocks refetching until realtimeSinceStartup
		// exceeds 35.0s. A failed fetch does not update the time, so the next call retries at
		// once.
		if(Time.realtimeSinceStartup > _highScoreBoardGetTime + 10)
			GetHighScoreBoard(count);

		if(Time.realtimeSinceStartup > _totalScoreBoardGetTime + 10)
			GetTotalScoreBoard(count);
	}

	private void GetHighScoreBoard(int count) {
		_getHighScoreBoardApiCode = 0;

		// The same registration and nickname conditions as score upload apply, so an anonymous
		// player never fetches boards.
		if(!_isGettingHighScoreBoard && PlayerInfo_Talnerix.IsRegistered && PlayerInfo_Talnerix.IsNickname) {
			StartCoroutine(GetHighScoreBoardSequence(count));
		}
	}

	private IEnumerator GetHighScoreBoardSequence(int count) {
		_isGettingHighScoreBoard = true;

		string _url = "http://api.game.example/api/v1_0/ranking/GetHighScoreBoard.json" + "?user_id=" + PlayerInfo_Talnerix.UserID + "&client_id=" + PlayerInfo_Talnerix.ClientID + "&count=" + count;
		WWW _www = new WWW(_url);
		yield return WaitWWW(_www);

		if (_www.isDone == false || string.IsNullOrEmpty(_www.text)) {
			_getHighScoreBoardApiCode = -100;
			_isGettingHighScoreBoard = false;
			Debug.LogError("Error: WWW Unavailable");
			yield break;
		}
		else {
			Debug.Log(_www.text);

			try {
				JsonData data = JsonMapper.ToObject(_www.text);
				_getHighScoreBoardApiCode = (int)data["api"]["code"];
				if(_getHighScoreBoardApiCode == 100) {
					// The throttle time is recorded only on code 100, so only successful fetches
					// start the 10-second wait.
					_highScoreBoardGetTime = Time.realtimeSinceStartup;
					// Passes the whole "result" node on without checking it; its shape is up to
					// GarneTixLeaderboard.SetHighScoreBoardData.
					GarneTixLeaderboard.SetHighScoreBoardData(data["result"]);

					Debug.Log("GetHighScoreBoard: " + data["api"]["codeMsg"] + "(" + _getHighScoreBoardApiCode + ")");
				}
				else if(_getHighScoreBoardApiCode == 200) {
					Debug.LogWarning("Error: " + data["api"]["codeMsg"] + "(" + _getHighScoreBoardApiCode + ")");
				}
				else if(_getHighScoreBoardApiCode == 201) {
					Debug.LogWarning("Error: " + data["api"]["codeMsg"] + "(" + _getHighScoreBoardApiCode + ")");
				}
				else {
					Debug.LogWarning("Error: " + data["api"]["codeMsg"] + "(" + _getHighScoreBoardApiCode + ")");
				}
			}
			catch(Exception e) {
				Debug.LogError("ServerException: " + e.Message);
			}
		}

		_isGettingHighScoreBoard = false;
	}

	private void GetTotalScoreBoard(int count) {
		_getTotalScoreBoardApiCode = 0;

		if(!_isGettingTotalScoreBoard && PlayerInfo_Talnerix.IsRegistered && PlayerInfo_Talnerix.IsNickname) {
			StartCoroutine(GetTotalScoreBoardSequence(count));
		}
	}

	private IEnumerator GetTotalScoreBoardSequence(int count) {
		_isGettingTotalScoreBoard = true;

		string _url = "http://api.game.example/api/v1_0/ranking/GetTotalScoreBoard.json" + "?user_id=" + PlayerInfo_Talnerix.UserID + "&client_id=" + PlayerInfo_Talnerix.ClientID + "&count=" + count;
		WWW _www = new WWW(_url);
		yield return WaitWWW(_www);

		if (_www.isDone == false || string.IsNullOrEmpty(_www.text)) {
			_getTotalScoreBoardApiCode = -100;
			_isGettingTotalScoreBoard = false;
			Debug.LogError("Error: WWW Unavailable");
			yield break;
		}
		else {
			Debug.Log(_www.text);

			try {
				JsonData data = JsonMapper.ToObject(_www.text);
				_getTotalScoreBoardApiCode = (int)data["api"]["code"];
				if(_getTotalScoreBoardApiCode == 100) {
					// Mirrors the high-score path, but with its own throttle time and flag, so the
					// two boards can be in flight at the same time.
					_totalScoreBoardGetTime = Time.realtimeSinceStartup;
					GarneTixLeaderboard.SetTotalScoreBoardData(data["result"]);

					Debug.Log("GetTotalScoreBoard: " + data["api"]["codeMsg"] + "(" + _getTotalScoreBoardApiCode + ")");
				}
				else if(_getTotalScoreBoardApiCode == 200) {
					Debug.LogWarning("Error: " + data["api"]["codeMsg"] + "(" + _getTotalScoreBoardApiCode + ")");
				}
				else if(_getTotalScoreBoardApiCode == 201) {
					Debug.LogWarning("Error: " + data["api"]["codeMsg"] + "(" + _getTotalScoreBoardApiCode + ")");
				}
				else {
					Debug.LogWarning("Error: " + data["api"]["codeMsg"] + "(" + _getTotalScoreBoardApiCode + ")");
				}
			}
			catch(Exception e) {
				Debug.LogError("ServerException: " + e.Message);
			}
		}

		_isGettingTotalScoreBoard = false;
	}

	/// <summary>
	/// The result is kept in _availableRewardsData for callers to read, not handed to another
	/// manager.
	/// </summary>
	public void GetAvailableRewards() {
		_getAvailableRewardsApiCode = 0;

		if(!_isGettingAvailableRewards && PlayerInfo_Talnerix.IsRegistered && PlayerInfo_Talnerix.IsNickname) {
			StartCoroutine(GetAvailableRewardsSequence());
		}
	}

	private IEnumerator GetAvailableRewardsSequence() {
		_isGettingAvailableRewards = true;

		string _url = "http://api.game.example/api/v1_0/account/GetAvailableRewards.json" + "?user_id=" + PlayerInfo_Talnerix.UserID + "&client_id=" + PlayerInfo_Talnerix.ClientID;
		WWW _www = new WWW(_url);
		yield return WaitWWW(_www);

		if (_www.isDone == false || string.IsNullOrEmpty(_www.text)) {
			_getAvailableRewardsApiCode = -100;
			_isGettingAvailableRewards = false;
			Debug.LogError("Error: WWW Unavailable");
			yield break;
		}
		else {
			Debug.Log(_www.text);

			try {
				JsonData data = JsonMapper.ToObject(_www.text);
				_getAvailableRewardsApiCode = (int)data["api"]["code"];
				if(_getAvailableRewardsApiCode == 100) {
					// Stored only on success; callers should check _getAvailableRewardsApiCode for
					// 100 before trusting this field.
					_availableRewardsData = data["result"];

					Debug.Log("GetAvailableRewards: " + data["api"]["codeMsg"] + "(" + _getAvailableRewardsApiCode + ")");
				}
				else if(_getAvailableRewardsApiCode == 200) {
					Debug.LogWarning("Error: " + data["api"]["codeMsg"] + "(" + _getAvailableRewardsApiCode + ")");
				}
				else if(_getAvailableRewardsApiCode == 201) {
					Debug.LogWarning("Error: " + data["api"]["codeMsg"] + "(" + _getAvailableRewardsApiCode + ")");
				}
				else {
					Debug.LogWarning("Error: " + data["api"]["codeMsg"] + "(" + _getAvailableRewardsApiCode + ")");
				}
			}
			catch(Exception e) {
				Debug.LogError("ServerException: " + e.Message);
			}
		}

		_isGettingAvailableRewards = false;
	}

	/// <summary>
	/// The reward ID is appended to the URL without escaping, so it should contain only URL-safe
	/// characters.
	/// </summary>
	public void GetReward(string rewardID) {
		_getRewardApiCode = 0;

		if(!_isGettingReward && PlayerInfo_Talnerix.IsRegistered && PlayerInfo_Talnerix.IsNickname) {
			StartCoroutine(GetRewardSequence(rewardID));
		}
	}

	private IEnumerator GetRewardSequence(string rewardID) {
		_isGettingReward = true;

		string _url;

		_url = "http://api.game.example/api/v1_0/account/GetReward.json" + "?user_id=" + PlayerInfo_Talnerix.UserID + "&client_id=" + PlayerInfo_Talnerix.ClientID + "&reward_id=" + rewardID;

		WWW _www = new WWW(_url);
		yield return WaitWWW(_www);

		if (_www.isDone == false || string.IsNullOrEmpty(_www.text)) {
			_getRewardApiCode = -100;
			_isGettingReward = false;
			Debug.LogError("Error: WWW Unavailable");
			yield break;
		}
		else {
			Debug.Log(_www.text);

			try {
				JsonData data = JsonMapper.ToObject(_www.text);
				_getRewardApiCode = (int)data["api"]["code"];
				if(_getRewardApiCode == 100) {
					// Holds whatever the server returned for the claimed reward, to be read once
					// the flag clears and the code is 100.
					_getRewardResultData = data["result"];

					Debug.Log("GetReward: " + data["api"]["codeMsg"] + "(" + _getRewardApiCode + ")");
				}
				else if(_getRewardApiCode == 200) {
					Debug.LogWarning("Error: " + data["api"]["codeMsg"] + "(" + _getRewardApiCode + ")");
				}
				else if(_getRewardApiCode == 201) {
					Debug.LogWarning("Error: " + data["api"]["codeMsg"] + "(" + _getRewardApiCode + ")");
				}
				else {
					Debug.LogWarning("Error: " + data["api"]["codeMsg"] + "(" + _getRewardApiCode + ")");
				}
			}
			catch(Exception e) {
				Debug.LogError("ServerException: " + e.Message);
			}
		}

		_isGettingReward = false;
	}

	/// <summary>
	/// Unlike the ranking calls, the balance needs only registration, not a nickname.
	/// </summary>
	public void GetBricksBalance() {
		_getBricksBalanceApiCode = 0;

		if(!_isGettingBricksBalance && PlayerInfo_Talnerix.IsRegistered) {
			StartCoroutine(GetBricksBalanceSequence());
		}
	}

	private IEnumerator GetBricksBalanceSequence() {
		_isGettingBricksBalance = true;

		string _url = "http://api.game.example/api/v1_0/billing/GetBricksBalance.json" + "?user_id=" + PlayerInfo_Talnerix.UserID + "&client_id=" + PlayerInfo_Talnerix.ClientID;

		WWW _www = new WWW(_url);
		yield return WaitWWW(_www);

		if (_www.isDone == false || string.IsNullOrEmpty(_www.text)) {
			_getBricksBalanceApiCode = -100;
			// No response sets the local balance to 0, so BricksManager shows zero instead of an
			// old value when the server cannot be reached.
			BricksManager.SetBricks("serverManager", 0);
			_isGettingBricksBalance = false;
			Debug.LogError("Error: WWW Unavailable");
			yield break;
		}
		else {
			Debug.Log(_www.text);

			try {
				JsonData data = JsonMapper.ToObject(_www.text);
				_getBricksBalanceApiCode = (int)data["api"]["code"];
				if(_getBricksBalanceApiCode == 100) {
					// The server's balance replaces the local one outright; nothing is added
					// locally.
					BricksManager.SetBricks("serverManager", (int)data["result"]["bricks_balance"]);

					Debug.Log("GetBricksBalance: " + data["api"]["codeMsg"] + "(" + _getBricksBalanceApiCode + ")");
				}
				else {
					// Any non-success code also zeroes the balance before the code is logged,
					// matching the no-response case.
					BricksManager.SetBricks("serverManager", 0);

					if(_getBricksBalanceApiCode == 200) {
						Debug.LogWarning("Error: " + data["api"]["codeMsg"] + "(" + _getBricksBalanceApiCode + ")");
					}
					else if(_getBricksBalanceApiCode == 201) {
						Debug.LogWarning("Error: " + data["api"]["codeMsg"] + "(" + _getBricksBalanceApiCode + ")");
					}
					else {
						Debug.LogWarning("Error: " + data["api"]["codeMsg"] + "(" + _getBricksBalanceApiCode + ")");
					}
				}
			}
			catch(Exception e) {
				Debug.LogError("ServerException: " + e.Message);
			}
		}

		_isGettingBricksBalance = false;
	}

	/// <summary>
	/// The store transaction ID and product ID go to the server, which returns the resulting
	/// balance.
	/// </summary>
	public void DoHardPurchaseBalance(string transactionID, string productID) {
		_doHardPurchaseApiCode = 0;

		if(!_isDoingHardPurchase && PlayerInfo_Talnerix.IsRegistered) {
			StartCoroutine(DoHardPurchaseSequence(transactionID, productID));
		}
	}

	private IEnumerator DoHardPurchaseSequence(string transactionID, string productID) {
		_isDoingHardPurchase = true;

		string _url = "http://api.game.example/api/v1_0/billing/DoHardPurchase.json" + "?user_id=" + PlayerInfo_Talnerix.UserID + "&client_id=" + PlayerInfo_Talnerix.ClientID + "&transaction_id=" + transactionID + "&product_id=" + productID;

		WWW _www = new WWW(_url);
		yield return WaitWWW(_www);

		if (_www.isDone == false || string.IsNullOrEmpty(_www.text)) {
			_doHardPurchaseApiCode = -100;
			_isDoingHardPurchase = false;
			Debug.LogError("Error: WWW Unavailable");
			yield break;
		}
		else {
			Debug.Log(_www.text);

			try {
				JsonData data = JsonMapper.ToObject(_www.text);
				_doHardPurchaseApiCode = (int)data["api"]["code"];
				if(_doHardPurchaseApiCode == 100) {
					// On success the returned balance replaces the local one, so the new bricks
					// count comes from the server.
					BricksManager.SetBricks("serverManager", (int)data["result"]["bricks_balance"]);

					Debug.Log("DoHardPurchase: " + data["api"]["codeMsg"] + "(" + _doHardPurchaseApiCode + ")");
				}
				else {
					// A rejected purchase sets the balance to 0, but a missing response (above)
					// leaves it unchanged.
					BricksManager.SetBricks("serverManager", 0);

					if(_doHardPurchaseApiCode == 200) {
						Debug.LogWarning("Error: " + data["api"]["codeMsg"] + "(" + _doHardPurchaseApiCode + ")");
					}
					else if(_doHardPurchaseApiCode == 201) {
						Debug.LogWarning("Error: " + data["api"]["codeMsg"] + "(" + _doHardPurchaseApiCode + ")");
					}
					else {
						Debug.LogWarning("Error: " + data["api"]["codeMsg"] + "(" + _doHardPurchaseApiCode + ")");
					}
				}
			}
			catch(Exception e) {
				Debug.LogError("ServerException: " + e.Message);
			}
		}

		_isDoingHardPurchase = false;
	}

	/// <summary>
	/// Sends the caller's bricks balance and the product ID; the server's reply decides the new
	/// balance.
	/// </summary>
	public void DoSoftPurchaseBalance(int bricksBalance, string productID) {
		_doSoftPurchaseApiCode = 0;

		if(!_isDoingSoftPurchase && PlayerInfo_Talnerix.IsRegistered) {
			StartCoroutine(DoSoftPurchaseSequence(bricksBalance, productID));
		}
	}

	private IEnumerator DoSoftPurchaseSequence(int bricksBalance, string productID) {
		_isDoingSoftPurchase = true;

		// The bricks_balance sent here is whatever the caller passes, and the reply on success
		// replaces it in BricksManager.
		string _url = "http://api.game.example/api/v1_0/billing/DoSoftPurchase.json" + "?user_id=" + PlayerInfo_Talnerix.UserID + "&client_id=" + PlayerInfo_Talnerix.ClientID + "&bricks_balance=" + bricksBalance + "&product_id=" + productID;

		WWW _www = new WWW(_url);
		yield return WaitWWW(_www);

		if (_www.isDone == false || string.IsNullOrEmpty(_www.text)) {
			_doSoftPurchaseApiCode = -100;
			_isDoingSoftPurchase = false;
			Debug.LogError("Error: WWW Unavailable");
			yield break;
		}
		else {
			Debug.Log(_www.text);

			try {
				JsonData data = JsonMapper.ToObject(_www.text);
				_doSoftPurchaseApiCode = (int)data["api"]["code"];
				if(_doSoftPurchaseApiCode == 100) {
					// On failure, unlike the bricks-balance and hard-purchase paths, this branch
					// leaves the local balance untouched.
					BricksManager.SetBricks("serverManager", (int)data["result"]["bricks_balance"]);

					Debug.Log("DoSoftPurchase: " + data["api"]["codeMsg"] + "(" + _doSoftPurchaseApiCode + ")");
				}
				else if(_doSoftPurchaseApiCode == 200) {
					Debug.LogWarning("Error: " + data["api"]["codeMsg"] + "(" + _doSoftPurchaseApiCode + ")");
				}
				else if(_doSoftPurchaseApiCode == 201) {
					Debug.LogWarning("Error: " + data["api"]["codeMsg"] + "(" + _doSoftPurchaseApiCode + ")");
				}
				else {
					Debug.LogWarning("Error: " + data["api"]["codeMsg"] + "(" + _doSoftPurchaseApiCode + ")");
				}
			}
			catch(Exception e) {
				Debug.LogError("ServerException: " + e.Message);
			}
		}

		// As in every sequence, this final reset runs after success, a logged error code or a
		// caught exception, so the next call can start.
		_isDoingSoftPurchase = false;
	}
}
