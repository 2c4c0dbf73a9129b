/*
 * Runs a timed kill mission. The preload coroutine fills the mission UI, sets up the player and
 * waits for the start panel to close. A control coroutine then counts down from _timeCond while
 * EnemyCnt raises the kill count. The mission succeeds once EnemyCnt has been called _cntCond
 * times before the deadline, and fails on timeout or when _isPlaying turns false.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using Util;

public class Mission_Type00 : Mission
{
	#region PRIVATE VARIABLE
	/// <summary>
	/// Starts at the default 0 and is raised only by EnemyCnt.
	/// </summary>
	private int _enemyCnt;
	#endregion

	public Mission_Type00 (int missionLevel)
		: base (missionLevel, 0)
	{

	}

	public override void StartMission ()
	{
		ChallengeManager.Instance._MissionManager.StartCoroutine (MissionPreLoad ());
	}

	private IEnumerator MissionPreLoad ()
	{
		ChallengeManager.Instance._MissionManager.UpdateMissionIndex ();
		ChallengeManager.Instance._MissionManager.UpdateMissionTime (_timeCond);
		ChallengeManager.Instance._MissionManager.UpdateMissionInfo (70000, _monIndex, _cntCond, _timeCond);

		NGUIChallenge_MissionStart _MissionStart = GameNGUI.MissionStart (GameObject.Find ("mission_Panel"), 70000, _monIndex, _cntCond, _timeCond);

		yield return 0;
		GameManager.Instance._Player.StartJoint ();
		GameManager.Instance._EventManager.VisualizePillar (true);
		yield return 0;

		GameObject.Find ("skill_Widget").GetComponent<NGUIGame_SkillButton> ().SkillControl (true);

		// The deadline is set only after this wait, in MissionControl, so time spent on the start
		// panel does not use up _timeCond.
		yield return new WaitWhile (() => _MissionStart._isActive);

		BaseStart (true, true, true);

		ChallengeManager.Instance._MissionManager.StartCoroutine (MissionControl ());
		yield break;
	}

	private IEnumerator MissionControl ()
	{
		// Deadline in game time: with _timer at 40 and _timeCond 30 it is 70, and at _timer 55 the
		// UI shows 15 seconds left.
		float _finishTime = GameManager.Instance._timer + _timeCond;

		while (_finishTime - GameManager.Instance._timer > 0f && _enemyCnt < _cntCond && GameManager.Instance._isPlaying) {
			ChallengeManager.Instance._MissionManager.UpdateMissionTime (_finishTime - GameManager.Instance._timer);

			yield return Coroutine.WaitPause;
		}

		if (_enemyCnt >= _cntCond) {
			ChallengeManager.Instance._MissionManager.EndMission (true);
		} else {
			ChallengeManager.Instance._MissionManager.EndMission (false);
		}

		BaseEnd ();

		yield break;
	}

	public override void EnemyCnt (string enemyName, bool isMut)
	{
		_enemyCnt++;

		ChallengeManager.Instance._MissionManager.UpdateMissionProgress (_enemyCnt, _cntCond);
	}
}
