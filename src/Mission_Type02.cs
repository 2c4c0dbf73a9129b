/*
 * Runs a timed kill mission like Type00, but calls BaseStart with its first argument false and
 * then InstantiateNeededEnemy before the countdown starts. EnemyCnt raises the count on every
 * call. MissionControl succeeds when the count reaches _cntCond before the _timeCond deadline, and
 * fails on timeout or when _isPlaying turns false.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using Util;

public class Mission_Type02 : Mission
{
	#region PRIVATE VARIABLE
	private int _enemyCnt = 0;
	#endregion

	public Mission_Type02 (int missionLevel)
		: base (missionLevel, 2)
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
		ChallengeManager.Instance._MissionManager.UpdateMissionInfo (70002, _monIndex, _cntCond, _timeCond);

		NGUIChallenge_MissionStart _MissionStart = GameNGUI.MissionStart (GameObject.Find ("mission_Panel"), 70002, _monIndex, _cntCond, _timeCond);

		yield return 0;
		GameManager.Instance._Player.StartJoint ();
		GameManager.Instance._EventManager.VisualizePillar (true);
		yield return 0;

		GameObject.Find ("skill_Widget").GetComponent<NGUIGame_SkillButton> ().SkillControl (true);

		yield return new WaitWhile (() => _MissionStart._isActive);

		// Enemies are created only after the start panel has closed and BaseStart has run.
		BaseStart (false, true, true);

		InstantiateNeededEnemy ();

		ChallengeManager.Instance._MissionManager.StartCoroutine (MissionControl ());
		yield break;
	}

	private IEnumerator MissionControl ()
	{
		// Remaining time is _finishTime minus the current _timer, so with _timeCond 20 the first
		// pass shows 20.
		float _finishTime = GameManager.Instance._timer + _timeCond;

		while (_finishTime - GameManager.Instance._timer > 0f && _enemyCnt < _cntCond && GameManager.Instance._isPlaying) {
			ChallengeManager.Instance._MissionManager.UpdateMissionTime (_finishTime - GameManager.Instance._timer);

			yield return Coroutine.WaitPause;
		}

		// The loop may also exit on timeout or on _isPlaying, so the count is tested again here.
		// Reaching it still counts as success even if the time ran out on the same pass.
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
