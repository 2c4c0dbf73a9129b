/*
 * Runs a survival mission. Preload stops the player's joint and disables skills, then a countdown
 * of _timeCond seconds runs for as long as the player object exists. Success means the player is
 * still there when the time runs out; losing it first fails the mission.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using Util;

public class Mission_Type03 : Mission
{
	public Mission_Type03 (int missionLevel)
		: base (missionLevel, 3)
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
		ChallengeManager.Instance._MissionManager.UpdateMissionInfo (70003, _monIndex, _cntCond, _timeCond);

		NGUIChallenge_MissionStart _MissionStart = GameNGUI.MissionStart (GameObject.Find ("mission_Panel"), 70003, _monIndex, _cntCond, _timeCond);

		yield return 0;
		GameManager.Instance._Player.StopJoint ();
		GameManager.Instance._EventManager.VisualizePillar (true);
		yield return 0;

		GameObject.Find ("skill_Widget").GetComponent<NGUIGame_SkillButton> ().SkillControl (false);

		yield return new WaitWhile (() => _MissionStart._isActive);

		BaseStart (true, false, true);

		ChallengeManager.Instance._MissionManager.StartCoroutine (MissionControl ());
		yield break;
	}

	private IEnumerator MissionControl ()
	{
		float _finishTime = GameManager.Instance._timer + _timeCond;

		// _Player is tested as a Unity object, so a destroyed player also stops the loop;
		// _isPlaying is not checked here.
		while (_finishTime - GameManager.Instance._timer > 0f && GameManager.Instance._Player) {
			ChallengeManager.Instance._MissionManager.UpdateMissionTime (_finishTime - GameManager.Instance._timer);

			yield return Coroutine.WaitPause;
		}

		// Tested again after the loop because the loop also exits on timeout with the player
		// alive.
		if (GameManager.Instance._Player) {
			ChallengeManager.Instance._MissionManager.EndMission (true);
		} else {
			ChallengeManager.Instance._MissionManager.EndMission (false);
		}

		BaseEnd ();

		yield break;
	}
}
