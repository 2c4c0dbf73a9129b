/*
 * Runs the reward and decision panel shown after a mission succeeds. SetRewardInfo banks the
 * reward just earned into per-type slots and rolls the next one from the reward table. ShowResult
 * records the best score, picks the visible button set and fades in. Button and BackButton act
 * only while _isActive is set by the fade. They continue, settle or stop through popups whose
 * callbacks call ContinueMission, StopMission or SwitchScene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NGUIChallenge_MissionResult_Result : MonoBehaviour {

	bool							_isActive;

	NGUIChallenge_MissionResult		_NGUIResult;
	UIWidget						_Widget;
	new Collider					_Collider;
	UIGrid							_Grid;
	UILabel							_MissionIndexLabel;

	/// <summary>
	/// One slot per reward kind. Types 10, 11 and 12 map to slots 5, 6 and 7, and other types use
	/// their own value as the slot.
	/// </summary>
	NGUI_Reward[]							_SavedRewardArray=new NGUI_Reward[8];
	/// <summary>
	/// Start replaces this array with the child buttons in hierarchy order. SetButtons addresses
	/// them by position, so the child order must match each button's _buttonIndex.
	/// </summary>
	NGUIChallenge_MissionResult_Button[]	_ButtonArray=new NGUIChallenge_MissionResult_Button[4];

	/// <summary>
	/// Widget that shows the upcoming reward. It is created lazily in AddNextReward, and
	/// AddSavedReward banks its contents.
	/// </summary>
	NGUI_Reward		_NextReward;

	/// <summary>
	/// Holds [type, amount] from the last successful roll in FindReward. A failed roll leaves the
	/// previous values in place.
	/// </summary>
	int[]				_rewardArray=new int[2];

	/// <summary>
	/// Mirrors the last SetButtons case so that BackButton knows which screen is showing.
	/// </summary>
	int			_backIndex;
	bool		_isSpecial;
	
	void Awake()
	{
		_NGUIResult=GetComponentInParent<NGUIChallenge_MissionResult>();
		_Widget=GetComponent<UIWidget>();
		_Collider=GetComponent<Collider>();
		_Grid=transform.Find("reward_Container/getReward_Container/get_Grid").GetComponent<UIGrid>();
		_MissionIndexLabel=transform.Find("result_Container/missionIndex_Label").GetComponent<UILabel>();
	}

	void Start()
	{
		_Widget.alpha=0f;
		_ButtonArray=GetComponentsInChildren<NGUIChallenge_MissionResult_Button>();
	}
	
	void GoogleInterstitial()
	{
		if(Application.isMobilePlatform)
		{
			GoogleMobileAdsPlugin.Instance.ShowInterstitial();
		}
	}

	void SetButtons(int index)
	{
		// Case 2 shows only button 3 after rewards are settled. Case 1 shows only the settle
		// button, labelled with the next stage. Case 0 shows buttons 0 and 1.
		switch(index)
		{
		case 2:
			_backIndex=2;
			_ButtonArray[0].HideButton();
			_ButtonArray[1].HideButton();
			_ButtonArray[2].HideButton();
			_ButtonArray[3].ShowButton();
			break;
		// 미션 성공해서 스테이지 끝날 시
		case 1:
			_backIndex=1;
			_ButtonArray[0].HideButton();
			_ButtonArray[1].HideButton();
			_ButtonArray[2].SetStageLabel();
			_ButtonArray[2].ShowButton();
			_ButtonArray[3].HideButton();
			break;
		// 일반적인 미션 성공시
		case 0:
			_backIndex=0;
			_ButtonArray[0].ShowButton();
			_ButtonArray[1].ShowButton();
			_ButtonArray[2].HideButton();
			_ButtonArray[3].HideButton();
			break;
		default:
			Debug.Log("Wrong Index: " + index);
			break;
		}
	}

	public void ShowResult()
	{
		// Score is 100 + 100 per stage + the one-based mission number, e.g. stage 2, mission index
		// 3 gives 304. A finished stage (index at the maximum) gives 100 + 200 + 100 = 400, which
		// is just below the next stage's first mission, 401.
		int temp=100;

		if(ChallengeManager_Mission.MissionIndex<Lib.Bal._maxMission)
		{
			temp+=(ChallengeManager_Mission.StageLevel*100)+ChallengeManager_Mission.MissionIndex+1;
		}
		else
		{
			temp+=(ChallengeManager_Mission.StageLevel*100)+100;
		}
		
		// The best score is stored under ChallBestScore only when the new score is higher.
		if(temp>CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("ChallBestScore"))
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ChallBestScore",temp);
		}

		// Reaching the maximum mission index ends the stage. On mobile this shows an interstitial
		// ad and switches to the settle button, and at the last stage it also shows info popup
		// 50048.
		if(ChallengeManager_Mission.MissionIndex==Lib.Bal._maxMission)
		{
			GoogleInterstitial();
			SetButtons(1);
			if(ChallengeManager_Mission.StageLevel==Lib.Bal._maxStage)
			{
				Util.OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"),50048);
			}
		}
		else
		{
			SetButtons(0);
		}
		StartCoroutine(FadeEffect(true));
	}

	public void HideResult()
	{
		StartCoroutine(FadeEffect(false));
	}

	public void Button(int buttonIndex)
	{
		if(_isActive)
		{
			// Clicks arriving during or after a fade-out are ignored because the fade-out clears
			// _isActive.
			switch(buttonIndex)
			{
			case 3:
				ContinueMission();
				break;
			case 2:
				SettleReward();
				// After settling, only the continue button shows, except on the last stage, where
				// the settle popup's event returns to the main menu instead.
				if(ChallengeManager_Mission.StageLevel<Lib.Bal._maxStage)
				{
					SetButtons(2);
				}
				break;
			case 1:
				// At mission index 8 an interstitial ad is requested for the current platform,
				// ready to be shown by ShowResult when the stage ends.
				if(ChallengeManager_Mission.MissionIndex==8)
				{
					if(Application.platform==RuntimePlatform.IPhonePlayer)
					{
						GoogleMobileAdsPlugin.Instance.RequestInterstitial("YOUR_IOS_INTERSTITIAL_AD_UNIT_ID");
					}
					else if(Application.platform==RuntimePlatform.Android)
					{
						GoogleMobileAdsPlugin.Instance.RequestInterstitial("YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID");
					}
				}

				// The continue confirmation appears unless the MissionContinuePopUp pref is false
				// (default true). The popup is given the same pref key.
				if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("MissionContinuePopUp",true))
				{
					NGUIPopUp_Info temp = Util.OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"),50036,new EventDelegate(ContinueMission));
					temp._skipPref="MissionContinuePopUp";
				}
				else
				{
					ContinueMission();
				}
				break;
			case 0:
				// Stopping asks for confirmation first, and StopMission runs only if the player
				// confirms.
				Util.OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"),50035,new EventDelegate(StopMission));
				break;
			default:
				Debug.Log("Wrong Index");
				break;
			}
		}
	}

	public void BackButton()
	{
		if(_isActive)
		{
			// Back maps to stop on the normal screen and to a return-to-menu prompt after
			// settling. On the stage-end screen (_backIndex 1) it does nothing.
			if(_backIndex==0)
			{
				Button(0);
			}

			else if(_backIndex==2)
			{
				Util.OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"),50050,new EventDelegate(this,"SwitchScene"));
			}
		}
	}

	public void DestroyAllReward()
	{
		// Empty slots are skipped, and the references are not cleared after Destroy.
		for(int i=0;i<_SavedRewardArray.Length;i++)
		{
			if(_SavedRewardArray[i])
			{
				Destroy(_SavedRewardArray[i].gameObject);
			}
		}
	}

	void SettleReward()
	{
		Dictionary<int,int> temp= new Dictionary<int, int>();

		// Rewards are gathered by type for the popup and their widgets destroyed, so settled
		// rewards cannot be claimed again.
		for(int i=0;i<_SavedRewardArray.Length;i++)
		{
			if(_SavedRewardArray[i])
			{
				temp.Add(_SavedRewardArray[i]._rewardType,_SavedRewardArray[i]._rewardAmount);
				Destroy(_SavedRewardArray[i].gameObject);
			}
		}

		NGUIPopUp_RewardInfo popUp = Util.OtherNGUI.RewardInfoPopUp(GameObject.Find("reward_Panel"),50039,temp,true);
		if(ChallengeManager_Mission.StageLevel==Lib.Bal._maxStage)
		{
			popUp._Event=new EventDelegate(this,"SwitchScene");
		}
	}

	void ContinueMission()
	{
		_NGUIResult.ContinueMission();
	}

	void StopMission()
	{
		// Unlike SettleReward, the reward widgets are kept. Closing the popup loads the main menu.
		Dictionary<int,int> temp= new Dictionary<int, int>();

		for(int i=0;i<_SavedRewardArray.Length;i++)
		{
			if(_SavedRewardArray[i])
			{
				temp.Add(_SavedRewardArray[i]._rewardType,_SavedRewardArray[i]._rewardAmount);
			}
		}

		NGUIPopUp_RewardInfo popUp = Util.OtherNGUI.RewardInfoPopUp(GameObject.Find("reward_Panel"),50039,temp,true);
		popUp._Event=new EventDelegate(this,"SwitchScene");
	}

	void SwitchScene()
	{
		GameManager.Instance.LoadScene(Lib.Enum.SceneNum.MainMenu);
	}

	public void SetRewardInfo()
	{
		// The order matters: AddSavedReward banks the reward currently shown as "next" (the one
		// just earned) before AddNextReward overwrites it with the following mission's reward.
		SetCurrentStage();
		AddSavedReward();
		AddNextReward();
	}

	void SetCurrentStage()
	{
		_MissionIndexLabel.text=ChallengeManager_Mission.StageIndex;
	}

	void AddSavedReward()
	{
		// On the first call _NextReward does not exist yet, so nothing is banked.
		if(_NextReward)
		{
			int type = _NextReward._rewardType;
			int amount = _NextReward._rewardAmount;

			if(type==10)
			{
				if(!_SavedRewardArray[5])
				{
					_SavedRewardArray[5]=Util.OtherNGUI.Reward(_Grid.gameObject);
					_SavedRewardArray[5].SetType(type);
					_Grid.Reposition();
				}

				_SavedRewardArray[5].AddAmount(amount);
			}

			else if(type==11)
			{
				if(!_SavedRewardArray[6])
				{
					_SavedRewardArray[6]=Util.OtherNGUI.Reward(_Grid.gameObject);
					_SavedRewardArray[6].SetType(type);
					_Grid.Reposition();
				}

				_SavedRewardArray[6].AddAmount(amount);
			}
			
			else if(type==12)
			{
				if(!_SavedRewardArray[7])
				{
					_SavedRewardArray[7]=Util.OtherNGUI.Reward(_Grid.gameObject);
					_SavedRewardArray[7].SetType(type);
					_Grid.Reposition();
				}
				
				_SavedRewardArray[7].AddAmount(amount);
			}
			
			else
			{
				// Other types index the array directly, so they must fall within 0–7, and within
				// 0–4 to stay apart from the mapped slots.
				if(!_SavedRewardArray[type])
				{
					_SavedRewardArray[type]=Util.OtherNGUI.Reward(_Grid.gameObject);
					_SavedRewardArray[type].SetType(type);
					_Grid.Reposition();
				}
				
				_SavedRewardArray[type].AddAmount(amount);
			}
		}
	}

	public void AddNextReward()
	{
		int stage=ChallengeManager_Mission.StageLevel;
		int mission=ChallengeManager_Mission.MissionIndex;

		// A next reward exists unless both stage and mission are at their maximums, in which case
		// the next-reward widget is destroyed.
		if(stage<Lib.Bal._maxStage || mission<Lib.Bal._maxMission)
		{
			FindReward(stage, mission);
			
			if(!_NextReward)
			{
				// The widget is created once and reused on later calls.
				_NextReward=Util.OtherNGUI.Reward(transform.Find("reward_Container/nextReward_Container/next_Container").gameObject);
			}
			
			_NextReward.SetType(_rewardArray[0]);
			_NextReward.SetAmount(_rewardArray[1]);
			
			if(_isSpecial)
			{
				_NextReward.SetSpecial();
			}
			else
			{
				_NextReward.SetNormal();
			}
		}
		else
		{
			Destroy(_NextReward.gameObject);
		}
	}

	void FindReward(int stage, int mission)
	{
		// After the last mission, the next reward belongs to the next stage's first mission.
		if(mission==Lib.Bal._maxMission)
		{
			stage++;
			mission=0;
		}
		// Mission index 8 marks the reward as special, which AddNextReward shows through
		// SetSpecial.
		if(mission==8)
		{
			_isSpecial=true;
		}
		else
		{
			_isSpecial=false;
		}

		// This is the same key formula as the score in ShowResult, e.g. stage 1, mission 8 gives
		// 100 + 100 + 9 = 209.
		int intKeyNo = 100 + 100*stage + (mission + 1);
		int max = Util.Other.NodeCnt(DataManager.RewardNodeList, "REWARDNO", intKeyNo);
		// The roll is 0–99. Rows are checked in order, and the first whose MAX is at least the
		// roll wins, so MAX values act as rising cumulative thresholds.
		int temp = Random.Range(0, 100);

		for(int i=0;i<max;i++)
		{
			//청크 문자열을 순차적으로 파싱해서 확률 체크
			if(temp<=int.Parse(Util.Other.FindText(DataManager.RewardNodeList, "REWARDNO", intKeyNo, "KEYNO",i, "MAX")))
			{
				//보상 종류 지정
				_rewardArray[0] = int.Parse(Util.Other.FindText(DataManager.RewardNodeList, "REWARDNO", intKeyNo, "KEYNO",i, "TYPE"));

				//보상 양 지정
				_rewardArray[1] = int.Parse(Util.Other.FindText(DataManager.RewardNodeList, "REWARDNO", intKeyNo, "KEYNO",i, "AMOUNT"));
				break;
			}
		}

		// Only a zero type and amount are reported. A missed roll after an earlier success keeps
		// the old values silently.
		if(_rewardArray[0]==0 && _rewardArray[1]==0)
		{
			Debug.Log("No Reward Found");
		}
	}

	IEnumerator FadeEffect(bool isIn)
	{
		if(isIn)
		{
			_isActive=true;
			_Collider.enabled=true;
			// While the panel is shown, its collider is on and GameManager interaction is off.
			// Fading out reverses both at its start, not after the alpha reaches 0.
			GameManager.Instance._isInteractionOn=false;
			while(_Widget.alpha<1f && _isActive)
			{
				_Widget.alpha+=5f*Time.deltaTime;
				yield return 0;
			}
		}
		else
		{
			_isActive=false;
			_Collider.enabled=false;
			GameManager.Instance._isInteractionOn=true;
			while(_Widget.alpha>0f && !_isActive)
			{
				_Widget.alpha-=5f*Time.deltaTime;
				yield return 0;
			}
		}
	}
}
