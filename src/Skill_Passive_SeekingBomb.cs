using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Skill_Passive_SeekingBomb : Skill
{
    #region Start, Update
    private System.Collections.IEnumerator Start()
    {
        _reloadTimer = _value;
        SetButton();

        var _Head = GameManager.Instance._Player;
        // In challenge scenes seeking waits for the first mission. Afterwards mission state is not
        // checked again.
        WaitUntil WaitMission = new WaitUntil(() => ChallengeManager_Mission.InMission);
        WaitUntil WaitActive = new WaitUntil(() => _isActive);
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == (int)SceneManagement.Element.Challenge)
            yield return WaitMission;

        while (true)
        {
            // finally joint detach
            if (_Head._BodyList.Count != 0)
            {
                // last joint seek cloest enemy in 15m range
                Snake_Body_Joint _Joint = (Snake_Body_Joint)_Head._BodyList[_Head._BodyList.Count - 1];
                Snake_Bomb _Bomb = _Joint.GetComponent<Snake_Bomb>();
                Transform _Target = NearestEnemy(_Bomb.transform);

                // if there is enemy, start seeking
                if (_Target != null)
                {
                    // The joint is disabled so the tail stops following the body before it flies
                    // off.
                    _Joint.enabled = false;
                    _Bomb._isAttached = false;
                    _Bomb.StartCoroutine(Seeker(_Bomb, _Target));
                    _reloadTimer = _encryptionFloat;

                    // The pause is the full cooldown, so at most one bomb launches per _value
                    // minus _encryptionFloat seconds. When no target is visible, the check repeats
                    // every frame with no cooldown.
                    yield return StartCoroutine(Coroutine.WaitForSecondsInPlay(_value - _encryptionFloat));
                }
            }

            yield return Coroutine.WaitPause;
            yield return WaitActive;
        }
    }

    private void Update()
    {
        // reload skill
        if (_reloadTimer < _value)
        {
            // if not pause, deltaTime, else stop
            if (!GameManager._isPause)
                _reloadTimer += Time.deltaTime;

            // if challenge and not in mission, double speed
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == (int)SceneManagement.Element.Challenge && !ChallengeManager_Mission.InMission)
                _reloadTimer += 2 * Time.deltaTime;
        }
        else
            _reloadTimer = _value;

        // The timer restarts at _encryptionFloat, so this ratio runs from 0 to 1.
        _reloadPer = (_reloadTimer - _encryptionFloat) / (_value - _encryptionFloat);
    }
    #endregion

    #region Seeker
    public System.Collections.IEnumerator Seeker(Snake_Bomb bomb, Transform target)
    {
        float _speed = 0;

        // if special, start special bomb
        if (_isSpecial)
            StartCoroutine(SpecialBomb(bomb));

        // set trail
        Obj_Trail _Trail = GameManager.Instance._PoolManager.PooledTrail(bomb.transform.position);
        _Trail.Trail(bomb.gameObject, 1);

        // while bomb is not attach and target is not null
        while (bomb._isActive && target != null)
        {
            // if not pause, move bomb
            if (!GameManager._isPause)
            {
                // rotate to target
                Vector2 _Point = bomb.transform.position - target.position;
                // _Point runs from target to bomb, so +90 degrees turns the bomb's up axis toward
                // the target.
                float _rotation = Mathf.Atan2(_Point.y, _Point.x) * Mathf.Rad2Deg + 90;
                bomb._Rigidbody.rotation = _rotation;

                // Acceleration is 5 units per second squared and starts from zero.
                _speed += Time.fixedDeltaTime * 5;
                bomb._Rigidbody.MovePosition(bomb.transform.position + bomb.transform.up * _speed * Time.fixedDeltaTime);

                // if bomb is attach, remove trail
                if (!bomb._isActive)
                    _Trail._isActive = false;
            }

            yield return Coroutine.FixedUpdate;
        }

        // remove trail and detach bomb joint
        _Trail._isActive = false;
        bomb.Detach(Random.Range(1.5f, 2.0f));
    }

    /// <summary>
    /// find cloest enemy in 15m range
    /// </summary>
    /// <param name="bomb"></param>
    /// <returns></returns>
    private Transform NearestEnemy(Transform bomb)
    {
        int _EnemyListCnt = GameManager.Instance._EnemyManager._ActiveEnemyList.Count;
        Transform _closestTarget = null;
        // Must stay above the 15 unit range so any enemy that is in range and visible can win.
        float minDistance = 100;

        // find cloest enemy
        for (int i = 0; i < _EnemyListCnt; i++)
        {
            if (GameManager.Instance._EnemyManager._ActiveEnemyList[i].CompareTag("Enemy"))
            {
                Transform _Point = GameManager.Instance._EnemyManager._ActiveEnemyList[i].transform;

                // if distance is more then 15, skip
                if (Vector2.Distance(_Point.position, bomb.position) < Lib.Bal._seekerMaxDistance)
                {
                    // Raycast from BIG BOMB -> enemy
                    Vector2 direction = (_Point.position - bomb.position).normalized;
                    // Only layers 11 and 16 are hit. The enemy counts only if it is the first
                    // collider on the ray, so anything in between blocks the shot.
                    int _Mask = Lib.Layer._enemyLayer | Lib.Layer._wallLayer;
                    RaycastHit2D hit = Physics2D.Raycast(bomb.position, direction, Lib.Bal._seekerMaxDistance, _Mask);

                    // if the first object is enemy
                    if (hit.collider != null && hit.collider.CompareTag("Enemy"))
                    {
                        float distanceToTarget = Vector2.Distance(bomb.position, _Point.position);
                        if (distanceToTarget < minDistance)
                        {
                            _closestTarget = _Point;
                            minDistance = distanceToTarget;
                        }
                    }
                }
            }
        }

        return _closestTarget;
    }

    /// <summary>
    /// if special, bomb size bigger and blastRadius bigger
    /// </summary>
    /// <param name="bomb"></param>
    /// <returns></returns>
    private System.Collections.IEnumerator SpecialBomb(Snake_Bomb bomb)
    {
        bomb._isSpecial = true;
        // This compounds with any earlier scaling of the bomb's own radius.
        bomb._blastRadius *= 1.2f;
        bomb.GetComponent<CircleCollider2D>().radius = .55f;
        Vector2 _Scale = bomb._Renderer.transform.localScale;

        // bomb is not attach and _Scale is not enough
        while (bomb._isActive && _Scale.x < 1.4f)
        {
            _Scale.x += 1.5f * Time.deltaTime;
            _Scale.y += 1.5f * Time.deltaTime;
            bomb._Renderer.transform.localScale = _Scale;

            yield return Coroutine.WaitPause;
        }
    }
    #endregion

    private void SetButton()
    {
        NGUIGame_SkillButton _SkillButton = GameObject.Find("skill_Widget").GetComponent<NGUIGame_SkillButton>();
        _SkillButton.PassiveSkill(this);
    }
}
