/*
 * Moves a pooled enemy shot forward each physics step, optionally steering it toward the player,
 * and returns it to the pool when its health runs out, it hits a wall or an EMP, or a scene rule
 * removes it. OnEnable sets the speeds for the current scene and difficulty, resets health and
 * registers the shot in the enemy manager's active list. DestroyProjectile undoes that
 * registration, ends the trail, awards score when asked and deactivates the object, after which
 * OnDisable clears its transform. Update eases the current speeds toward a slowed or a normal
 * target and applies the blast damage that OnTriggerStay2D flags.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Enemy_Projectile : MonoBehaviour
{
	// --> Variables <-- //

	// Movement
	public float _moveSpeed;						// Speed
	public float _turnSpeed;						// Rotation
	/// <summary>
	/// When set, FixedUpdate turns the shot toward the player, PerSceneWrap awards 2 points instead
	/// of 1, and SetTrail passes 2 instead of 1.
	/// </summary>
	public bool _isMissile;                         // Missile Mode

	// Detect
	private float _health;							// Self Destroy
	/// <summary>
	/// Guards DestroyProjectile so a shot is scored, removed from the active list and deactivated
	/// once per enable; OnEnable sets it back to true.
	/// </summary>
	private bool _isActive = true;						// isDestroy?
	/// <summary>
	/// Set by OnTriggerStay2D and cleared by the next Update that applies damage, so blast damage
	/// only accrues while the overlap keeps being reported.
	/// </summary>
	private bool _inBlast;							// EMP Check

	// Default
	private float _defaultMoveSpeed;				// Default Speed
	/// <summary>
	/// Scene- and difficulty-scaled targets from SpeedLevelCheck; the current values ease toward
	/// these, or toward a tenth of them while slowed.
	/// </summary>
	private float _defaultTurnSpeed;						// Default Rotation

	// Current
	private float _currentMoveSpeed;				// Current Speed
	private float _currentTurnSpeed;						// Current Rotation

	// Basic
	private Obj_Trail _Trail;						// Render Script
	private Rigidbody2D _Rigidbody;					// Rigidbody

	// Missile Mode
	private Vector2 _Point;							// Move Target
	private float _rotation;						// Move Rotation

	// --> Functions <-- //

	// Init

	private void Awake()
	{
		// Basic
		_Rigidbody = GetComponent<Rigidbody2D>();
	}

	// Pool

	private void OnEnable()
	{
		// Passes the easy, normal and hard balance factors into the parameters named normal, hard
		// and pro, so for example Classic level 0 uses the easy factor.
		SpeedLevelCheck (Lib.Bal._easyProjectile, Lib.Bal._normalProjectile, Lib.Bal._hardProjectile);

		GameManager.Instance._EnemyManager._ActiveProjectileList.Add(this);		// Add ActiveList

		_isActive = true;
		_inBlast = false;

		// Every enable starts at 3 health; each Player or Bomb contact takes Lib.Bal._bombDamage
		// off it.
		_health = 3f;
	}

	/// <summary>
	/// Takes a trail from the pool at the current position and binds it to this object.
	/// DestroyProjectile writes to _Trail, so this must have been called before the shot can be
	/// destroyed.
	/// </summary>
	public void SetTrail()
	{
		_Trail = GameManager.Instance._PoolManager.PooledTrail (this.transform.position);

		if(_isMissile)
			_Trail.Trail (this.gameObject, 2);
		else
			_Trail.Trail (this.gameObject, 1);
	}

    // Active Update : Basic Move & Destroy Check

    private void Update()
    {
        // Basic

        if (!GameManager._isPause && _isActive)
        {
            if(_inBlast)
            {
				// Damage scales with frame time, so a shot inside a blast loses
				// Lib.Bal._blastDamage health per second; clearing the flag stops the damage once
				// OnTriggerStay2D stops setting it.
				_health -= Lib.Bal._blastDamage * Time.deltaTime;
                _inBlast = false;
            }

			if (_health <= 0 && GameManager.Instance._isPlaying)
				DestroyProjectile (true);
        }

		if (GameManager.Instance._EnemyManager._isSlow)
		{
			// While slowed, speed drops by twice its default per second until it is at or under a
			// tenth, then it is clamped up to exactly a tenth: a default of 10 falls by 20 per
			// second and settles at 1 after about 0.45 s.
			if (_currentMoveSpeed > _defaultMoveSpeed * 0.1f)
				_currentMoveSpeed -= _defaultMoveSpeed * 2 * Time.deltaTime;
			else if (_currentMoveSpeed < _defaultMoveSpeed * 0.1f)
				_currentMoveSpeed = _defaultMoveSpeed * 0.1f;

			if (_currentTurnSpeed > _defaultTurnSpeed * 0.1f)
				_currentTurnSpeed -= _defaultTurnSpeed * 2 * Time.deltaTime;
			else if (_currentTurnSpeed < _defaultTurnSpeed * 0.1f)
				_currentTurnSpeed = _defaultTurnSpeed * 0.1f;
		}
		else
		{
			// Recovery climbs at twice the default per second and clamps any overshoot on the next
			// frame, so going from 1 back to 10 takes about 0.45 s.
			if (_currentMoveSpeed < _defaultMoveSpeed)
				_currentMoveSpeed += _defaultMoveSpeed * 2 * Time.deltaTime;
			else if (_currentMoveSpeed > _defaultMoveSpeed)
				_currentMoveSpeed = _defaultMoveSpeed;

			if (_currentTurnSpeed < _defaultTurnSpeed)
				_currentTurnSpeed += _defaultTurnSpeed * 2 * Time.deltaTime;
			else if (_currentTurnSpeed > _defaultTurnSpeed)
				_currentTurnSpeed = _defaultTurnSpeed;
		}

		switch (SceneManager.GetActiveScene().buildIndex)
		{
		case Lib.Scn._11TutorialPlay:									// Tutorial

			// Outside a tutorial mission, a shot is removed at once without score.
			if (!TutorialManager_Mission.InMission)
			{
				DestroyProjectile (false);
			}

			break;

		case Lib.Scn._13InvasionPlay:									// Invasion

			break;

		case Lib.Scn._05ChallengePlay:										// Mission

			if (!ChallengeManager_Mission.InMission)
			{
				// Outside a challenge mission, each frame has a 3 × deltaTime chance of removing
				// the shot, about 0.05 per frame at 60 fps. Shots therefore clear out over roughly
				// a third of a second on average rather than all together.
				if (GameManager.Instance._isPlaying)
					if (Random.value < 3 * Time.deltaTime)
						DestroyProjectile (false);
			}

			break;

		default:									// Classic & Practice
			
			break;
		}
    }

	// Fixed Update : Physics

	private void FixedUpdate()
    {
        if (!GameManager._isPause)
        {
			// Moves along the local up axis, which is the facing direction for both plain and
			// missile shots.
			_Rigidbody.MovePosition(this.transform.position + this.transform.up * _currentMoveSpeed * Time.fixedDeltaTime);
            
            if (_isMissile && GameManager.Instance._Player != null)
            {
                // The vector points from the player to the shot. Adding 90 degrees to its angle
                // makes the local up axis point back at the player: with the player directly to
                // the right, Atan2 gives 180, the target is 270 and up becomes (1, 0).
                _Point = this.transform.position - GameManager.Instance._Player.transform.position;
                _rotation = Mathf.Atan2(_Point.y, _Point.x) * Mathf.Rad2Deg + 90;
				// LerpAngle turns the shortest way round, covering the fraction turnSpeed ×
				// fixedDeltaTime of the remaining angle each step, so turning slows as the shot
				// lines up.
				_Rigidbody.rotation = Mathf.LerpAngle (_Rigidbody.rotation, _rotation, _currentTurnSpeed * Time.fixedDeltaTime);
            }
        }
    }

    // Collision & Trigger

    private void OnCollisionEnter2D(Collision2D collider)
    {
        // Wall

        if (collider.gameObject.CompareTag("Wall"))
            DestroyProjectile (false);
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        // Player or Bomb

		if (collider.gameObject.CompareTag("Player") || collider.gameObject.CompareTag("Bomb"))
        {
			// Only lowers health; removal and score happen in Update once health reaches zero
			// while the game is playing.
			_health -= Lib.Bal._bombDamage;
        }

        // playerEMP
        else if (collider.transform.name == "playerEMP2D(Clone)")
        {
			// An EMP is matched by object name, not tag, and removes the shot at once with score.
			DestroyProjectile (true);
        }
    }

    private void OnTriggerStay2D(Collider2D collider)
    {
        // Blast

        if (!GameManager._isPause && collider.gameObject.CompareTag("Blast"))
        {
            _inBlast = true;
        }
    }

    // Shorten Codes

    private void DestroyProjectile(bool isScoreCnt)
    {
        if (_isActive)
        {
            _isActive = false;
            // _Trail must already be set, since its flag is cleared here to end the trail.
            _Trail._isActive = false;
            Util.CreateObject.EnemyDestroy(this.transform.position, this.transform.localScale.x);
			if(isScoreCnt)
            	PerSceneWrap ();
			// Removing from the active list before SetActive(false) keeps the manager's list in
			// step with enabled shots.
			GameManager.Instance._EnemyManager._ActiveProjectileList.Remove (this);         // Remove ActiveList
            this.gameObject.SetActive(false);
        }
    }

    // Shorten Codes

    private void PerSceneWrap()
    {
        switch(SceneManager.GetActiveScene().buildIndex)
        {
		case Lib.Scn._03ClassicPlay:										// Classic

			// Score counts only while the Classic manager reports play; every other scene awards
			// nothing here.
			if (ClassicManager.Instance._isPlaying)
			{
				if (_isMissile)
					ClassicManager.Instance._score += 2;
				else
					ClassicManager.Instance._score += 1;
			}

			break;

		case Lib.Scn._11TutorialPlay:									// Tutorial

			break;

		case Lib.Scn._13InvasionPlay:									// Invasion

			break;

		case Lib.Scn._05ChallengePlay:										// Mission

			break;

		default:									// Practice & Others
			
			break;
        }
    }

	// Shorten Codes

	private void SpeedLevelCheck(float normalPercent, float hardPercent, float proPercent)
	{
		// The tutorial uses the first factor and Classic picks one by ClassicManager._level.
		// Challenge and Invasion ignore the factors and use their managers' speed multipliers, and
		// other scenes use the third factor.
		switch (SceneManager.GetActiveScene ().buildIndex)
		{
		case Lib.Scn._11TutorialPlay:										// Tutorial
		
			_defaultMoveSpeed = _moveSpeed * normalPercent;
			_defaultTurnSpeed = _turnSpeed * normalPercent;

			break;
		
		case Lib.Scn._03ClassicPlay:											// Classic

			switch (ClassicManager._level)
			{
			case 0:	// Normal

				_defaultMoveSpeed = _moveSpeed * normalPercent;
				_defaultTurnSpeed = _turnSpeed * normalPercent;

				break;

			case 1: // Hard

				_defaultMoveSpeed = _moveSpeed * hardPercent;
				_defaultTurnSpeed = _turnSpeed * hardPercent;

				break;

			case 2: // Professional

				_defaultMoveSpeed = _moveSpeed * proPercent;
				_defaultTurnSpeed = _turnSpeed * proPercent;

				break;

			// Any other Classic level leaves the defaults as they were after the previous enable.
			default:

				break;
			}

			break;

		case Lib.Scn._05ChallengePlay:											// Mission
		
			_defaultMoveSpeed = _moveSpeed * ChallengeManager_Mission.EnemySpeed;
			_defaultTurnSpeed = _turnSpeed * ChallengeManager_Mission.EnemySpeed;

			break;

		case Lib.Scn._13InvasionPlay:  										// Invasion

			_defaultMoveSpeed = _moveSpeed * InvasionManager.Instance._SectionManager._monSpd;
			_defaultTurnSpeed = _turnSpeed * InvasionManager.Instance._SectionManager._monSpd;

			break;
		
		default:										// Practice & Others

			_defaultMoveSpeed = _moveSpeed * proPercent;
			_defaultTurnSpeed = _turnSpeed * proPercent;

			break;
		}

		// Current speeds start at the full default, so a shot enabled during a slow begins fast
		// and then eases down.
		_currentMoveSpeed = _defaultMoveSpeed;
		_currentTurnSpeed = _defaultTurnSpeed;
	}

	// Specific Condition

    private void OnDisable()
    {
        // Clears position and rotation so the next use starts at the origin facing up unless it is
        // moved.
        this.transform.position = Vector2.zero;
        this.transform.eulerAngles = Vector3.zero;
    }
}
