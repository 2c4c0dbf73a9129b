/*
 * Base movement for enemies. Awake parents each enemy and, outside the title scene, adds it to the
 * enemy manager's active list; EnemyDestroy removes it again. Subclasses call SpeedLevelCheck to
 * set speeds for the current scene, then set _isMoving and may start CircularMove to steer. Update
 * eases the current speeds toward 10% of their defaults while the manager's slow flag is set, and
 * back to the defaults otherwise. FixedUpdate moves the body along local up, or toward
 * _pulledOrigin while pulled, and wall contacts reflect the heading.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Enemy_Move : MonoBehaviour
{
	public float _moveSpeed, _turnSpeed;
	public bool _isMut, _isBoss;
	[HideInInspector] public bool _isSlow;

	/// <summary>
	/// The defaults are _moveSpeed and _turnSpeed scaled by SpeedLevelCheck. The current values are
	/// what movement uses, and Update eases them.
	/// </summary>
	protected float _defaultMoveSpeed, _defaultTurnSpeed, _currentMoveSpeed, _currentTurnSpeed;
	/// <summary>
	/// _direction multiplies the turn rate in CircularMove, and each wall bounce negates it.
	/// </summary>
	protected int _direction;

	protected bool _isMoving;
	protected Rigidbody2D _Rigidbody;

	public bool _isPulled;
	public Vector2 _pulledOrigin;

	/// <summary>
	/// _collisionTimer is the cooldown after a wall bounce; it counts down only while _isMoving.
	/// </summary>
	protected Vector2 _Point; protected float _rotation; protected float _collisionTimer;



	private void Awake ()
	{
		_Rigidbody = GetComponent <Rigidbody2D> ();
		_Rigidbody.freezeRotation = true;
		// On the title scene, enemies are scattered within 20 units of the origin with a random
		// heading and are never registered with GameManager.
		if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._01Title) 
		{
			transform.parent = GameObject.Find ("enemyContainer").transform;

			transform.position = Random.insideUnitCircle * 20f;
			_Rigidbody.rotation = Random.Range (-180f, 180f);
		} 
		else 
		{
			transform.parent = GameManager.Instance._EnemyManager._EnemyStorage.transform;
			GameManager.Instance._EnemyManager._ActiveEnemyList.Add(this);
		}
	}

	private void Update ()
	{
		if (_isMoving)
			if (_collisionTimer > 0f) _collisionTimer -= Time.deltaTime;
			
		if (SceneManager.GetActiveScene ().buildIndex != Lib.Scn._01Title)
		{
			if (GameManager.Instance._EnemyManager._isSlow == true) 
			{
				if (_currentMoveSpeed > (_defaultMoveSpeed * 0.1f)) 
				{
					// Speed falls by twice the default per second, so from full speed it reaches
					// the 10% floor in about 0.45 s and is then clamped there.
					_currentMoveSpeed -= (_defaultMoveSpeed * 2f) * Time.deltaTime;
				}
				else if (_currentMoveSpeed < (_defaultMoveSpeed * 0.1f)) 
				{
					_currentMoveSpeed = _defaultMoveSpeed * 0.1f;
				}

				if (_currentTurnSpeed > (_defaultTurnSpeed * 0.1f)) 
				{
					_currentTurnSpeed -= (_defaultTurnSpeed * 2f) * Time.deltaTime;
				}
				else if (_currentTurnSpeed < (_defaultTurnSpeed * 0.1f)) 
				{
					_currentTurnSpeed = _defaultTurnSpeed * 0.1f;
				}
			} 
			else 
			{
				if (_currentMoveSpeed < _defaultMoveSpeed) 
				{
					// Speed recovers at the same rate, taking about 0.45 s to climb from the floor
					// back to the default, and is then clamped.
					_currentMoveSpeed += (_defaultMoveSpeed * 2f) * Time.deltaTime;
				}
				else if (_currentMoveSpeed > _defaultMoveSpeed) 
				{
					_currentMoveSpeed = _defaultMoveSpeed;
				}

				if (_currentTurnSpeed < _defaultTurnSpeed) 
				{
					_currentTurnSpeed += (_defaultTurnSpeed * 2f) * Time.deltaTime;
				}
				else if (_currentTurnSpeed > _defaultTurnSpeed) 
				{
					_currentTurnSpeed = _defaultTurnSpeed;
				}
			}
		}
	}

	private void FixedUpdate ()
	{
		if (GameManager._isPause == false)
			if (_isMoving)
			{
				if (_isPulled == true) 
				{
					_Point = (_pulledOrigin - (Vector2)transform.position).normalized;
					// While pulled, the enemy moves toward _pulledOrigin at a fixed 5 units per
					// second, ignoring its own speed and the slow effect.
					_Rigidbody.MovePosition ((Vector2)transform.position + _Point * 5f * Time.fixedDeltaTime);
				}
				else
					_Rigidbody.MovePosition((Vector2)transform.position + (Vector2)transform.up * _currentMoveSpeed * Time.fixedDeltaTime);
			}
	}

	private void OnCollisionStay2D (Collision2D collider) 
	{
		if (_collisionTimer <= 0f) 
		{
			if (collider.gameObject.CompareTag ("Wall")) 
			{
				// vector reflect (start)
				_Point = (Vector2) Vector3.Reflect (transform.up, collider.contacts [0].normal);
				_rotation = Mathf.Atan2 (_Point.y, _Point.x) * Mathf.Rad2Deg - 90f;
				// vector reflect (end)

				// setting enemy vector
				_Rigidbody.rotation = _rotation;

				_direction = -_direction;

				// The 0.5 s cooldown stops an ongoing contact from reflecting the heading again on
				// every physics step.
				_collisionTimer = 0.5f;
			}
		}
	}

	/// <summary>
	/// Turns at _currentTurnSpeed degrees per second in one direction for a random span between
	/// minTime and maxTime, then picks a new direction and span. The span runs down only while the
	/// game is unpaused and _isMoving is set, so a spawn fade-in does not use it up.
	/// </summary>
	protected IEnumerator CircularMove (float minTime, float maxTime)
	{
		_direction = Util.Other.RandomSign;
		float _randomTime = Random.Range (minTime, maxTime);

		while (true)
		{
			if (GameManager._isPause == false)
			{
				while (_randomTime > 0f)
				{
					if (GameManager._isPause == false) 
					{
						if (_isMoving) 
						{
							_Rigidbody.rotation += _currentTurnSpeed * _direction * Time.fixedDeltaTime;
							_randomTime -= Time.fixedDeltaTime;
						}
					}
					
					yield return Coroutine.FixedUpdate;
				}

				_direction = Util.Other.RandomSign;
				_randomTime = Random.Range (minTime, maxTime);
			}

			yield return Coroutine.FixedUpdate;
		}
	}

	/// <summary>
	/// Picks a speed multiplier by scene. The classic scene uses the percentage for
	/// ClassicManager._level and leaves the defaults unchanged if that level matches no case.
	/// Challenge, tutorial (0.7) and invasion scenes use their own values, and any other scene uses
	/// proPercent. Current speeds are then reset to the new defaults.
	/// </summary>
	protected void SpeedLevelCheck(float normalPercent, float hardPercent, float proPercent) 
	{
		if (SceneManager.GetActiveScene ().buildIndex == Lib.Scn._03ClassicPlay) 
		{
			switch (ClassicManager._level) 
			{
			case (int)ClassicManager.Level.normal:
				_defaultMoveSpeed = _moveSpeed * normalPercent;
				_defaultTurnSpeed = _turnSpeed * normalPercent;
				break;
			case (int)ClassicManager.Level.hard:
				_defaultMoveSpeed = _moveSpeed * hardPercent;
				_defaultTurnSpeed = _turnSpeed * hardPercent;
				break;
			case (int)ClassicManager.Level.pro:
				_defaultMoveSpeed = _moveSpeed * proPercent;
				_defaultTurnSpeed = _turnSpeed * proPercent;
				break;
			}
		} 
		else if (SceneManager.GetActiveScene ().buildIndex == Lib.Scn._05ChallengePlay) 
		{
			_defaultMoveSpeed = _moveSpeed * ChallengeManager_Mission.EnemySpeed;
			_defaultTurnSpeed = _turnSpeed * ChallengeManager_Mission.EnemySpeed;
		}
		else if (SceneManager.GetActiveScene ().buildIndex == Lib.Scn._11TutorialPlay) 
		{
			_defaultMoveSpeed = _moveSpeed * 0.7f;
			_defaultTurnSpeed = _turnSpeed * 0.7f;
		}
		else if (SceneManager.GetActiveScene ().buildIndex == Lib.Scn._13InvasionPlay) 
		{
			_defaultMoveSpeed = _moveSpeed * InvasionManager.Instance._SectionManager._monSpd;
			_defaultTurnSpeed = _turnSpeed * InvasionManager.Instance._SectionManager._monSpd;
		}
		else 
		{
			_defaultMoveSpeed = _moveSpeed * proPercent;
			_defaultTurnSpeed = _turnSpeed * proPercent;
		}

		_currentMoveSpeed = _defaultMoveSpeed;
		_currentTurnSpeed = _defaultTurnSpeed;
	}

	/// <summary>
	/// Spawns the destruction effect at twice the X scale, removes this enemy from the active list
	/// and destroys its object.
	/// </summary>
	public void EnemyDestroy () 
	{
		Util.CreateObject.EnemyDestroy (transform.position, transform.localScale.x * 2f);

		GameManager.Instance._EnemyManager._ActiveEnemyList.Remove (this);

		Destroy (gameObject);
	}
}
