/*
 * Controls the player's head: it moves and turns the rigidbody, records a trail and grows a chain
 * of pooled bombs behind it. JointSpur raises _waitJointCnt over time, and JointGenerator spends
 * it on Snake_Body_Joint segments that append themselves to _BodyList. Enemy contact costs health
 * unless invincible, and Invincible runs a countdown while InvincibleColor cycles the sprite
 * color. Losing all health ends the current mode's play and destroys the head.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Snake_Body_Head : Snake_Body
{
    [HideInInspector]
    public bool _isMoving;
    [HideInInspector]
    public SpriteRenderer _Renderer;
    [HideInInspector]
    public ObscuredBool _isInvincible;

    private Rigidbody2D _Rigidbody;

    private bool _isActive;
    [HideInInspector]
    public bool _isInf;

    /// <summary>
    /// Update resets any value above 3 to 1, except in dev infinite mode, where it is pinned to 50.
    /// </summary>
    public ObscuredFloat _health = 1F;
    /// <summary>
    /// Ordered from the head backwards. Joints add themselves when enabled and remove themselves
    /// when disabled, and each one follows the entry before it.
    /// </summary>
    public List<Snake_Body> _BodyList = new List<Snake_Body>();

    private bool _isSpurOn;
    private UnityEngine.Coroutine _spurRoutine;

    [HideInInspector]
    public Color _OriginalColor = new Color32(0, 239, 221, 255);
    private bool _colorShift;
    private float _colorTimer;
    private int _colorIndex;
    private Color[] _ColorArray = new Color[10]
        {        new Color32(0,239,221,255),
        new Color32(234,94,117,255),
        new Color32(255,209,141,255),
        new Color32(211,244,127,255),
        new Color32(126,48,141,255),
        new Color32(255,51,0,255),
        new Color32(58,249,89,255),
        new Color32(131,225,255,255),
        new Color32(255,153,204,255),
        new Color32(255,0,102,255)
        };

    /// <summary>
    /// Joints still owed to the chain: JointSpur adds to it and JointGenerator takes one per built
    /// joint.
    /// </summary>
    [HideInInspector]
    public ObscuredInt _waitJointCnt = 0;
    [HideInInspector]
    public ObscuredFloat _blastRadius = 1F;
    [HideInInspector]
    public ObscuredFloat _blastDamage = 1F;
    [HideInInspector]
    public ObscuredFloat _jointRegenerateTime = Lib.Bal._jointRegenerateTime;
    [HideInInspector]
    public ObscuredFloat _invincibleTime = 0F;
    [HideInInspector]
    public ObscuredFloat _extraSpeed = 1F;


    void Awake()
    {
        _Rigidbody = GetComponent<Rigidbody2D>();
        _Rigidbody.freezeRotation = true;
        _Renderer = GetComponent<SpriteRenderer>();
    }

    void Start()
    {
        _isActive = true;

        // This must be set before StartPosRecording, which sizes the trail array from it.
        _tailDistance = Lib.Bal._headTailDistance;
        StartPosRecording();

        StartCoroutine(JointGenerator());

        // The generator runs in every scene, but in the tutorial and challenge scenes the chain
        // only grows after StartJoint is called.
        if (SceneManager.GetActiveScene().buildIndex != Lib.Scn._11TutorialPlay && SceneManager.GetActiveScene().buildIndex != Lib.Scn._05ChallengePlay)
        {
            StartJoint();
        }
    }

    void Update()
    {
        if (DataManager.IsDev)
        {
            if (_isInf)
            {
                if (_health != 50) _health = 50;
            }
            else
            {
                if (_health > 3F) _health = 1;
            }
        }
        else
        {
            if (_health > 3F) _health = 1;
        }
    }

    void FixedUpdate()
    {
        // The trail advances once per unpaused physics step, so _headTailDistance is counted in
        // steps.
        if (!GameManager._isPause) SetTailPos();
    }


    IEnumerator JointGenerator()
    {
        WaitUntil JointWait = new WaitUntil(() => _waitJointCnt > 0);

        while (true)
        {
            yield return JointWait;

            // Each new bomb starts at the tail of the current last segment, or at the head's tail
            // when the chain is empty. At the cap the backlog is cleared rather than kept.
            if (_BodyList.Count < Lib.Bal._jointMaxAmount)
            {
                Snake_Bomb _Bomb = _BodyList.Count == 0 ? 
                    GameManager.Instance._PoolManager.PooledBomb(_TailPos, _blastRadius, _blastDamage) : 
                    GameManager.Instance._PoolManager.PooledBomb(_BodyList[_BodyList.Count - 1]._TailPos, _blastRadius, _blastDamage);
                // A pooled bomb may still carry a joint from an earlier use. Re-enabling that
                // joint runs its OnEnable again, which registers it at the end of _BodyList.
                Snake_Body_Joint _Joint = _Bomb.GetComponent<Snake_Body_Joint>();
                if (_Joint == null)
                {
                    _Joint = _Bomb.gameObject.AddComponent<Snake_Body_Joint>();
                }
                else
                {
                    _Joint.enabled = true;
                }

                _waitJointCnt--;
            }
            else
            {
                _waitJointCnt = 0;
            }

            yield return Coroutine.WaitPause;
        }
    }

    public void StartJoint()
    {
        if (!_isSpurOn)
            _spurRoutine = StartCoroutine(JointSpur());
    }

    public void StopJoint()
    {
        if (_isSpurOn)
        {
            _isSpurOn = false;
            if (_spurRoutine != null) StopCoroutine(_spurRoutine);
            _spurRoutine = null;

            // Only the first segment is detached here. Each later joint sees in its Update that
            // its front block is disabled and detaches itself, so the chain falls off in turn.
            if (_BodyList.Count > 0)
            {
                _BodyList[0].GetComponent<Snake_Bomb>().TailDetach(1, 1.5F);
                _BodyList[0].enabled = false;
            }
        }
    }

    IEnumerator JointSpur()
    {
        _isSpurOn = true;

        WaitUntil waitState = null;
        // In other scenes waitState stays null, and yielding null just waits one frame.
        if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._05ChallengePlay)
            waitState = new WaitUntil(() => ChallengeManager_Mission.InMission);
        else if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._11TutorialPlay)
            waitState = new WaitUntil(() => TutorialManager_Mission.InMission);

        yield return StartCoroutine(Coroutine.WaitForSecondsInPlay(0.5F));

        // With the loop's first increment the counter reaches 5 after half a second, then gains 1
        // per _jointRegenerateTime.
        _waitJointCnt += 4;

        while (_isSpurOn)
        {
            _waitJointCnt++;
            yield return StartCoroutine(Coroutine.WaitForSecondsInPlay(_jointRegenerateTime));
            yield return waitState;
        }
    }


    public void DirectionNSpeed(Vector2 direction, float speed)
    {
        if (!GameManager._isPause)
        {
            // Atan2 measures from +x, so subtracting 90 makes direction (0,1) give rotation 0 and
            // (1,0) give −90.
            _Rigidbody.rotation = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90;
            // Step length is speed × fixedDeltaTime × _extraSpeed: speed 5, a 0.02 step and
            // multiplier 1 move a unit direction 0.1 per call.
            _Rigidbody.MovePosition((Vector2)transform.position + direction * speed * Time.fixedDeltaTime * _extraSpeed);
        }
    }


    public void DestroyPlayer()
    {
        if (_isActive)
        {
            _isActive = false;

            #region modes
            if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._03ClassicPlay)
            {
                ClassicManager.Instance.FinishPlay();
            }
            else if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._05ChallengePlay)
            {
                ChallengeManager.Instance.FinishPlay(transform.position);
            }
            else if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._13InvasionPlay)
            {
                InvasionManager.Instance.FinishPlay();
            }
            #endregion

            AudioManager.Instance.PlayClip(Lib.Aud._playerDestroyIndex, Lib.Aud._playerDestroy);
            Instantiate(Resources.Load<GameObject>("Prefabs/Particles/player2D_Destroy"), transform.position, Quaternion.identity);

            Destroy(gameObject);
        }
    }

    /// <summary>
    /// A touch by an enemy or its shot takes one point of health unless invincible; with none
    /// left the player is destroyed.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.CompareTag("Enemy") || collider.gameObject.CompareTag("EnemyPawn") || collider.gameObject.CompareTag("Bullet"))
        {
            if (!_isInvincible && _invincibleTime <= 0)
            {
                _health -= 1F;
                if (_health <= 0) DestroyPlayer();
            }
        }
    }


    public IEnumerator Invincible(float effectTime)
    {
        float _innerEffectTime = effectTime;

		// Zero means no countdown is running, because the countdown ends by writing exactly 0.
		// Otherwise extra time is fed in at effectTime × 2 per second, so 3 s more is added over
		// about half a second.
		if (_invincibleTime == 0)
        {
            _invincibleTime += _innerEffectTime;
        }
        else
        {
            while (_innerEffectTime > 0)
            {
                _invincibleTime += effectTime * 2F * Time.deltaTime;
                _innerEffectTime -= effectTime * 2F * Time.deltaTime;
                yield return Coroutine.WaitPause;
            }
            yield break;
        }

        StartCoroutine(InvincibleColor());

        // No time is consumed during the 0.25 s waits around each countdown, and the outer loop
        // restarts if a stacked call added time during the trailing wait.
        while (_invincibleTime > 0)
        {
            yield return StartCoroutine(Coroutine.WaitForSecondsInPlay(0.25F));

            while (_invincibleTime > 0)
            {
                _invincibleTime -= Time.deltaTime;
                yield return Coroutine.WaitPause;
            }

            yield return StartCoroutine(Coroutine.WaitForSecondsInPlay(0.25F));
        }

        _invincibleTime = 0;

        yield break;
    }

    /// <summary>
    /// Steps through _ColorArray and wraps after the last entry, lerping toward each color with a
    /// factor of 20 per unit of GameManager._timer. It lands on the target once the timer has moved
    /// 0.05, because Lerp clamps at 1. It fades back to _OriginalColor at 4 per unit and copies
    /// every change to _PlayerColor, which Snake_Blast uses as its tint.
    /// </summary>
    IEnumerator InvincibleColor()
    {
        if (!_colorShift)
        {
            _colorShift = true;

            while (_invincibleTime > 0)
            {
                while (_invincibleTime > 0)
                {
                    _colorIndex++;

                    if (_colorIndex == _ColorArray.Length) _colorIndex = 0;

                    _colorTimer = (float)GameManager.Instance._timer;

                    while (_Renderer.color != _ColorArray[_colorIndex] && _invincibleTime > 0)
                    {
                        _Renderer.color = Color.Lerp(_Renderer.color, _ColorArray[_colorIndex],
                                                        ((float)GameManager.Instance._timer - _colorTimer) * 20F);
                        GameManager.Instance._PlayerColor = _Renderer.color;
                        yield return null;
                    }

                    yield return null;
                }

                _colorTimer = (float)GameManager.Instance._timer;

                while (_Renderer.color != _OriginalColor)
                {
                    _Renderer.color = Color.Lerp(_Renderer.color, _OriginalColor,
                                                    ((float)GameManager.Instance._timer - _colorTimer) * 4F);
                    GameManager.Instance._PlayerColor = _Renderer.color;
                    yield return Coroutine.WaitPause;
                }

                yield return Coroutine.WaitPause;
            }
        }

        _Renderer.color = _OriginalColor;
        GameManager.Instance._PlayerColor = _Renderer.color;
        _colorShift = false;

        yield break;
    }


    /// <summary>
    /// Spawns Lib.Bal._bombGuardCnt pooled bombs, one per WaitPause. Each is scattered within 2
    /// units of position, randomly turned, scaled to 0.75 and given a Snake_BombGuard, re-enabling
    /// one left from an earlier use.
    /// </summary>
    public IEnumerator BombGuard(Vector2 position)
    {
        Vector2 _BombScale = new Vector2(0.75F, 0.75F);

        for (int i = 0; i < Lib.Bal._bombGuardCnt; ++i)
        {
            Snake_Bomb _Bomb = GameManager.Instance._PoolManager.PooledBomb(transform.position, 1.25F, 1F);
            _Bomb.transform.position = position + Random.insideUnitCircle * 2F;
            _Bomb.transform.rotation = Quaternion.Euler(0, 0, Random.Range(-180F, 180F));
            _Bomb._Renderer.transform.localScale = _BombScale;

            Snake_BombGuard _BombGuard = _Bomb.GetComponent<Snake_BombGuard>();
            if (_BombGuard == null)
            {
                _Bomb.gameObject.AddComponent<Snake_BombGuard>();
            }
            else
            {
                _BombGuard.enabled = true;
            }

            yield return Coroutine.WaitPause;
        }

        yield break;
    }


    public IEnumerator NuclearBlast(Vector2 v2_Position)
    {
        // Creates Lib.Bal._nuclearBombCnt time bombs at one point, each with arguments drawn at
        // random from 2–7.5 and 0–3.
        for (int i = 0; i < Lib.Bal._nuclearBombCnt; ++i)
        {
            Util.CreateObject.TimeBomb(v2_Position, Random.Range(2F, 7.5F), Random.Range(0F, 3F), 1F);
            yield return Coroutine.WaitPause;
        }

        yield break;
    }
}
