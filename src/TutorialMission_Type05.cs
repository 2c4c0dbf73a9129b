using UnityEngine;
using System.Collections;

//	튜토리얼 미션 - 5번 특정 아이템을 획득하는 미션
public class TutorialMission_Type05 : TutorialMission {
	
	int								_itemCnt				= 0;				//	획득한 아이템 카운트

	public TutorialMission_Type05() {											//	Constructor
		_explanationTextNo		= 40827;										//	미션 설명 텍스트
		_descriptionTextNo		= 40855;										//	미션 설명 문구 텍스트
		_cntCond				= 3;											//	미션 수행 횟수
		_timeCond				= 0f;											//	미션 수행 기간
	}

	//	미션 수행
	public override void StartMission() {
		TutorialManager.Instance._MissionManager.StartCoroutine(MissionPreLoad());
	}

	//	미션관련 정보 초기화
	IEnumerator MissionPreLoad() {
		// The popup is found by its object name, the same as in the other tutorial missions.
		NGUIPopUp_StoryText				cs_StoryText			= Util.GameNGUI.StoryText(GameObject.Find("popUp_Panel"));
		cs_StoryText.SetText(_explanationTextNo);

		yield return 0;
		yield return new WaitWhile(() => { return cs_StoryText._isActive; });

		BaseStart();
		TutorialManager.Instance._MissionManager.UpdateMissionTime(_timeCond);
		TutorialManager.Instance._MissionManager.UpdateMissionInfo(_descriptionTextNo, _cntCond, _timeCond);
		TutorialManager.Instance._MissionManager.StartCoroutine(MissionControl());
	}

	//	미션 진행
	IEnumerator MissionControl() {
		TutorialManager.Instance._ItemManager.TutorialStart(10);

		// If the player is destroyed this loop still ends, but the result below is always success.
		while(_itemCnt < _cntCond && GameManager.Instance._Player)
			yield return Coroutine.WaitPause;

		BaseEnd();
		TutorialManager.Instance._MissionManager.EndMission(true);
	}

	//	아이템 획득 카운트
	public override void ItemCnt() {
		_itemCnt++;
		TutorialManager.Instance._MissionManager.UpdateMissionProgress(_itemCnt, _cntCond);
	}
}
