/*
 * Runs the title scene. On start it fires registration, then either resumes the first-play
 * tutorial by step or awaits the daily bonus and nickname prompts, and finally starts the server
 * requests. Escape closes the first known popup it finds, returns from the sub menu, or asks to
 * quit. The static _firstPlay flag gates Escape here and in the store, and EndTutorial clears it
 * both in memory and in protected prefs. Most menu buttons load scenes through the cached scene
 * loader.
 */
using UnityEngine;
using System.Collections;

public class TitleManager : MonoBehaviour
{
	// Singleton
	private static TitleManager _Manager;

	public static TitleManager Instance
	{
		get
		{
			if (_Manager == null)
			{
				_Manager = FindObjectOfType(typeof(TitleManager)) as TitleManager;

				if (_Manager == null)
				{
					GameObject _Object = new GameObject("titleManager");
					_Manager = _Object.AddComponent<TitleManager>();
				}
			}
			return _Manager;
		}
	}

	// Variables
	public static bool _firstPlay = false;

	// Local Variables
	private bool _isMain = true;

	// Cached Variables
	private NGUILoad_SceneLoad _SceneLoad;
	/// <summary>
	/// Looked up lazily by container name in SwitchMenuButton the first time it is needed.
	/// </summary>
	private UIPlayTween _PlayTweenSubMenu;
	private UIPlayTween _PlayTweenMainMenu;



	#region Execution
	IEnumerator Start()
	{
		// StatusBar
		Util.OtherNGUI.StatusBar(GameObject.Find("scene_Panel"), false);

		// SceneLoad
		_SceneLoad = Util.OtherNGUI.SceneLoad(GameObject.Find("scene_Panel"));

		// BGM
		AudioManager.Instance.PlayGameBGM("80_arcadeFunk");

		// RegisterCheck
		RegisterCheck();

		// FirstPlay
		if (_firstPlay)
		{
			// Step 0 opens with the intro story text and step 18 with the closing one; any other
			// step reopens the tutorial popup directly.
			if (NGUIPopUp_Tutorial.StepIndex == 0)
			{
				// Started rather than awaited, so on first play ServerCheck below runs right away,
				// while the other branch reaches it only after both prompts close.
				StartCoroutine(StartTutorial());
			}
			else if (NGUIPopUp_Tutorial.StepIndex == 18)
			{
				StartCoroutine(EndTutorial());
			}
			else
			{
				Util.OtherNGUI.TutorialPopUp(GameObject.Find("popUp_Panel"));
			}
		}
		else
		{
			// DailyBonus
			yield return DailyBonusPopUp();

			// Nickname
			yield return NicknameCheck();
		}

		// ServerCheck
		ServerCheck();
	}

	/// <summary>
	/// Each popup check returns after closing one, so a single press dismisses only the first match
	/// in this order.
	/// </summary>
	void Update()
	{
		// BackButton
		if (!_firstPlay && Input.GetKeyUp(KeyCode.Escape))
		{
			// 중복 PopUp 방지
			GameObject _LoadingWidget = GameObject.Find("widget_Loading");
			if (_LoadingWidget != null)
			{
				if (_LoadingWidget.GetComponent<NGUILoad_LoadingWidget>()._isActive) // NGUILoad_LoadingBar가 하나라도 실행 중이면 더 이상 실행하지 않음
				{
					return;
				}
			}

			// 단계별
			GameObject _StoryPopUp = GameObject.Find("popUp_StoryText");
			if (_StoryPopUp != null)
			{
				_StoryPopUp.GetComponent<NGUIPopUp_StoryText>().ExitButton();
				return;
			}

			GameObject _InfoPopUp = GameObject.Find("popUp_Info");
			if (_InfoPopUp != null)
			{
				_InfoPopUp.GetComponent<NGUIPopUp_Info>().ExitButton();
				return;
			}

			GameObject _KeyboardPopUp = GameObject.Find("popUp_Keyboard");
			if (_KeyboardPopUp != null)
			{
				_KeyboardPopUp.GetComponent<NGUIPopUp_Keyboard>().ExitButton();
				return;
			}

			GameObject _RequestBoxPopUp = GameObject.Find("popUp_RequestBox");
			if (_RequestBoxPopUp != null)
			{
				_RequestBoxPopUp.GetComponent<NGUIPopUp_RequestBox>().ExitButton();
				return;
			}

			GameObject _DailyBonusPopUp = GameObject.Find("popUp_DailyBonus");
			if (_DailyBonusPopUp != null)
			{
				_DailyBonusPopUp.GetComponent<NGUIPopUp_DailyBonus>().ExitButton();
				return;
			}

			GameObject _LeaderboardPopUp = GameObject.Find("popUp_Leaderboard");
			if (_LeaderboardPopUp != null)
			{
				_LeaderboardPopUp.GetComponent<NGUIPopUp_Leaderboard>().ExitButton();
				return;
			}

			// With no popup open, Escape steps back from the sub menu before it offers to quit.
			if (!_isMain)
			{
				SwitchMenuButton(false);
			}
			else
			{
				// ExitApp is handed to the info popup as its callback.
				EventDelegate _exitApp = new EventDelegate(ExitApp);
				Util.OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50024, _exitApp); // 앱을 종료하겠습니까?
			}
		}
	}

	private void ExitApp()
	{
		Application.Quit();
	}
	#endregion



	#region Menu
	public void SwitchMenuButton(bool switchToSub)
	{
		// Unity's bool check on a component also finds the tween again if the cached one was
		// destroyed.
		if (!_PlayTweenSubMenu)
		{
			_PlayTweenSubMenu = GameObject.Find("sub_Container").GetComponent<UIPlayTween>();
		}

		if (!_PlayTweenMainMenu)
		{
			_PlayTweenMainMenu = GameObject.Find("main_Container").GetComponent<UIPlayTween>();
		}

		// Both tweens play in the same direction, and _isMain records which menu is now showing.
		_PlayTweenSubMenu.Play(switchToSub);
		_PlayTweenMainMenu.Play(switchToSub);
		_isMain = !switchToSub;

		// Tutorial
		if (_firstPlay)
		{
			Util.OtherNGUI.TutorialPopUp(GameObject.Find("popUp_Panel"));
		}
	}
	#endregion



	#region Events
	// Play
	public void PlayClassicButton()
	{
		_SceneLoad.LoadWithBlack(Lib.Scn._02ClassicSelect);
	}

	public void PlayChallengeButton()
	{
		_SceneLoad.LoadWithBlack(Lib.Scn._04ChallengeSelect);
	}

	public void PlayInvasionButton()
	{
		_SceneLoad.LoadWithBlack(Lib.Scn._12InvasionSelect);
	}

	// Main
	public void MainButton(int buttonIndex)
	{
		// Button indexes map as follows: 0 opens the sub menu, 1 to 3 load scenes, and anything
		// else is logged and ignored.
		switch (buttonIndex)
		{
			case 0: // SUB
				SwitchMenuButton(true);
				break;

			case 1: // PRESENT
				_SceneLoad.LoadWithBlack(Lib.Scn._07Merge);
				break;

			case 2: // CHARACTER
				_SceneLoad.LoadWithBlack(Lib.Scn._06Card);
				break;

			case 3: // STORE
				// Reset first so the store opens on tab 0; TabIndex is static and would otherwise
				// keep the last tab.
				StoreManager.TabIndex = 0;
				_SceneLoad.LoadWithBlack(Lib.Enum.SceneNum.Store);
				break;

			default: // DEFAULT
				Debug.Log("Wrong Index: " + buttonIndex);
				break;
		}
	}

	// Sub
	public void AchievementsButton()
	{
		_SceneLoad.LoadWithBlack(Lib.Scn._10Achievements);

	}

	public void LeaderboardButton()
	{
		// Checks run in order: server availability, then an id or nickname for the configured
		// developer, then leaderboard readiness. Each failed check shows its prompt, except
		// readiness, which does nothing when it fails.
		if (!DataManager.IsServerOn) // 서버 불가
		{
			NGUIPopUp_StoryText _Text = Util.GameNGUI.StoryText(GameObject.Find("popUp_Panel"));
			_Text.SetText(50106); // 서버 점검 중입니다.
			return;
		}
		if (DataManager.ServerDeveloper == Lib.Enum.ServerDeveloper.Solravio)
		{
			if (!PlayerInfo_Solravio.IsUserID) // 아이디 미설정
			{
				NGUIPopUp_Keyboard _Keyboard = Util.OtherNGUI.KeyboardPopUp(GameObject.Find("popUp_Panel"));
				_Keyboard.gameObject.AddComponent<NGUIPopUp_Keyboard_Nickname>();
				return;
			}
		}
		else if (DataManager.ServerDeveloper == Lib.Enum.ServerDeveloper.Talnerix)
		{
			if (!PlayerInfo_Talnerix.IsNickname) // 닉네임 미설정
			{
				NGUIPopUp_Keyboard _Keyboard = Util.OtherNGUI.KeyboardPopUp(GameObject.Find("popUp_Panel"));
				_Keyboard.gameObject.AddComponent<NGUIPopUp_Keyboard_Nickname>();
				return;
			}
		}

		if (GarneTixLeaderboard.IsLeaderboardReady)
		{
			Util.OtherNGUI.Leaderboard(GameObject.Find("popUp_Panel"));
		}
	}

	public void SettingButton()
	{
		_SceneLoad.LoadWithBlack(Lib.Scn._09Setting);
	}

	// Social
	public void GameCenterButton()
	{
		// The editor only logs, and platforms other than Android and iPhone do nothing.
		if (Application.isEditor)
		{
			Debug.Log("Opening AchievementCenter");
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			GooglePlayService.AchievementList();
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			GameCenterService.AchievementList();
		}
	}

	public void FacebookButton()
	{
		// Logs in when the SDK is ready and no user is signed in; otherwise, including when the
		// SDK is not initialized, the page opens in the browser.
		if (Facebook.Unity.FB.IsInitialized && !Facebook.Unity.FB.IsLoggedIn)
		{ 
			FacebookUnityPlugin.FacebookLogIn();
		}
		else
		{
			Application.OpenURL("https://www.facebook.com/ExampleGamePage");
		}
	}

	// Heart
	public void HeartRequestButton(int index)
	{
		// Without an initialized Facebook SDK the button does nothing.
		if (Facebook.Unity.FB.IsInitialized)
		{
			Util.OtherNGUI.RequestBox(GameObject.Find("mailBox_Panel"), index);
		}
	}
	#endregion



	#region Tutorial
	private IEnumerator StartTutorial()
	{
		NGUIPopUp_StoryText _StoryText = Util.GameNGUI.StoryText(GameObject.Find("popUp_Panel"));
		_StoryText.SetText(40820); // 이제, 과학자인 아빠를 따라...!

		// One frame passes before _isActive is polled, giving the new popup a frame to set up.
		yield return 0;

		yield return new WaitWhile(() => _StoryText._isActive);

		Util.OtherNGUI.TutorialPopUp(GameObject.Find("popUp_Panel"));
	}

	private IEnumerator EndTutorial()
	{
		NGUIPopUp_StoryText _StoryText = Util.GameNGUI.StoryText(GameObject.Find("popUp_Panel"));
		_StoryText.SetText(40834); // 조심히 다녀와!

		yield return 0;

		yield return new WaitWhile(() => _StoryText._isActive);

		// Cleared only after the closing story text is dismissed, and the FirstPlay pref is
		// written too so the cleared state persists.
		_firstPlay = false;
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("FirstPlay", false);

		// Here the nickname prompt comes before the daily bonus, the reverse of the order in
		// Start.
		yield return NicknameCheck();
		yield return DailyBonusPopUp();
	}
	#endregion



	#region GarneTix
	private IEnumerator DailyBonusPopUp()
	{
		// Reads the Solravio manager whatever developer is configured. The popup shows only for a
		// positive value, and writing -100 after it closes keeps it hidden until something sets a
		// positive value again.
		if (ServerManager_Solravio.Instance._dailyRewardIntOutput > 0)
		{
			NGUIPopUp_DailyBonus _BonusPopUp = Util.OtherNGUI.DailyBonusPopUp(GameObject.Find("popUp_Panel"));

			yield return 0;

			yield return new WaitWhile(() => _BonusPopUp._isActive);

			ServerManager_Solravio.Instance._dailyRewardIntOutput = -100;
		}
	}

	private IEnumerator NicknameCheck()
	{
		// An offline server mode or a failed connectivity probe skips the prompt; otherwise the
		// coroutine waits until the player closes the keyboard.
		if (!DataManager.IsServerOn)
		{
			yield break;
		}

		// If a probe is already running, CheckInternet starts nothing and this waits on that
		// probe's flag instead.
		ServerManager.Instance.CheckInternet();
		yield return new WaitWhile(() => ServerManager.Instance._isCheckingInternet);

		if (ServerManager.Instance._isConnected)
		{
			if (DataManager.ServerDeveloper == Lib.Enum.ServerDeveloper.Solravio)
			{
				if (!PlayerInfo_Solravio.IsUserID)
				{
					NGUIPopUp_Keyboard _Keyboard = Util.OtherNGUI.KeyboardPopUp(GameObject.Find("popUp_Panel"));
					_Keyboard.gameObject.AddComponent<NGUIPopUp_Keyboard_Nickname>();

					yield return 0;

					yield return new WaitWhile(() => _Keyboard._isActive);
				}
			}
			else if (DataManager.ServerDeveloper == Lib.Enum.ServerDeveloper.Talnerix)
			{
				if (!PlayerInfo_Talnerix.IsNickname)
				{
					NGUIPopUp_Keyboard _Keyboard = Util.OtherNGUI.KeyboardPopUp(GameObject.Find("popUp_Panel"));
					_Keyboard.gameObject.AddComponent<NGUIPopUp_Keyboard_Nickname>();

					yield return 0;

					yield return new WaitWhile(() => _Keyboard._isActive);
				}
			}
		}
	}

	private void RegisterCheck()
	{
		// Registration starts here without waiting; the store's balance fetch registers and waits
		// on its own if IsRegistered is still false.
		if (DataManager.ServerDeveloper == Lib.Enum.ServerDeveloper.Solravio)
		{
			if (!PlayerInfo_Solravio.IsRegistered)
			{
				ServerManager_Solravio.Instance.Register();
			}
		}
		else if (DataManager.ServerDeveloper == Lib.Enum.ServerDeveloper.Talnerix)
		{
			if (!PlayerInfo_Talnerix.IsRegistered)
			{
				ServerManager_Talnerix.Instance.Register();
			}
		}
	}

	private void ServerCheck()
	{
		// In a Development build the ranking and reward requests are skipped; the other four
		// requests always run.
		if (DataManager.ServerDeveloper == Lib.Enum.ServerDeveloper.Solravio)
		{
			if (DataManager.BuildMode != Lib.Enum.BuildMode.Development)
			{
				ServerManager_Solravio.Instance.GetRanking();
				ServerManager_Solravio.Instance.CheckReward();
			}
			ServerManager_Solravio.Instance.GetDailyRewardList();
			ServerManager_Solravio.Instance.GetDailyReward();
			ServerManager_Solravio.Instance.GetTimeRestrictedItem();
			ServerManager_Solravio.Instance.UpdateLog();

			// Each email is requested only when none is stored and the matching sign-in is active.
			if (string.IsNullOrEmpty(PlayerInfo_Solravio.GoogleEmail) && Social.localUser.authenticated)
			{
				GooglePlayService.UpdateEmail();
			}
			if (string.IsNullOrEmpty(PlayerInfo_Solravio.FacebookEmail) && Facebook.Unity.FB.IsLoggedIn)
			{
				FacebookUnityPlugin.RequestEmail();
			}
		}

		else if (DataManager.ServerDeveloper == Lib.Enum.ServerDeveloper.Talnerix)
		{
			ServerManager_Talnerix.Instance.GetScoreBoard(30);

			// When no Facebook id is linked, a coroutine waits for any login in progress before
			// sending it.
			if (!PlayerInfo_Talnerix.IsFacebook)
			{
				StartCoroutine(UpdateFacebookID());
			}
		}
	}

	IEnumerator UpdateFacebookID()
	{
		yield return new WaitWhile(() => FacebookUnityPlugin._isLoggingIn);

		if (Facebook.Unity.FB.IsLoggedIn)
		{
			ServerManager_Talnerix.Instance.UpdateFacebookID(Facebook.Unity.AccessToken.CurrentAccessToken.UserId);
		}
	}
	#endregion
}
