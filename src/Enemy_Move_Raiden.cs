/*
 * Spawns a Raiden enemy that fades in, then orbits and from time to time releases a pawn. Start
 * tints and scales the mutant or boss variant, fades every child sprite in with the collider off,
 * then runs CircularMove and InstantiatePawn side by side. InstantiatePawn stops movement through
 * the shared _isMoving flag while its pawn is alive, and the boss's ShootBullets reads that same
 * flag, so its volleys last as long as the Raiden stays stopped.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Util;

public class Enemy_Move_Raiden : Enemy_Move
{
	private GameObject _Pawn;
	private LineRenderer _Line;
	
	IEnumerator Start ()
	{
		_Pawn = Resources.Load<GameObject>("Prefabs/Enemies/Pawns/enemy2D_raidenPawn");
		_Line = GetComponent<LineRenderer>();
		_Line.sortingLayerName = "Other";
		_Line.sortingOrder = 1;
		_Line.enabled = false;
		
		// Override enemy speed based on level progress
		SpeedLevelCheck(Lib.Bal._easyRaiden, Lib.Bal._normalRaiden, Lib.Bal._hardRaiden);
		
		Collider2D _Collider = GetComponent<Collider2D> ();
		_Collider.enabled = false;
		
		SpriteRenderer[] _RendererArray = GetComponentsInChildren<SpriteRenderer>();
		Color _Color = _RendererArray[0].color;
		// _isMut is tested first, so an object flagged both mutant and boss gets the mutant tint
		// and none of the boss changes.
		if (_isMut)
		{
			_Color.r = 0.76f;
			_Color.g = 0.05f;
			_Color.b = 0.13f;
		}
		else if (_isBoss)
		{
			transform.localScale = (Vector2) transform.localScale * 1.5f;
			_Color.r = 0.9f;
			_Color.g = 0.25f;
			_Color.b = 0.9f;
			GameObject _Aura = NGUITools.AddChild(gameObject, Resources.Load<GameObject>("Prefabs/Enemies/bossAura_Sprite"));
			_Aura.transform.localScale = new Vector2(0.65f, 0.65f);

			GetComponent<Enemy_Control>()._health = 120;

			// Increase speed
			_defaultMoveSpeed = _defaultMoveSpeed * 1.2f;
			_currentMoveSpeed = _defaultMoveSpeed;
			_defaultTurnSpeed = _defaultTurnSpeed * 1.2f;
			_currentTurnSpeed = _defaultTurnSpeed;
		}
		
		// Outside the title scene alpha starts at zero and rises by Time.deltaTime per step, so
		// the fade takes about one second; at alpha 1 the loop is skipped.
		if (SceneManager.GetActiveScene().buildIndex != Lib.Scn._01Title)
			_Color.a = 0;
		while (_Color.a < 1)
		{
			_Color.a += Time.deltaTime * 1f;
			foreach (SpriteRenderer _Render in _RendererArray)
			{
				_Render.color = _Color;
			}
			yield return Coroutine.WaitPause;
		}
		
		_isMoving = true;
		_Collider.enabled = true;
		StartCoroutine(InstantiatePawn());
		StartCoroutine(CircularMove(1.5f, 3f));
	}

	IEnumerator InstantiatePawn()
	{
		int _layerMask = Lib.Layer._subPlayerLayer | Lib.Layer._wallLayer;
		yield return Coroutine.WaitForSecondsInPlay(3f);
		while (GameManager.Instance._Player)
		{
			Vector2 _Point = (GameManager.Instance._Player.transform.position - transform.position).normalized;
			// Two rays, starting one unit to the local left and right, must both hit something not
			// tagged Wall, so a pawn is released only when both sides have a clear path toward the
			// player.
			RaycastHit2D _Hit = Physics2D.Raycast(transform.position + transform.TransformDirection(Vector2.left), _Point, 100f, _layerMask);
			if (_Hit.collider && !_Hit.collider.CompareTag("Wall"))
			{
				_Hit = Physics2D.Raycast(transform.position + transform.TransformDirection(Vector2.right), _Point, 100f, _layerMask);
				if (_Hit.collider && !_Hit.collider.CompareTag("Wall"))
				{
					_isMoving = false;
					_Point = (GameManager.Instance._Player.transform.position - transform.position).normalized;
					// Atan2 gives radians from the x axis; 57.29578 converts to degrees, and
					// subtracting 90 points the local up axis at the player.
					float _rotation = Mathf.Atan2(_Point.y, _Point.x) * 57.29578f - 90f;
					float _rotTime = 0f;
					while (_rotTime < 1f)
					{
						_Rigidbody.rotation = Mathf.LerpAngle(_Rigidbody.rotation, _rotation, _rotTime);
						_rotTime += Time.fixedDeltaTime;
						yield return Coroutine.FixedUpdate;
					}
					
					// Instantiate additional raiden pawns for mut & boss raiden
					if (_isMut)
					{
						for (int i = 1; i < 3; i++)
						{
							Invoke("InstantiateExtraPawn", i * 0.5f);
						}
					}
					else if (_isBoss)
					{
						for (int i = 1; i < 3; i++)
						{
							Invoke("InstantiateExtraPawn", i * 0.5f);
						}
						ShootMissiles(6);
						StartCoroutine(ShootBullets(0.5f, 4));
					}
					
					GameObject _PawnClone = Instantiate(_Pawn, transform.position, transform.rotation);
					// Only this pawn is awaited; the extra pawns from Invoke can outlive it, and
					// Unity's null check on the destroyed clone ends the wait.
					yield return new WaitUntil(() => _PawnClone == null);
					
					_isMoving = true;
					yield return Coroutine.WaitForSecondsInPlay(5f);
				}
			}
			yield return Coroutine.WaitPause;
		}
	}

	void InstantiateExtraPawn()
	{
		Instantiate(_Pawn, transform.position, transform.rotation);
	}

	void ShootMissiles(int missilesCnt)
	{
		for (int i = 0; i < missilesCnt; i++)
		{
			// Spaces the missiles 15 degrees apart around the centre: for 6, offsets run from
			// -37.5 to 37.5, each added to a 180 degree turn.
			float _rotZ = (missilesCnt - 1) * -7.5f + i * 15f;
			CreateObject.EnemyProjectile(true, transform.position, Quaternion.Euler(transform.eulerAngles + new Vector3(0, 0, 180 + _rotZ)));
		}
	}

	IEnumerator ShootBullets(float reloadTime, int bulletsCnt)
	{
		float _rotation = 15f;
		while (!_isMoving)
		{
			for (int i = 0; i < bulletsCnt; i++)
			{
				// Centres each volley on the facing and widens the step every volley: with 4
				// bullets, -22.5, -7.5, 7.5, 22.5, then -45, -15, 15, 45.
				float _rotZ = (bulletsCnt - 1) * -(_rotation * 0.5f)  + i * _rotation;
				CreateObject.EnemyProjectile(false, transform.position, Quaternion.Euler(transform.eulerAngles + new Vector3(0, 0, _rotZ)));
			}
			_rotation += 15f;
			yield return Coroutine.WaitForSecondsInPlay(reloadTime);
		}
	}
}
