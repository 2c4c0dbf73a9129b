/*
 * Controls a pawn released by a carrier. It appears on the carrier, fades in, then turns in bursts
 * until its forward ray lines up with the carrier. Start adds it to the carrier's _pawnCnt and
 * OnDestroy removes it, so the carrier's spawn cap follows the live pawns. CircularMove runs only
 * while the carrier exists and destroys the pawn shortly after the carrier is gone. On wall
 * contact the pawn steers straight back to the carrier when the line to it is clear, and otherwise
 * reflects.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Enemy_Move_CarrierPawn : Enemy_Move
{
	[HideInInspector] public Enemy_Move_Carrier
		_Carrier;

	private int _layerMask;
	private RaycastHit2D _Hit;

	private IEnumerator Start ()
	{
		// A pawn without a carrier keeps its own placement and is not counted.
		if (_Carrier != null) {
			_Carrier._pawnCnt++;
			this.transform.position = _Carrier.transform.position;
			// A random heading in -180..180 degrees spreads out pawns leaving the same point.
			this.transform.rotation = Quaternion.Euler (0f, 0f, Random.Range (-180f, 180f));
		}
		SpeedLevelCheck (Lib.Bal._easyCarrierPawn, Lib.Bal._normalCarrierPawn, Lib.Bal._hardCarrierPawn);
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
			this.GetComponent<Enemy_Control> ()._health = 20;
		}
		// Unlike the other enemies, pawns always fade in from zero, including on the title scene.
		_Color.a = 0;
		while (_Color.a < 1f) {
			_Color.a += Time.deltaTime * 1f;
			foreach (SpriteRenderer i_Renderer in _RendererArray) {
				i_Renderer.color = _Color;
			}
			yield return Coroutine.WaitPause;
		}
		_isMoving = true;
		_Collider.enabled = true;

		if (SceneManager.GetActiveScene ().buildIndex == Lib.Scn._03ClassicPlay ||
		    SceneManager.GetActiveScene ().buildIndex == Lib.Scn._05ChallengePlay ||
		    SceneManager.GetActiveScene ().buildIndex == Lib.Scn._11TutorialPlay ||
		    SceneManager.GetActiveScene ().buildIndex == Lib.Scn._13InvasionPlay) {
			// Mutant and boss pawns also shoot in the play scenes; the two calls differ only in
			// their last argument.
			if (_isMut) {
				Enemy_Action _Action =	gameObject.AddComponent<Enemy_Action> ();
				_Action.StartCoroutine (_Action.ShootBulletFwd (20, 1, 5));
			} else if (_isBoss) {
				Enemy_Action _Action = gameObject.AddComponent<Enemy_Action> ();
				_Action.StartCoroutine (_Action.ShootBulletFwd (20, 1, 3));
			}
		}
		// Turning starts in every scene, outside the play-scene check.
		StartCoroutine (CircularMove ());
		yield break;
	}

	private IEnumerator CircularMove ()
	{
		_direction = Util.Other.RandomSign;
		float _randomTime = Random.Range (1.5f, 3f);
		bool _isAligned = false;
		// Unity's null comparison becomes true once the carrier is destroyed, which ends this
		// loop.
		while (_Carrier != null) {
			while (_randomTime > 0 && !_isAligned) {
				if (!GameManager._isPause) {
					_Rigidbody.rotation += _currentTurnSpeed * _direction * Time.fixedDeltaTime;
					if (_Carrier != null) {
						RaycastHit2D _Hit = Physics2D.Raycast (transform.position + transform.TransformDirection (Vector2.up),
							                    transform.TransformDirection (Vector2.up),
							                    100f, Lib.Layer._enemyLayer);
						if (_Hit.collider != null) {
							// A hit on the carrier's own object holds for 1 s and then ends the
							// current period, because the inner loop also tests _isAligned.
							if (_Hit.collider.gameObject == _Carrier.gameObject) {
								_isAligned = true;
								yield return StartCoroutine (Coroutine.WaitForSecondsInPlay (1f));
							}
						}
					}
					// This loop counts down by the fixed step, while the other enemies subtract
					// deltaTime.
					_randomTime -= Time.fixedDeltaTime;
				}
				yield return Coroutine.FixedUpdate;
			}
			_direction = Util.Other.RandomSign;
			_isAligned = false;
			_randomTime = Random.Range (1.5f, 3f);
			yield return StartCoroutine (Coroutine.WaitForSecondsInPlay (0.5f));
		}
		// Reached only after the carrier is gone: the pawn waits, then destroys itself.
		yield return StartCoroutine (Coroutine.WaitForSecondsInPlay (0.5f, 1));
		this.GetComponent<Enemy_Control> ().EnemyDestroy ();
		yield break;
	}

	void OnCollisionStay2D (Collision2D collider)
	{
		if (_collisionTimer <= 0 && collider.gameObject.CompareTag ("Wall")) {
			if (_Carrier != null) {
				_Point = (_Carrier.transform.position - transform.position).normalized;
				_layerMask = Lib.Layer._wallLayer | Lib.Layer._enemyLayer;
				// Casts from one unit toward the carrier. If the first wall or enemy hit is the
				// carrier itself, the path is clear, and the pawn faces it directly without
				// flipping its turn direction.
				_Hit = Physics2D.Raycast (transform.position + (Vector3)_Point, _Point, 100, _layerMask);
				if (_Hit.collider != null && _Hit.collider.gameObject == _Carrier.gameObject) {
					_rotation = Mathf.Atan2 (_Point.y, _Point.x) * Mathf.Rad2Deg - 90;
					_Rigidbody.rotation = _rotation;
				} else {
					_Point = Vector3.Reflect (transform.up, collider.contacts [0].normal);
					_rotation = Mathf.Atan2 (_Point.y, _Point.x) * Mathf.Rad2Deg - 90;
					_Rigidbody.rotation = _rotation;
					_direction = -_direction;
				}
			} else {
				_Point = Vector3.Reflect (transform.up, collider.contacts [0].normal);
				_rotation = Mathf.Atan2 (_Point.y, _Point.x) * Mathf.Rad2Deg - 90;
				_Rigidbody.rotation = _rotation;
				_direction = -_direction;
			}
			_collisionTimer = 0.5f;
		}
	}

	void OnDestroy ()
	{
		if (_Carrier != null) {
			// Keeps the carrier's count matching the live pawns, so its spawn loop can resume.
			_Carrier._pawnCnt--;
		}
	}
}
