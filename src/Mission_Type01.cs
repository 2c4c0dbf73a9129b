/*
 * Runs a timed touch mission. After the shared preload, one coroutine counts down from _timeCond
 * while a second places targets one at a time at corner positions and counts each touch. Both
 * coroutines share _touchCnt and _Target. The countdown ends with success once _touchCnt reaches
 * _cntCond, or with failure on timeout or when _isPlaying turns false, and then hides the current
 * target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System.Linq;
using Util;

public class Mission_Type01 : Mission
{
	#region PRIVATE VARIABLE
	private int _touchCnt = 0;

	/// <summary>
	/// Four fixed spawn points at the corners of a rectangle, x at plus or minus 19 and y at plus
	/// or minus 8.
	/// </summary>
	private Vector2[] _PositionArray = new Vector2[] {
		new Vector2(-19f, 8f), new Vector2(-19f, -8f), new Vector2(19f, -8f), new Vector2(19f, 8f)};

	/// <summary>
	/// The target currently waiting for a touch, set by TouchControl and hidden by MissionControl
	/// at the end.
	/// </summary>
	private MoveTarget_Control _Target;
	#endregion

	public Mission_Type01 (int missionLevel)
		: base (missionLevel, 1)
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
		ChallengeManager.Instance._MissionManager.UpdateMissionInfo (70001, _monIndex, _cntCond, _timeCond);

		NGUIChallenge_MissionStart _MissionStart = GameNGUI.MissionStart (GameObject.Find ("mission_Panel"), 70001, _monIndex, _cntCond, _timeCond);

		yield return 0;
		GameManager.Instance._Player.StartJoint ();
		GameManager.Instance._EventManager.VisualizePillar (true);
		yield return 0;

		GameObject.Find ("skill_Widget").GetComponent<NGUIGame_SkillButton> ().SkillControl (true);

		yield return new WaitWhile (() => _MissionStart._isActive);

		BaseStart (true, true, true);

		ChallengeManager.Instance._MissionManager.StartCoroutine (MissionControl ());
		ChallengeManager.Instance._MissionManager.StartCoroutine (TouchControl ());
		yield break;
	}

	private IEnumerator MissionControl ()
	{
		float _finishTime = GameManager.Instance._timer + _timeCond;

		while (_finishTime - GameManager.Instance._timer > 0f && _touchCnt < _cntCond && GameManager.Instance._isPlaying) {
			ChallengeManager.Instance._MissionManager.UpdateMissionTime (_finishTime - GameManager.Instance._timer);

			yield return Coroutine.WaitPause;
		}

		if (_touchCnt >= _cntCond) {
			ChallengeManager.Instance._MissionManager.EndMission (true);
		} else {
			ChallengeManager.Instance._MissionManager.EndMission (false);
		}

		// Guards the case where MissionControl finishes before TouchControl has created any
		// target.
		if (_Target != null) {
			_Target.Appear (false);
		}

		BaseEnd ();

		yield break;
	}

	private IEnumerator TouchControl ()
	{
		GameObject _TargetPrefab = Resources.Load<GameObject> ("Prefabs/Other/moveTarget");
		// Indices already handed out in this run, so no position is given to a second target.
		List<int> _positionList = new List<int> ();

		while (_touchCnt < _cntCond) {
			int _positionIndex = Random.Range (0, _PositionArray.Length);

			// Redraws until the index is not in _positionList, so each new target appears at a
			// corner not used before.
			while (_positionList.Contains (_positionIndex)) {
				_positionIndex = Random.Range (0, _PositionArray.Length);
			}

			_Target = CreateObject.MoveTarget (_TargetPrefab, _PositionArray [_positionIndex]);
			_positionList.Add (_positionIndex);

			// Only after the touch is the count raised and the next target placed.
			yield return new WaitUntil (() => _Target._isTouched);

			_touchCnt++;

			ChallengeManager.Instance._MissionManager.UpdateMissionProgress (_touchCnt, _cntCond);
		}

		yield break;
	}
}
