/*
 * Drives a turning enemy that fades in and then spins in place in timed bursts. It reacts when a
 * ray cast ahead of it finds the player. Start applies the mutant or boss look and stats and fades
 * every child sprite in with the collider off; only after that does it enable movement and
 * collision. In the four play scenes it launches one of two routines: CircularMove, which holds
 * its heading while the player is in line, or AggressiveMove, which swings toward the player for
 * up to two seconds. Wall contact in OnCollisionStay2D reflects the heading and clears the
 * aggressive state that AggressiveMove tests.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Enemy_Move_BlackEagle : Enemy_Move
{
	/// <summary>
	/// Set when AggressiveMove starts tracking the player. A wall bounce clears it, which ends
	/// tracking early, and so does the end of each turning period.
	/// </summary>
	private bool _isAggressive;

	private IEnumerator Start ()
	{
		SpeedLevelCheck (Lib.Bal._easyBlackEagle, Lib.Bal._normalBlackEagle, Lib.Bal._hardBlackEagle);
		Collider2D _Collider = this.GetComponent<Collider2D> ();
		_Collider.enabled = false;
		SpriteRenderer[] _RendererArray = this.GetComponentsInChildren<SpriteRenderer> ();
		// Only the first renderer's colour is read. The tinted copy is then written to every child
		// renderer, so all parts share one colour.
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
			this.GetComponent<Enemy_Control> ()._health = 80;
			_defaultMoveSpeed *= 1.5f;
			_currentMoveSpeed = _defaultMoveSpeed;
			_defaultTurnSpeed *= 1.25f;
			_currentTurnSpeed = _defaultTurnSpeed;
		}
		// Outside the title scene the enemy starts invisible. On the title scene the alpha stays
		// as read, so an already opaque sprite skips the fade.
		if (SceneManager.GetActiveScene ().buildIndex != Lib.Scn._01Title) {
			_Color.a = 0;
		}
		while (_Color.a < 1) {
			// Alpha rises by deltaTime per step, so a fade from 0 takes about one second, e.g. 60
			// steps of 1/60 s.
			_Color.a += Time.deltaTime * 1;
			foreach (SpriteRenderer i_Renderer in _RendererArray) {
				i_Renderer.color = _Color;
			}
			yield return Coroutine.WaitPause;
		}
		_isMoving = true;
		_Collider.enabled = true;
		// Outside these play scenes the enemy becomes solid, but no turning coroutine is started.
		if (SceneManager.GetActiveScene ().buildIndex == Lib.Scn._03ClassicPlay ||
		    SceneManager.GetActiveScene ().buildIndex == Lib.Scn._05ChallengePlay ||
		    SceneManager.GetActiveScene ().buildIndex == Lib.Scn._11TutorialPlay ||
		    SceneManager.GetActiveScene ().buildIndex == Lib.Scn._13InvasionPlay) {
			if (_isMut) {
				StartCoroutine (AggressiveMove ());
			} else if (_isBoss) {
				StartCoroutine (CircularMove ());
			} else {
				StartCoroutine (CircularMove ());
			}
		}
		yield break;
	}

	private IEnumerator CircularMove ()
	{
		_direction = Util.Other.RandomSign;
		var _randomTime = Random.Range (1.5f, 3f);
		int i_layerMask = Lib.Layer._subPlayerLayer | Lib.Layer._wallLayer;
		while (true) {
			while (_randomTime > 0) {
				if (!GameManager._isPause) {
					_Rigidbody.rotation += _currentTurnSpeed * _direction * Time.fixedDeltaTime;
					// The ray starts one unit ahead along the facing and reaches 100 units. Only
					// the sub-player and wall layers count, so a wall in front hides the player.
					RaycastHit2D _Hit = Physics2D.Raycast (transform.position + transform.TransformDirection (Vector2.up),
						                    transform.TransformDirection (Vector2.up),
						                    100f, i_layerMask);
					if (_Hit.collider != null) {
						if (_Hit.collider.CompareTag ("Player")) {
							// Seeing the player holds the current heading for 1.5 s; that wait is
							// not taken off _randomTime.
							yield return StartCoroutine (Coroutine.WaitForSecondsInPlay (1.5f));
						}
					}
					_randomTime -= Time.deltaTime;
				}
				yield return Coroutine.FixedUpdate;
			}
			// Each period ends with a new random turn direction and length, followed by a 1 s
			// stop.
			_direction = Util.Other.RandomSign;
			_randomTime = Random.Range (1.5f, 3f);
			yield return Coroutine.WaitForSecondsInPlay (1f);
		}
	}

	private IEnumerator AggressiveMove ()
	{
		_direction = Util.Other.RandomSign;
		var _randomTime = Random.Range (1.5f, 3f);
		int i_layerMask = Lib.Layer._subPlayerLayer | Lib.Layer._wallLayer;
		while (true) {
			while (_randomTime > 0) {
				if (!GameManager._isPause) {
					_Rigidbody.rotation += _currentTurnSpeed * _direction * Time.fixedDeltaTime;
					if (!_isAggressive) {
						RaycastHit2D _Hit = Physics2D.Raycast (transform.position + transform.TransformDirection (Vector2.up),
							                    transform.TransformDirection (Vector2.up),
							                    100f, i_layerMask);
						if (_Hit.collider != null) {
							if (_Hit.collider.CompareTag ("Player")) {
								_isAggressive = true;
							
								var _aggressiveTimer = 2f;
								// Tracking lasts up to 2 s, e.g. 100 steps at a 0.02 s fixed step.
								// It stops early if a wall bounce clears _isAggressive or the
								// player is gone.
								while (_aggressiveTimer > 0 && _isAggressive && GameManager.Instance._Player != null) {
									if (!GameManager._isPause) {
										// _Point runs from the player to this enemy. Adding 90
										// degrees to its angle makes the local up axis point back
										// at the player, and LerpAngle eases toward that angle by
										// turn speed times the step.
										Vector2 _Point = transform.position - GameManager.Instance._Player.transform.position;
										float _rotation = Mathf.Atan2 (_Point.y, _Point.x) * Mathf.Rad2Deg + 90;
										_Rigidbody.rotation = Mathf.LerpAngle (_Rigidbody.rotation, _rotation,
											_currentTurnSpeed * Time.fixedDeltaTime);
										_aggressiveTimer -= Time.fixedDeltaTime;
									}
									yield return Coroutine.FixedUpdate;
								}
							}
						}
					}
					_randomTime -= Time.deltaTime;
				}
				yield return Coroutine.FixedUpdate;
			}
			_direction = Util.Other.RandomSign;
			_isAggressive = false;
			_randomTime = Random.Range (1.5f, 3f);
			yield return Coroutine.WaitForSecondsInPlay (1f);
		}
	}

	void OnCollisionStay2D (Collision2D c2d_Col)
	{
		if (_collisionTimer <= 0 && c2d_Col.gameObject.CompareTag ("Wall")) {
			// Reflects the facing off the first contact normal, and subtracting 90 degrees gives a
			// rotation whose up axis follows the result. For example, facing (1,0) against normal
			// (-1,0) reflects to (-1,0): 180 degrees, so rotation 90.
			_Point = Vector3.Reflect (transform.up, c2d_Col.contacts [0].normal);
			_rotation = Mathf.Atan2 (_Point.y, _Point.x) * Mathf.Rad2Deg - 90;
			_Rigidbody.rotation = _rotation;
			_direction = -_direction;
			_isAggressive = false;
			// While _collisionTimer stays above zero, further contact frames are ignored.
			_collisionTimer = 0.5f;
		}
	}
}
