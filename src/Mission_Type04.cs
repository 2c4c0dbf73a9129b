/*
 * Runs a fuel carrier mission. After the shared preload and a three second delay, one carrier is
 * spawned at a random free spot. The countdown runs only while the carrier reports _isConnected,
 * and any disconnect resets it. Success therefore needs _timeCond seconds of unbroken connection
 * while the player exists; losing the player fails the mission.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using Util;

public class Mission_Type04 : Mission
{
	public Mission_Type04 (int missionLevel)
		: base (missionLevel, 4)
	{

	}

	public override void StartMission ()
	{
		ChallengeManager.Instance._MissionManager.StartCoroutine (MissionPreLoad ());
	}

	private IEnumerator MissionPreLoad ()
	{
		ChallengeManager.Instance._MissionManager.UpdateMissionIndex ();
		// Shows zero because the countdown only runs once the carrier is connected.
		ChallengeManager.Instance._MissionManager.UpdateMissionTime (0f);
		ChallengeManager.Instance._MissionManager.UpdateMissionInfo (70004, _monIndex, _cntCond, _timeCond);

		NGUIChallenge_MissionStart _MissionStart = GameNGUI.MissionStart (GameObject.Find ("mission_Panel"), 70004, _monIndex, _cntCond, _timeCond);

		yield return 0;
		GameManager.Instance._Player.StartJoint ();
		GameManager.Instance._EventManager.VisualizePillar (true);
		yield return 0;

		GameObject.Find ("skill_Widget").GetComponent<NGUIGame_SkillButton> ().SkillControl (true);

		yield return new WaitWhile (() => _MissionStart._isActive);

		BaseStart (true, true, true);

		ChallengeManager.Instance._MissionManager.StartCoroutine (MissionControl ());
		yield break;
	}

	private IEnumerator MissionControl ()
	{
		yield return Coroutine.WaitForSecondsInPlay (3f);

		float _connectedTime = _timeCond;

		Snake_FuelCarrier _FuelCarrierScript = FuelCarrierSpawn ();

		while (GameManager.Instance._Player && _connectedTime > 0f) {
			if (_FuelCarrierScript._isConnected) {
				// Counts down by frame time each pass. With _timeCond 10, four connected seconds
				// leave 6, and a disconnect puts it back to 10.
				_connectedTime -= Time.deltaTime;

				ChallengeManager.Instance._MissionManager.UpdateMissionTime (_connectedTime);
			} else {
				_connectedTime = _timeCond;

				// While disconnected the display shows 0, not the reset value.
				ChallengeManager.Instance._MissionManager.UpdateMissionTime (0f);
			}

			yield return Coroutine.WaitPause;
		}

		if (GameManager.Instance._Player) {
			ChallengeManager.Instance._MissionManager.EndMission (true);
		} else {
			ChallengeManager.Instance._MissionManager.EndMission (false);
		}

		BaseEnd ();

		yield break;
	}

	/// <summary>
	/// Retries random points until one is usable. A point must lie inside a radius 26 circle around
	/// the origin and have no wall-layer collider within 1 unit up, down, left or right. It must
	/// also be more than 7 units from the player, if one exists. The carrier is then spawned there
	/// with a random z rotation, and the Snake_FuelCarrier on its child playerFuelCarrier2D is
	/// returned.
	/// </summary>
	public Snake_FuelCarrier FuelCarrierSpawn ()
	{
		while (true) {
			Vector2 _RandPosition = Random.insideUnitCircle * 26f;
			Quaternion _RandQuaternion = Quaternion.Euler (0f, 0f, Random.Range (-180f, 180f));

			if (Physics2D.Raycast (_RandPosition, Vector2.up, 1f, Lib.Layer._wallLayer).collider != null ||
			    Physics2D.Raycast (_RandPosition, Vector2.down, 1f, Lib.Layer._wallLayer).collider != null ||
			    Physics2D.Raycast (_RandPosition, Vector2.right, 1f, Lib.Layer._wallLayer).collider != null ||
			    Physics2D.Raycast (_RandPosition, Vector2.left, 1f, Lib.Layer._wallLayer).collider != null) {
				continue;
			}

			if (GameManager.Instance._Player) {
				if (Vector2.Distance (_RandPosition, GameManager.Instance._Player.transform.position) <= 7f) {
					continue;
				}
			}

			GameObject _Spawn = (GameObject)Object.Instantiate (Resources.Load ("Prefabs/Player/playerFuelCarrier2D"), _RandPosition, _RandQuaternion);

			return _Spawn.transform.Find ("playerFuelCarrier2D").GetComponent<Snake_FuelCarrier> ();
		}
	}
}
