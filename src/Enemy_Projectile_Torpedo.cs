/*
 * Runs a torpedo that shows its path before it moves. For about a second it fades in its sprites
 * and a red line to the first wall ahead with its collider off, then enables the collider and
 * travels straight along its local up axis. Health drops from Player or Bomb contact and from
 * blast or EMP overlap. At zero, or on hitting a wall, DestroyTorpedo hides the sprites and
 * disables the collider without deactivating the object. DrawRay waits for that, fades the line
 * out and destroys the GameObject, so the two coroutines and the _isActive flag together drive the
 * object's lifetime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Enemy_Projectile_Torpedo : MonoBehaviour
{
	// --> Variables <-- //

	// Projectile Type
	public bool _isMut;

	// Score
	public int _score;

	// Health
	public float _health;

    // Movement
    public float _moveSpeed;                        // Speed
    public float _turnSpeed;                        // Rotation

    // Detect
    private bool _isActive = true;                        // isDestroy?
	/// <summary>
	/// False during the fade-in; Start sets it once the fade ends, and only then does FixedUpdate
	/// move the body.
	/// </summary>
	private bool _isMoving;                          // isMove?

    // Default
    private float _defaultMoveSpeed;                // Default Speed
    private float _defaultTurnSpeed;                        // Default Rotation

    // Current
    private float _currentMoveSpeed;                // Current Speed
    private float _currentTurnSpeed;                        // Current Rotation

    // Basic
    private float _blastDamage;                     // Blast
    private Rigidbody2D _Rigidbody;                 // Rigidbody

	// --> Functions <-- //

	// Init

	private void Awake()
	{
		// Basic
		_Rigidbody = GetComponent<Rigidbody2D>();
		// Rotation is frozen so collisions cannot turn the body; it keeps the heading it was
		// created with, and movement follows its up axis.
		_Rigidbody.freezeRotation = true;
	}

	private IEnumerator Start()
	{
		// Fixed factors here: the tutorial and Classic level 0 run at half the serialized speed,
		// level 1 at 0.7, and level 2 and unlisted scenes at full speed.
		SpeedLevelCheck (0.5f, 0.7f, 1f);

		// Basic

		StartCoroutine (DrawRay ());
		Collider2D _collider = GetComponent<Collider2D> ();
		// The collider stays off during the fade, so the torpedo cannot be hit or collide before
		// it starts moving.
		_collider.enabled = false;

		// Color

		SpriteRenderer[] _Renderers = GetComponentsInChildren<SpriteRenderer> ();
		// Only the first renderer's color is read; every renderer then gets that same color, with
		// its RGB replaced by fixed values when _isMut is set.
		Color _Color = _Renderers [0].color;

		if (_isMut)
		{
			_Color.r = 0.76f;
			_Color.g = 0.05f;
			_Color.b = 0.13f;
		}

		_Color.a = 0;

		// Alpha rises by deltaTime each tick, so the fade-in lasts about one second, in step with
		// the line fade in DrawRay.
		while (_Color.a < 1)
		{
			_Color.a += Time.deltaTime * 1;

			foreach (var _Renderer in _Renderers)
			{
				_Renderer.color = _Color;
			}

			yield return Coroutine.WaitPause;
		}

		// Start Realize

		if (!_isActive)
			yield break;

		// Reached only if the torpedo was not destroyed during the fade, so a torpedo destroyed
		// early never starts moving or turns its collider back on.
		_isMoving = true;
		_collider.enabled = true;

		yield break;
	}

    // Active Update : Basic Move & Destroy Check

    private void Update()
    {
        // Basic

        if (!GameManager._isPause && _isActive)
        {
            if (_blastDamage > 0)
            {
                // Each frame with an overlap removes Lib.Bal._blastDamage × deltaTime ×
                // multiplier, so inside an EMP the torpedo loses twice the base blast rate per
                // second. Clearing the multiplier stops the damage once OnTriggerStay2D stops
                // reporting.
                _health -= Lib.Bal._blastDamage * Time.deltaTime * _blastDamage;
                _blastDamage = 0;
            }

            if (_health <= 0 && GameManager.Instance._isPlaying)
			    DestroyTorpedo(true);
        }

		if (GameManager.Instance._EnemyManager._isSlow)
		{
			// Same easing as the other projectile: speed slows to a tenth of default at twice the
			// default per second and recovers at the same rate. Only move speed is used, since the
			// body never turns.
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
			if (_currentMoveSpeed < _defaultMoveSpeed)
				_currentMoveSpeed += _defaultMoveSpeed * 2 * Time.deltaTime;
			else if (_currentMoveSpeed > _defaultMoveSpeed)
				_currentMoveSpeed = _defaultMoveSpeed;

			if (_currentTurnSpeed < _defaultTurnSpeed)
				_currentTurnSpeed += _defaultTurnSpeed * 2 * Time.deltaTime;
			else if (_currentTurnSpeed > _defaultTurnSpeed)
				_currentTurnSpeed = _defaultTurnSpeed;
		}
			
        // Outside a challenge mission, each frame has a 3 × deltaTime chance of removing the
        // torpedo without score.
        if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._05ChallengePlay)
        {
			if (!ChallengeManager_Mission.InMission)
			{
				if (GameManager.Instance._isPlaying)
					if (Random.value < 3 * Time.deltaTime)
                        DestroyTorpedo(false);
			}
        }
    }

    // Fixed Update : Physics

    private void FixedUpdate()
    {
        if (!GameManager._isPause && _isMoving)
        {
			_Rigidbody.MovePosition (this.transform.position + this.transform.up * _currentMoveSpeed * Time.fixedDeltaTime);
        }
    }

    // Shorten Codes

    private void DestroyTorpedo(bool isScoreCnt)
    {
        if (_isActive)
        {
			// The flag makes destruction happen once and also releases the WaitWhile in DrawRay,
			// which removes the object after fading the line.
			_isActive = false;
			Util.CreateObject.EnemyDestroy(this.transform.position, this.transform.localScale.x);

            if (isScoreCnt)
                PerSceneWrap();

			SpriteRenderer[] _Renderers = this.transform.GetComponentsInChildren<SpriteRenderer> ();

			foreach (var _Renderer in _Renderers)
			{
				// The object stays active so DrawRay can keep running; hiding renderers and
				// disabling the collider take the torpedo out of play.
				_Renderer.enabled = false;
			}

			Collider2D _collider = GetComponent<Collider2D> ();
			_collider.enabled = false;
        }
    }

    // Shorten Codes

    private void PerSceneWrap()
    {
        switch(SceneManager.GetActiveScene().buildIndex)
        {
		case Lib.Scn._03ClassicPlay:											// Classic

			if (ClassicManager.Instance._isPlaying)
			{
				// Adds the serialized per-torpedo _score, only while Classic play is running.
				ClassicManager.Instance._score += _score;
			}	

			break;

		case Lib.Scn._11TutorialPlay:										// Tutorial

			break;

		case Lib.Scn._13InvasionPlay:										// Invasion
			if (InvasionManager.Instance._isPlaying)
			{
				// Invasion logs a message and adds no score.
				Debug.Log ("Score Not Set");
			}	

			break;

		case Lib.Scn._05ChallengePlay:											// Mission

			break;
		
		default:										// Practice & Others

			break;
        }
    }

	private IEnumerator DrawRay()
	{
		LineRenderer _Line = GetComponent<LineRenderer>();

		_Line.sortingLayerName = "Env";
		_Line.sortingOrder = 1;

		// The line starts at the spawn position and is not updated as the torpedo moves.
		_Line.SetPosition(0, transform.position);

		// Ray for RaycastHit2D
		RaycastHit2D rh2d_Hit = Physics2D.Raycast(transform.position + transform.TransformDirection(Vector2.up), transform.TransformDirection(Vector2.up), 100, Lib.Layer._wallLayer);
		

		// if something was hit, the RaycastHit2D.collider will not be null.
		if (rh2d_Hit.collider != null)
		{
			// The ray starts one unit ahead along the facing and reaches 100 units on the wall
			// layer; without a hit, the line's second point keeps whatever value the LineRenderer
			// already had.
			_Line.SetPosition(1, rh2d_Hit.point);
		}

		Color _Color = Color.red;
		_Color.a = 0;

		while (_Color.a < 1)
		{
			_Color.a += Time.deltaTime * 1;

			_Line.startColor = _Color;
			_Line.endColor = _Color;

			yield return Coroutine.WaitPause;
		}

		// Holds the line fully visible until DestroyTorpedo clears _isActive.
		yield return new WaitWhile(()=> _isActive == true);

		while (_Color.a > 0)
		{
			_Color.a -= Time.deltaTime * 1;

			_Line.startColor = _Color;
			_Line.endColor = _Color;

			yield return Coroutine.WaitPause;
		}

		// Destroying the GameObject also stops the Start coroutine if it is still running.
		Destroy(this.gameObject);

		yield break;
	}

    private void OnCollisionEnter2D(Collision2D collider)
    {
        // Wall

        if (collider.gameObject.CompareTag("Wall"))
            DestroyTorpedo(false);
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        // Player or Bomb

        if (collider.gameObject.CompareTag("Player") || collider.gameObject.CompareTag("Bomb"))
        {
            // Only lowers health; Update destroys and scores the torpedo once health reaches zero
            // during play. The collider is off during the fade-in, so contact counts only after
            // launch.
            _health -= Lib.Bal._bombDamage;
        }
    }

    private void OnTriggerStay2D(Collider2D collider)
    {
        // Blast

        if (!GameManager._isPause)
        {
            // An EMP is matched by object name, not tag, and gives a fixed multiplier of 2.
            if (collider.gameObject.name == "playerEMP2D(Clone)")
            {
                _blastDamage = 2;
            }
            else if(collider.gameObject.CompareTag("Blast"))
            {
                // A Blast-tagged collider must carry a Snake_Blast component, whose _damage
                // becomes the multiplier.
                _blastDamage = collider.GetComponent<Snake_Blast>()._damage;
            }
        }
    }

	// Shorten Codes

	private void SpeedLevelCheck(float normalPercent, float hardPercent, float proPercent)
	{
		switch (SceneManager.GetActiveScene ().buildIndex)
		{
		case Lib.Scn._11TutorialPlay:										// Tutorial

			_defaultMoveSpeed = _moveSpeed * normalPercent;
			_defaultTurnSpeed = _turnSpeed * normalPercent;

			break;
		
		case Lib.Scn._03ClassicPlay:											// Classic

			// Any Classic level other than 0 to 2 leaves both defaults at zero, since Start runs
			// once per torpedo.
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

		// Starts at full speed; Update then eases it down if a slow is active.
		_currentMoveSpeed = _defaultMoveSpeed;
		_currentTurnSpeed = _defaultTurnSpeed;
	}
}
