/*
 * Tracks an enemy's health and removes it from play, either as a kill or as a silent clear-out.
 * Contact triggers lower `_health` directly, while sustained blast contact is stored in
 * `_blastDamage` and applied over time in `Update`. `Update` then calls `EnemyDestroy` once health
 * reaches zero during play. Both `EnemyDestroy` and `EnemyClean` spawn a destruction effect and
 * drop the enemy from the enemy manager's active list. Only `EnemyDestroy` also updates kill
 * counters, shortens the slow skill's cooldown and reports the kill to the current scene's manager
 * through `DestroyPerScene`.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Util;

public class Enemy_Control : MonoBehaviour
{
    public int _score;
    public float _health;
    private float _blastDamage;
    private bool _isActive = true;

    private void Awake()
    {
        // In the title scene only this component is removed; the game object stays.
        if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._01Title)
        {
            Destroy(this);
        }
    }

    private void Update()
    {
        if (!GameManager._isPause)
        {
            if (_isActive)
            {
                // Blast strength is taken from the latest trigger contact and cleared after use,
                // so damage keeps flowing only while `OnTriggerStay2D` keeps setting it. With
                // strength 2 and a 0.02 s frame, health drops by `Lib.Bal._blastDamage` times
                // 0.04.
                if (_blastDamage > 0)
                {
                    _health -= Lib.Bal._blastDamage * Time.deltaTime * _blastDamage;

                    _blastDamage = 0f;
                }

                // Health can go negative, but death is acted on only while the game is playing.
                if (_health <= 0 && GameManager.Instance._isPlaying)
                {
                    EnemyDestroy();
                }
            }
        }

        if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._05ChallengePlay)
        {
            // The chance per frame scales with frame time, giving about three clears per second on
            // average. At 0.016 s per frame that is a 0.048 chance each frame.
            if (!ChallengeManager_Mission.InMission && GameManager.Instance._isPlaying && UnityEngine.Random.value < (3.0f * Time.deltaTime))
            {
                EnemyClean();
            }
        }
        else if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._11TutorialPlay)
        {
            // Outside a tutorial mission, every enemy is cleared on the first unpaused or paused
            // frame.
            if(!TutorialManager_Mission.InMission)
            EnemyClean();
        }
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.CompareTag("Player") || collider.gameObject.CompareTag("Bomb"))
        {
            // Applied once per entry. Death is checked later in `Update`, not here.
            _health -= Lib.Bal._bombDamage;
        }
    }

    private void OnTriggerStay2D(Collider2D collider)
    {
        if (!GameManager._isPause)
        {
            if (collider.gameObject.name == "playerEMP2D(Clone)")
            {
                _blastDamage = 2f;
            }
            else if (collider.gameObject.CompareTag("Blast"))
            {
                _blastDamage = collider.GetComponent<Snake_Blast>()._damage;
            }
        }
    }

    public void EnemyDestroy()
    {
        // The flag makes repeat calls in the same frame a no-op, so counters and scores are not
        // doubled.
        if (_isActive)
        {
            _isActive = false;

            if (gameObject.CompareTag("Enemy"))
            {
                // Effect size is twice the enemy's x scale.
                CreateObject.EnemyDestroy(transform.position, transform.localScale.x * 2);

                bool _isMut = GetComponent<Enemy_Move>()._isMut;

                if (_isMut)
                {
                    Util.PlayerPref.AddInt("ClassMutDestroyCnt");
                }
                else
                {
                    Util.PlayerPref.AddInt("ClassNormDestroyCnt");
                }

                if (GameManager.Instance._EnemyManager._isSlow == true)
                {
                    if (GameManager.Instance._Player)
                    {
                        GameManager.Instance._Player.GetComponent<Skill_Active_Slow>().DiminishCool();
                    }
                }
            }
            else if (gameObject.CompareTag("EnemyPawn"))
            {
                if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._05ChallengePlay)
                {
                    // In challenge mode, pawns show an effect only during a mission or after play
                    // has stopped.
                    if (ChallengeManager_Mission.InMission || !GameManager.Instance._isPlaying)
                        CreateObject.EnemyDestroy(transform.position, transform.localScale.x * 2);
                }
                else
                {
                    CreateObject.EnemyDestroy(transform.position, transform.localScale.x * 2);
                }
            }

            DestroyPerScene();

            // Removed from the manager's list before destruction so the list never keeps a
            // destroyed enemy.
            GameManager.Instance._EnemyManager._ActiveEnemyList.Remove(GetComponent<Enemy_Move>());
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Removes the enemy like `EnemyDestroy` but without counters, skill cooldown or score
    /// reporting.
    /// </summary>
    public void EnemyClean()
    {
        if (_isActive)
        {
            _isActive = false;

            if (gameObject.CompareTag("Enemy"))
            {
                CreateObject.EnemyDestroy(transform.position, transform.localScale.x * 2);
            }
            else if (gameObject.CompareTag("EnemyPawn"))
            {
                if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._05ChallengePlay)
                {
                    if (ChallengeManager_Mission.InMission || !GameManager.Instance._isPlaying)
                        CreateObject.EnemyDestroy(transform.position, transform.localScale.x * 2);
                }
                else
                {
                    CreateObject.EnemyDestroy(transform.position, transform.localScale.x * 2);
                }
            }

            GameManager.Instance._EnemyManager._ActiveEnemyList.Remove(GetComponent<Enemy_Move>());
            Destroy(gameObject);
        }
    }

    void DestroyPerScene()
    {
        if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._03ClassicPlay)
        {
            // Score is added only while the classic round is still playing.
            if(ClassicManager.Instance._isPlaying)
                ClassicManager.Instance._score += _score;
        }
        else if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._05ChallengePlay)
        {
            // Only `Enemy`-tagged objects are reported; pawns never count toward missions or
            // sections.
            if (gameObject.CompareTag("Enemy"))
            {
                ChallengeManager.Instance._MissionManager.EnemyCnt(gameObject.name, GetComponent<Enemy_Move>()._isMut);
            }
        }
        else if(SceneManager.GetActiveScene().buildIndex == Lib.Scn._11TutorialPlay)
        {
            if (gameObject.CompareTag("Enemy"))
            {
                TutorialManager.Instance._MissionManager.EnemyCnt();
            }
        }
        else if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._13InvasionPlay)
        {
            if (gameObject.CompareTag("Enemy"))
            {
                InvasionManager.Instance._SectionManager.EnemyCnt(gameObject, GetComponent<Enemy_Move>()._isMut, GetComponent<Enemy_Move>()._isBoss);
            }
        }
    }
}
