/*
 * Runs a streak mission: the player must kill _cntCond enemies of one kind within _timeCond
 * seconds, and the window opens only at the first matching kill. EnemyCnt picks the kind and the
 * kill state from _monIndex, counts matching kills, opens a window through InnerCounter and may
 * spawn a replacement of the same kind. InnerCounter sets _isDone when the count is reached, or
 * clears the count when the window expires. MissionControl only waits for _isDone or for
 * _isPlaying to turn false, and ends the mission accordingly.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using Util;

public class Mission_Type05 : Mission
{
	#region PRIVATE VARIABLE
	/// <summary>
	/// Kills counted in the current window; InnerCounter sets it back to 0 when the window expires.
	/// </summary>
	private int _enemyCnt = 0;

	/// <summary>
	/// True while an InnerCounter window runs, so a further kill does not open a second window.
	/// </summary>
	private bool _isCounting = false;
	/// <summary>
	/// Set only by InnerCounter and never cleared; once true it also stops EnemyCnt from spawning
	/// replacements.
	/// </summary>
	private bool _isDone = false;
	#endregion

	public Mission_Type05 (int missionLevel)
		: base (missionLevel, 5)
	{

	}

	public override void StartMission ()
	{
		ChallengeManager.Instance._MissionManager.StartCoroutine (MissionPreLoad ());
	}

	private IEnumerator MissionPreLoad ()
	{
		ChallengeManager.Instance._MissionManager.UpdateMissionIndex ();
		// Shows zero because the window only starts at the first matching kill.
		ChallengeManager.Instance._MissionManager.UpdateMissionTime (0f);
		ChallengeManager.Instance._MissionManager.UpdateMissionInfo (70005, _monIndex, _cntCond, _timeCond);

		NGUIChallenge_MissionStart _MissionStart = GameNGUI.MissionStart (GameObject.Find ("mission_Panel"), 70005, _monIndex, _cntCond, _timeCond);

		yield return 0;
		GameManager.Instance._Player.StartJoint ();
		GameManager.Instance._EventManager.VisualizePillar (true);
		yield return 0;

		GameObject.Find ("skill_Widget").GetComponent<NGUIGame_SkillButton> ().SkillControl (true);

		yield return new WaitWhile (() => _MissionStart._isActive);

		BaseStart (true, true, true);

		InstantiateNeededEnemy ();

		ChallengeManager.Instance._MissionManager.StartCoroutine (MissionControl ());
		yield break;
	}

	private IEnumerator MissionControl ()
	{
		// No deadline here; all timing lives in InnerCounter, so without a finished streak the
		// mission ends only when _isPlaying turns false.
		yield return new WaitWhile (() => !_isDone && GameManager.Instance._isPlaying);

		if (_isDone) {
			ChallengeManager.Instance._MissionManager.EndMission (true);
		} else {
			ChallengeManager.Instance._MissionManager.EndMission (false);
		}

		BaseEnd ();

		yield break;
	}

	public override void EnemyCnt (string enemyName, bool isMut)
	{
		// Values 11 to 19 count only mutated kills (isMut true) and spawn index _monIndex minus
		// 11. Values 1 to 9 count only unmutated kills and spawn index _monIndex minus 1. For
		// example, 14 counts mutated rockWormHead kills and spawns index 3.
		switch (_monIndex) {
		case 19: 
			// The name must match exactly, including the "(Clone)" suffix Unity gives instantiated
			// objects by default.
			if (enemyName == "enemy2D_08_madDog(Clone)" && isMut) {
				// Raised before InnerCounter is started, so the kill that opens a window is that
				// window's first count.
				_enemyCnt++;

				ChallengeManager.Instance._MissionManager.UpdateMissionProgress (_enemyCnt, _cntCond);

				// StartCoroutine runs InnerCounter up to its first yield at once, so _isCounting
				// is already true when the next kill arrives.
				if (!_isCounting) {
					ChallengeManager.Instance._MissionManager.StartCoroutine (InnerCounter ());
				}

				// A replacement is spawned only while the streak is unfinished and at most
				// _cntCond enemies with this name are active. With _cntCond 5, five active gives
				// one more, and six gives none.
				if (_isDone == false && CondCounter (enemyName) <= _cntCond) {
					GameObject _Spawn = GameManager.Instance._EnemyManager.EnemySpawn (8);
					// The replacement is marked mutated so that killing it passes this case's
					// isMut test again.
					_Spawn.GetComponent<Enemy_Move> ()._isMut = true;
				}
			}

			break;
		case 18:
			if (enemyName == "enemy2D_07_raiden(Clone)" && isMut) {
				_enemyCnt++;

				ChallengeManager.Instance._MissionManager.UpdateMissionProgress (_enemyCnt, _cntCond);

				if (!_isCounting) {
					ChallengeManager.Instance._MissionManager.StartCoroutine (InnerCounter ());
				}

				if (_isDone == false && CondCounter (enemyName) <= _cntCond) {
					GameObject _Spawn = GameManager.Instance._EnemyManager.EnemySpawn (7);
					_Spawn.GetComponent<Enemy_Move> ()._isMut = true;
				}
			}

			break;
		case 17:
			if (enemyName == "enemy2D_06_carrier(Clone)" && isMut) {
				_enemyCnt++;

				ChallengeManager.Instance._MissionManager.UpdateMissionProgress (_enemyCnt, _cntCond);

				if (!_isCounting) {
					ChallengeManager.Instance._MissionManager.StartCoroutine (InnerCounter ());
				}

				if (_isDone == false && CondCounter (enemyName) <= _cntCond) {
					GameObject _Spawn = GameManager.Instance._EnemyManager.EnemySpawn (6);
					_Spawn.GetComponent<Enemy_Move> ()._isMut = true;
				}
			}

			break;
		case 16:
			if (enemyName == "enemy2D_05_valkyrie(Clone)" && isMut) {
				_enemyCnt++;

				ChallengeManager.Instance._MissionManager.UpdateMissionProgress (_enemyCnt, _cntCond);

				if (!_isCounting) {
					ChallengeManager.Instance._MissionManager.StartCoroutine (InnerCounter ());
				}

				if (_isDone == false && CondCounter (enemyName) <= _cntCond) {
					GameObject _Spawn = GameManager.Instance._EnemyManager.EnemySpawn (5);
					_Spawn.GetComponent<Enemy_Move> ()._isMut = true;
				}
			}

			break;
		case 15:
			if (enemyName == "enemy2D_04_wraith(Clone)" && isMut) {
				_enemyCnt++;

				ChallengeManager.Instance._MissionManager.UpdateMissionProgress (_enemyCnt, _cntCond);

				if (!_isCounting) {
					ChallengeManager.Instance._MissionManager.StartCoroutine (InnerCounter ());
				}

				if (_isDone == false && CondCounter (enemyName) <= _cntCond) {
					GameObject _Spawn = GameManager.Instance._EnemyManager.EnemySpawn (4);
					_Spawn.GetComponent<Enemy_Move> ()._isMut = true;
				}
			}

			break;
		case 14:
			if (enemyName == "enemy2D_03_rockWormHead(Clone)" && isMut) {
				_enemyCnt++;

				ChallengeManager.Instance._MissionManager.UpdateMissionProgress (_enemyCnt, _cntCond);

				if (!_isCounting) {
					ChallengeManager.Instance._MissionManager.StartCoroutine (InnerCounter ());
				}

				if (_isDone == false && CondCounter (enemyName) <= _cntCond) {
					GameObject _Spawn = GameManager.Instance._EnemyManager.EnemySpawn (3);
					_Spawn.GetComponent<Enemy_Move> ()._isMut = true;
				}
			}

			break;
		case 13:
			if (enemyName == "enemy2D_02_apache(Clone)" && isMut) {
				_enemyCnt++;

				ChallengeManager.Instance._MissionManager.UpdateMissionProgress (_enemyCnt, _cntCond);

				if (!_isCounting) {
					ChallengeManager.Instance._MissionManager.StartCoroutine (InnerCounter ());
				}

				if (_isDone == false && CondCounter (enemyName) <= _cntCond) {
					GameObject _Spawn = GameManager.Instance._EnemyManager.EnemySpawn (2);
					_Spawn.GetComponent<Enemy_Move> ()._isMut = true;
				}
			}

			break;
		case 12:
			if (enemyName == "enemy2D_01_blackEagle(Clone)" && isMut) {
				_enemyCnt++;

				ChallengeManager.Instance._MissionManager.UpdateMissionProgress (_enemyCnt, _cntCond);

				if (!_isCounting) {
					ChallengeManager.Instance._MissionManager.StartCoroutine (InnerCounter ());
				}

				if (_isDone == false && CondCounter (enemyName) <= _cntCond) {
					GameObject _Spawn = GameManager.Instance._EnemyManager.EnemySpawn (1);
					_Spawn.GetComponent<Enemy_Move> ()._isMut = true;
				}
			}

			break;
		case 11:
			if (enemyName == "enemy2D_00_tomcat(Clone)" && isMut) {
				_enemyCnt++;

				ChallengeManager.Instance._MissionManager.UpdateMissionProgress (_enemyCnt, _cntCond);

				if (!_isCounting) {
					ChallengeManager.Instance._MissionManager.StartCoroutine (InnerCounter ());
				}

				if (_isDone == false && CondCounter (enemyName) <= _cntCond) {
					GameObject _Spawn = GameManager.Instance._EnemyManager.EnemySpawn (0);
					_Spawn.GetComponent<Enemy_Move> ()._isMut = true;
				}
			}

			break;
		// These cases mirror the ones above for unmutated kills, and the replacement is not
		// marked.
		case 9: 
			// Mutated kills of this enemy are ignored here.
			if (enemyName == "enemy2D_08_madDog(Clone)" && !isMut) {
				_enemyCnt++;

				ChallengeManager.Instance._MissionManager.UpdateMissionProgress (_enemyCnt, _cntCond);

				if (!_isCounting) {
					ChallengeManager.Instance._MissionManager.StartCoroutine (InnerCounter ());
				}

				if (_isDone == false && CondCounter (enemyName) <= _cntCond) {
					GameManager.Instance._EnemyManager.EnemySpawn (8);
				}
			}

			break;
		case 8:
			if (enemyName == "enemy2D_07_raiden(Clone)" && !isMut) {
				_enemyCnt++;

				ChallengeManager.Instance._MissionManager.UpdateMissionProgress (_enemyCnt, _cntCond);

				if (!_isCounting) {
					ChallengeManager.Instance._MissionManager.StartCoroutine (InnerCounter ());
				}

				if (_isDone == false && CondCounter (enemyName) <= _cntCond) {
					GameManager.Instance._EnemyManager.EnemySpawn (7);
				}
			}

			break;
		case 7:
			if (enemyName == "enemy2D_06_carrier(Clone)" && !isMut) {
				_enemyCnt++;

				ChallengeManager.Instance._MissionManager.UpdateMissionProgress (_enemyCnt, _cntCond);

				if (!_isCounting) {
					ChallengeManager.Instance._MissionManager.StartCoroutine (InnerCounter ());
				}

				if (_isDone == false && CondCounter (enemyName) <= _cntCond) {
					GameManager.Instance._EnemyManager.EnemySpawn (6);
				}
			}

			break;
		case 6:
			if (enemyName == "enemy2D_05_valkyrie(Clone)" && !isMut) {
				_enemyCnt++;

				ChallengeManager.Instance._MissionManager.UpdateMissionProgress (_enemyCnt, _cntCond);

				if (!_isCounting) {
					ChallengeManager.Instance._MissionManager.StartCoroutine (InnerCounter ());
				}

				if (_isDone == false && CondCounter (enemyName) <= _cntCond) {
					GameManager.Instance._EnemyManager.EnemySpawn (5);
				}
			}

			break;
		case 5:
			if (enemyName == "enemy2D_04_wraith(Clone)" && !isMut) {
				_enemyCnt++;

				ChallengeManager.Instance._MissionManager.UpdateMissionProgress (_enemyCnt, _cntCond);

				if (!_isCounting) {
					ChallengeManager.Instance._MissionManager.StartCoroutine (InnerCounter ());
				}

				if (_isDone == false && CondCounter (enemyName) <= _cntCond) {
					GameManager.Instance._EnemyManager.EnemySpawn (4);
				}
			}

			break;
		case 4:
			if (enemyName == "enemy2D_03_rockWormHead(Clone)" && !isMut) {
				_enemyCnt++;

				ChallengeManager.Instance._MissionManager.UpdateMissionProgress (_enemyCnt, _cntCond);

				if (!_isCounting) {
					ChallengeManager.Instance._MissionManager.StartCoroutine (InnerCounter ());
				}

				if (_isDone == false && CondCounter (enemyName) <= _cntCond) {
					GameManager.Instance._EnemyManager.EnemySpawn (3);
				}
			}

			break;
		case 3:
			if (enemyName == "enemy2D_02_apache(Clone)" && !isMut) {
				_enemyCnt++;

				ChallengeManager.Instance._MissionManager.UpdateMissionProgress (_enemyCnt, _cntCond);

				if (!_isCounting) {
					ChallengeManager.Instance._MissionManager.StartCoroutine (InnerCounter ());
				}

				if (_isDone == false && CondCounter (enemyName) <= _cntCond) {
					GameManager.Instance._EnemyManager.EnemySpawn (2);
				}
			}

			break;
		case 2:
			if (enemyName == "enemy2D_01_blackEagle(Clone)" && !isMut) {
				_enemyCnt++;

				ChallengeManager.Instance._MissionManager.UpdateMissionProgress (_enemyCnt, _cntCond);

				if (!_isCounting) {
					ChallengeManager.Instance._MissionManager.StartCoroutine (InnerCounter ());
				}

				if (_isDone == false && CondCounter (enemyName) <= _cntCond) {
					GameManager.Instance._EnemyManager.EnemySpawn (1);
				}
			}

			break;
		case 1:
			if (enemyName == "enemy2D_00_tomcat(Clone)" && !isMut) {
				_enemyCnt++;

				ChallengeManager.Instance._MissionManager.UpdateMissionProgress (_enemyCnt, _cntCond);

				if (!_isCounting) {
					ChallengeManager.Instance._MissionManager.StartCoroutine (InnerCounter ());
				}

				if (_isDone == false && CondCounter (enemyName) <= _cntCond) {
					GameManager.Instance._EnemyManager.EnemySpawn (0);
				}
			}

			break;
		default:
			// Any other _monIndex, including 0 and 10, counts nothing, so the streak can never
			// finish.
			Debug.Log ("Wrong Index");
			break;
		}
	}

	private IEnumerator InnerCounter ()
	{
		_isCounting = true;

		// With _timeCond 30, a first kill at _timer 100 gives a deadline of 130. With _cntCond 5,
		// a fifth kill at 120 finishes the streak, while only three kills by 130 reset the count
		// to 0.
		float _finishTime = GameManager.Instance._timer + _timeCond;

		while (_finishTime - GameManager.Instance._timer > 0f) {
			ChallengeManager.Instance._MissionManager.UpdateMissionTime (_finishTime - GameManager.Instance._timer);

			// Checked after the deadline test, so the count must reach _cntCond on a pass that
			// still falls inside the window.
			if (_enemyCnt >= _cntCond) {
				_isDone = true;
				// Leaves _isCounting true, so no further window opens once the streak is done.
				yield break;
			}

			yield return Coroutine.WaitPause;
		}

		// Clearing the count means kills from an expired window never carry into the next one.
		_enemyCnt = 0;
		ChallengeManager.Instance._MissionManager.UpdateMissionProgress (_enemyCnt, _cntCond);
		ChallengeManager.Instance._MissionManager.UpdateMissionTime (0f);

		_isCounting = false;

		yield break;
	}

	/// <summary>
	/// Counts active enemies whose GameObject name equals enemyName; EnemyCnt compares the result
	/// with _cntCond to cap replacement spawns.
	/// </summary>
	private int CondCounter (string enemyName)
	{
		int _counter = 0;

		for (int i = 0; i < GameManager.Instance._EnemyManager._ActiveEnemyList.Count; i++) {
			if (GameManager.Instance._EnemyManager._ActiveEnemyList [i].name == enemyName) {
				_counter++;
			}
		}

		return _counter;
	}
}
