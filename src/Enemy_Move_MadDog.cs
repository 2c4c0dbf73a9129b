/*
 * Controls an enemy that turns in bursts and charges the player once per period when it has a
 * clear line within 10 units. CircularMove cuts the speed to a tenth, aims at the player and ramps
 * toward twice the old speed. A normal charge lasts 3 s. A mutant or boss charge lasts until
 * OnCollisionStay2D has counted three wall hits, re-aiming at the player on each hit when it can.
 * SpeedReCheck then restores the scene's base speeds. _isAttacking is shared by these methods and
 * also pauses the boss's forward shots from ShootBulletFwd.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Enemy_Move_MadDog : Enemy_Move
{
	/// <summary>
	/// True for the whole charge, including its ramp and end wait. It changes how walls are handled
	/// and pauses shooting.
	/// </summary>
	private bool _isAttacking;
	/// <summary>
	/// Wall hits counted during a mutant or boss charge; the charge ends at three.
	/// </summary>
	private int _collisionCnt;
	private float _attackTime = 3;

	private IEnumerator Start ()
	{
		SpeedLevelCheck (Lib.Bal._easyMadDog, Lib.Bal._normalMadDog, Lib.Bal._hardMadDog);
		Collider2D _Collider = this.GetComponent<Collider2D> ();
		_Collider.enabled = false;
		SpriteRenderer[] _RendererArray = this.GetComponentsInChildren<SpriteRenderer> ();
		Color _Color = _RendererArray [0].color;
		if (_isMut) {
			_Color.r = 0.76f;
			_Color.g = 0.05f;
			_Color.b = 0.13f;
		} else if (_isBoss) {
			this.transform.localScale = (Vector2)this.transform.localScale * 1.5f;
			_Color.r = 0.9f;
			_Color.g = 0.25f;
			_Color.b = 0.9f;
			GameObject _Aura = NGUITools.AddChild (this.gameObject, Resources.Load<GameObject> ("Prefabs/Enemies/bossAura_Sprite"));
			_Aura.transform.localScale = new Vector2 (0.65f, 0.65f);
			this.GetComponent<Enemy_Control> ()._health = 90;
			// SpeedReCheck applies the same 1.2 factor, so the boss bonus survives the speed reset
			// after a charge.
			_defaultMoveSpeed *= 1.2f;
			_currentMoveSpeed = _defaultMoveSpeed;
			_defaultTurnSpeed *= 1.2f;
			_currentTurnSpeed = _defaultTurnSpeed;
		}
		if (SceneManager.GetActiveScene ().buildIndex != Lib.Scn._01Title) {
			_Color.a = 0;
		}
		while (_Color.a < 1) {
			_Color.a += Time.deltaTime * 1;
			foreach (SpriteRenderer i_Renderer in _RendererArray) {
				i_Renderer.color = _Color;
			}
			yield return Coroutine.WaitPause;
		}
		_isMoving = true;
		_Collider.enabled = true;
		StartCoroutine (CircularMove ());
		if (SceneManager.GetActiveScene ().buildIndex == Lib.Scn._03ClassicPlay ||
		    SceneManager.GetActiveScene ().buildIndex == Lib.Scn._05ChallengePlay ||
		    SceneManager.GetActiveScene ().buildIndex == Lib.Scn._11TutorialPlay ||
		    SceneManager.GetActiveScene ().buildIndex == Lib.Scn._13InvasionPlay) {
			if (_isBoss) {
				StartCoroutine (ShootBulletFwd (0.2f));
			}
		}
		yield break;
	}

	private IEnumerator CircularMove ()
	{
		var _randomTime = Random.Range (1.5f, 3f);
		_direction = Util.Other.RandomSign;
		// A charge clears this, and it is set again only when the period ends, so there is at most
		// one charge per period.
		var _isAttackReady = true;
		int _layerMask = Lib.Layer._subPlayerLayer | Lib.Layer._wallLayer;
		while (true) {
			while (_randomTime > 0) {
				if (!GameManager._isPause) {
					_Rigidbody.rotation += _currentTurnSpeed * _direction * Time.fixedDeltaTime;
					if (_isAttackReady && GameManager.Instance._Player) {
						Vector2 _Point = (GameManager.Instance._Player.transform.position - transform.position).normalized;
						// The 10 unit ray covers the sub-player and wall layers, so it reports the
						// player only when no wall is nearer.
						RaycastHit2D _Hit = Physics2D.Raycast (transform.position, _Point,
							                    10f, _layerMask);
						if (_Hit.collider != null) {
							if (_Hit.collider.CompareTag ("Player")) {
								_isAttackReady = false;
								_isAttacking = true;
								// The target is twice the pre-charge speed. The speed then starts
								// at a tenth and climbs 8 per second: base 4 gives target 8 and
								// start 0.4, about 0.95 s to reach it.
								var _speed = _defaultMoveSpeed * 2;
								_defaultMoveSpeed *= 0.1f;
								_Point = (GameManager.Instance._Player.transform.position - transform.position).normalized;
								var _rotation = Mathf.Atan2 (_Point.y, _Point.x) * Mathf.Rad2Deg - 90;
								_Rigidbody.rotation = _rotation;
							
								if (_isMut || _isBoss) {
									_collisionCnt = 0;
									// The turning step above does not run during a charge, so the
									// heading changes only at walls.
									while (_collisionCnt < 3) {
										if (_defaultMoveSpeed < _speed) {
											_defaultMoveSpeed += 8 * Time.deltaTime;
										}
										yield return Coroutine.WaitPause;
									}
									yield return Coroutine.WaitForSecondsInPlay (1.5f, 3);
								} else {
									_attackTime = 3f;
									while (_attackTime > 0) {
										if (_defaultMoveSpeed < _speed) {
											_defaultMoveSpeed += 8 * Time.deltaTime;
										}
										_attackTime -= Time.deltaTime;
										yield return Coroutine.WaitPause;
									}
								}
								// Rebuilds the base speeds from the scene values, undoing both the
								// cut and the ramp.
								SpeedReCheck ();
								_isAttacking = false;
							}
						}
					}
					_randomTime -= Time.deltaTime;
				}
				yield return Coroutine.FixedUpdate;
			}
			_isAttackReady = true;
			_direction = Util.Other.RandomSign;
			// Later periods last 2 to 4 s, longer than the first, and follow straight on with no
			// pause.
			_randomTime = Random.Range (2f, 4f);
		}
	}

	void OnCollisionStay2D (Collision2D c2d_Col)
	{
		if (_collisionTimer <= 0 && c2d_Col.gameObject.CompareTag ("Wall")) {
			if (_isMut || _isBoss) {
				if (_isAttacking) {
					_collisionCnt++;
					if (GameManager.Instance._Player) {
						_Point = (GameManager.Instance._Player.transform.position - transform.position).normalized;
						// If the first hit on this 100 unit ray is the player, the enemy re-aims
						// at it. If a wall is nearer, it reflects; if nothing is hit, the heading
						// stays.
						RaycastHit2D _Hit = Physics2D.Raycast (transform.position, _Point,
							                    100, Lib.Layer._subPlayerLayer | Lib.Layer._wallLayer);
						if (_Hit.collider != null) {
							if (_Hit.collider.CompareTag ("Player")) {
								_Point = (GameManager.Instance._Player.transform.position - transform.position).normalized;
								_rotation = Mathf.Atan2 (_Point.y, _Point.x) * Mathf.Rad2Deg - 90;
								_Rigidbody.rotation = _rotation;
							} else {
								_Point = Vector3.Reflect (transform.up, c2d_Col.contacts [0].normal);
								_rotation = Mathf.Atan2 (_Point.y, _Point.x) * Mathf.Rad2Deg - 90;
								_Rigidbody.rotation = _rotation;
							}
						}
					} else {
						// With no player left there is no target, so the count is forced to three
						// to end the charge.
						_collisionCnt = 3;
					}
				} else {
					_Point = Vector3.Reflect (transform.up, c2d_Col.contacts [0].normal);
					_rotation = Mathf.Atan2 (_Point.y, _Point.x) * Mathf.Rad2Deg - 90;
					_Rigidbody.rotation = _rotation;
				}
			} else {
				_Point = Vector3.Reflect (transform.up, c2d_Col.contacts [0].normal);
				_rotation = Mathf.Atan2 (_Point.y, _Point.x) * Mathf.Rad2Deg - 90;
				_Rigidbody.rotation = _rotation;
			}
			// Every accepted wall contact flips the turn direction, whether charging or not.
			_direction = -_direction;
			_collisionTimer = 0.5f;
		}
	}

	protected void SpeedReCheck ()
	{
		// Sets base speeds from _moveSpeed and _turnSpeed times a per-scene factor; the current
		// speeds are not changed here.
		if (SceneManager.GetActiveScene ().buildIndex == Lib.Scn._03ClassicPlay) {
			switch (ClassicManager._level) {
			case 0:
				_defaultMoveSpeed = _moveSpeed * Lib.Bal._easyMadDog;
				_defaultTurnSpeed = _turnSpeed * Lib.Bal._easyMadDog;
				break;
			case 1:
				_defaultMoveSpeed = _moveSpeed * Lib.Bal._normalMadDog;
				_defaultTurnSpeed = _turnSpeed * Lib.Bal._normalMadDog;
				break;
			case 2:
				_defaultMoveSpeed = _moveSpeed * Lib.Bal._hardMadDog;
				_defaultTurnSpeed = _turnSpeed * Lib.Bal._hardMadDog;
				break;
			// A Classic level outside 0 to 2 returns early, leaving the speeds as they are and
			// skipping the boss factor.
			default:
				return;
			}
		} else if (SceneManager.GetActiveScene ().buildIndex == Lib.Scn._05ChallengePlay) {
			_defaultMoveSpeed = _moveSpeed * ChallengeManager_Mission.EnemySpeed;
			_defaultTurnSpeed = _turnSpeed * ChallengeManager_Mission.EnemySpeed;
		} else if (SceneManager.GetActiveScene ().buildIndex == Lib.Scn._11TutorialPlay) {
			_defaultMoveSpeed = _moveSpeed * 0.7f;
			_defaultTurnSpeed = _turnSpeed * 0.7f;
		} else if (SceneManager.GetActiveScene ().buildIndex == Lib.Scn._13InvasionPlay) {
			_defaultMoveSpeed = _moveSpeed * InvasionManager.Instance._SectionManager._monSpd;
			_defaultTurnSpeed = _turnSpeed * InvasionManager.Instance._SectionManager._monSpd;
		} else {
			_defaultMoveSpeed = _moveSpeed * 1f;
			_defaultTurnSpeed = _turnSpeed * 1f;
		}
		if (_isBoss) {
			_defaultMoveSpeed *= 1.2f;
			_defaultTurnSpeed *= 1.2f;
		}
	}

	private IEnumerator ShootBulletFwd (float reloadTime)
	{
		yield return Coroutine.WaitForSecondsInPlay (reloadTime);
		// Fires only while a player exists, waiting reloadTime between shots. During a charge the
		// loop idles until _isAttacking clears.
		while (GameManager.Instance._Player) {
			while (!_isAttacking) {
				Util.CreateObject.EnemyProjectile (false, (Vector2)transform.position, transform.rotation);
				yield return Coroutine.WaitForSecondsInPlay (reloadTime);
			}
			yield return Coroutine.WaitPause;
		}
	}
}
