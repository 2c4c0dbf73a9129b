/*
 * Runs a tutorial mission won by triggering a skill _cntCond (one) times. StartMission runs
 * MissionPreLoad on the mission manager; it shows story text, waits for the popup to close, then
 * starts MissionControl. MissionControl starts enemies and events and waits until SkillCnt raises
 * _skillCnt to the target or the player is gone. It then waits two seconds and reports success
 * only if the player still exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

//	튜토리얼 미션 - 4번 적이 스킬로 죽이는 미션
public class TutorialMission_Type04 : TutorialMission {
	
	/// <summary>
	/// Static, so it persists across instances. Each restart shows the first key of 90 or more
	/// above the last one shown, and repeats the last when none is higher. Example: with keys 90
	/// and 91, restarts show 90, then 91, then 91 again.
	/// </summary>
	static float			_failTextKeyNo						= 0;					//	미션 실패 텍스트 키 정보
	int							_skillCnt							= 0;					//	미션 완료한 스킬 카운트

	public TutorialMission_Type04() {															//	Constructor
		_explanationTextNo										= 40826;				//	미션 설명 텍스트
		_descriptionTextNo										= 40854;				//	미션 설명 문구 텍스트
		_cntCond												= 1;					//	미션 수행 횟수
		_timeCond												= 0f;					//	미션 수행 기간
	}

	//	미션 수행
	public override void StartMission() {
		TutorialManager.Instance._MissionManager.StartCoroutine(MissionPreLoad());
	}

	//	미션관련 정보 초기화
	IEnumerator MissionPreLoad() {
		NGUIPopUp_StoryText									_StoryText		= Util.GameNGUI.StoryText(GameObject.Find("popUp_Panel"));
		if(TutorialManager_Mission.IsRestart == false)
			_StoryText.SetText(_explanationTextNo);
		else {
			List<XmlNode>									storyTalkList	= Util.Other.FindNodeList(DataManager.TextNodeList, _explanationTextNo);
			int												showTextNo		= 0;

			for(int i = 0; i < storyTalkList.Count; i++) {
				// KEYNO is parsed with the invariant culture, so the decimal point reads the same
				// in every locale. Flooring then turns a value such as 90.5 into 90.
				float										keyNo			= float.Parse(storyTalkList[i].SelectSingleNode("KEYNO").InnerText, System.Globalization.CultureInfo.InvariantCulture);
				int											keyInt			= Mathf.FloorToInt(keyNo);

				if(keyInt >= 90) {																		//	90 이상의 숫자가 실패정보
					if(keyInt == _failTextKeyNo) {
						showTextNo									= i;
					}
					else if(keyInt > _failTextKeyNo) {
						_failTextKeyNo								= keyInt;
						showTextNo									= i;
						break;
					}
				}
			}

			_StoryText.SetText(_explanationTextNo, showTextNo);
		}

		yield return 0;
		yield return new WaitWhile(() => { return _StoryText._isActive; });

		BaseStart();
		TutorialManager.Instance._MissionManager.UpdateMissionTime(_timeCond);
		TutorialManager.Instance._MissionManager.UpdateMissionInfo(_descriptionTextNo, _cntCond, _timeCond);
		TutorialManager.Instance._MissionManager.StartCoroutine(MissionControl());
	}

	//	미션 진행
	IEnumerator MissionControl() {
		TutorialManager.Instance._EnemyManager.TutorialStart(2.2f, 5, true, false);
		TutorialManager.Instance._EventManager.TutorialStart(-1);

		GameManager.Instance._Player.GetComponent<Snake_InfoReader>().SetSkill();				//	끊임없이 스킬방출

		// The player check ends the wait early if the player object has been destroyed, and that
		// case then reports failure below.
		while(_skillCnt < _cntCond && GameManager.Instance._Player)
			yield return Coroutine.WaitPause;
		
		yield return Coroutine.OneSecond;
		yield return Coroutine.OneSecond;

		BaseEnd();

		if(GameManager.Instance._Player)													//	미션 결과
			TutorialManager.Instance._MissionManager.EndMission(true);
		else
			TutorialManager.Instance._MissionManager.EndMission(false);
	}

	//	스킬 작동 카운트
	public override void SkillCnt() {
		_skillCnt++;
		TutorialManager.Instance._MissionManager.UpdateMissionProgress(_skillCnt, _cntCond);
	}
}
