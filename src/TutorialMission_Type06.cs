using UnityEngine;
using System.Collections;

//	튜토리얼 미션 - 6번 클래식모드 가르치기
public class TutorialMission_Type06 : TutorialMission {
	
	public TutorialMission_Type06() {											//	Constructor
		_explanationTextNo		= 40828;										//	미션 설명 텍스트
		// Zero count and time because this mission has no goal; it only shows text and then leaves
		// the tutorial.
		_descriptionTextNo		= 0;											//	미션 설명 문구 텍스트
		_cntCond				= 0;											//	미션 수행 횟수
		_timeCond				= 0f;											//	미션 수행 기간
	}

	//	미션 수행
	public override void StartMission() {
		TutorialManager.Instance._MissionManager.StartCoroutine(MissionPreLoad());
	}

	//	미션관련 정보 초기화
	IEnumerator MissionPreLoad() {
		NGUIPopUp_StoryText				_StoryText				= Util.GameNGUI.StoryText(GameObject.Find("popUp_Panel"));
		_StoryText.SetText(_explanationTextNo);

		yield return 0;
		yield return new WaitWhile(() => { return _StoryText._isActive; });

		// Called once the story popup closes. BaseStart and EndMission are never called here.
		TutorialManager.Instance.LoadClassicEasy();
	}
}
