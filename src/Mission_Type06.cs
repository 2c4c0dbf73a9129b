/*
 * Runs a timed event mission. After the shared preload and a three second delay, it asks the
 * challenge event manager to start its broken event. It then counts EventCnt calls against a
 * _timeCond countdown. The mission succeeds when _cntCond events are counted before the deadline,
 * and fails on timeout or when _isPlaying turns false.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using Util;

public class Mission_Type06 : Mission
{
	#region PRIVATE VARIABLE
	private int _eventCnt = 0;
	#endregion

	public Mission_Type06 (int missionLevel)
		: base (missionLevel, 6)
	{

	}

	public override void StartMission ()
	{
		ChallengeManager.Instance._MissionManager.StartCoroutine (MissionPreLoad ());
	}

	private IEnumerator MissionPreLoad ()
	{
		ChallengeManager.Instance._MissionManager.UpdateMissionIndex ();
		// Shows zero because the deadline is set only after the three second delay in
		// MissionControl.
		ChallengeManager.Instance._MissionManager.UpdateMissionTime (0f);
		ChallengeManager.Instance._MissionManager.UpdateMissionInfo (70006, _monIndex, _cntCond, _timeCond);

		NGUIChallenge_MissionStart _MissionStart = GameNGUI.MissionStart (GameObject.Find ("mission_Panel"), 70006, _monIndex, _cntCond, _timeCond);

		yield return 0;
		GameManager.Instance._Player.StartJoint ();
		GameManager.Instance._EventManager.VisualizePillar (true);
		yield return 0;

		GameObject.Find ("skill_Widget").GetComponent<NGUIGame_SkillButton> ().SkillControl (true);

		yield return new WaitWhile (() => _MissionStart._isActive);

		BaseStart (true, true, false);

		ChallengeManager.Instance._MissionManager.StartCoroutine (MissionControl ());
		yield break;
	}

	private IEnumerator MissionControl ()
	{
		// The delay comes before the event start and before the deadline is computed, so it uses
		// up none of _timeCond.
		yield return Coroutine.WaitForSecondsInPlay (3f);

		ChallengeManager.Instance._EventManager.ChallengeStartBrokenEvent ();

		// With _timer at 50 after the delay and _timeCond 40, the deadline is 90.
		float _finishTime = GameManager.Instance._timer + _timeCond;

		while (_finishTime - GameManager.Instance._timer > 0f && _eventCnt < _cntCond && GameManager.Instance._isPlaying) {
			ChallengeManager.Instance._MissionManager.UpdateMissionTime (_finishTime - GameManager.Instance._timer);

			yield return Coroutine.WaitPause;
		}

		if (_eventCnt >= _cntCond) {
			ChallengeManager.Instance._MissionManager.EndMission (true);
		} else {
			ChallengeManager.Instance._MissionManager.EndMission (false);
		}

		BaseEnd ();

		yield break;
	}

	public override void EventCnt (string eventName)
	{
		// Every call counts, whatever eventName is.
		_eventCnt++;

		ChallengeManager.Instance._MissionManager.UpdateMissionProgress (_eventCnt, _cntCond);
	}
}
