/*
 * Passive skill that pulls nearby items toward the player and, when special, periodically pulls
 * every active item. Update scans the item manager's active list each frame and starts PullItem on
 * any unpulled item in range. PullAllItems does the same for all items on a timer. Both rely on
 * the item's `_isPulled` flag, set by PullItem, so an item never gets a second pull coroutine
 * while one is running.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class Skill_Passive_Gravity : Skill
{
    #region Start, Update
    private void Start()
    {
        SetButton();
        // The periodic pull starts only if `_isSpecial` is already set at Start.
        if (_isSpecial)
            StartCoroutine(PullAllItems());
    }

    private void Update()
    {
        // if item is near, pull item
        foreach (var item in GameManager.Instance._ItemManager._ActiveItemList)
        {
            // Skipping pulled items keeps at most one pull coroutine per item.
            if (item._isPulled)
                continue;

            // The range is (`_value` − `_encryptionFloat`) × 0.1 measured from this component's
            // position, so 30 gives 3 units. The coroutine runs on the item, so it stops with the
            // item rather than with the skill.
            if (Vector2.Distance(item.transform.position, transform.position) < ((float)_value - _encryptionFloat) * 0.1f)
                item.StartCoroutine(PullItem(GameManager.Instance._Player, item));
        }
    }
    #endregion

    #region PullItem
    private System.Collections.IEnumerator PullItem(Snake_Body_Head head, Item_General item)
    {
        // Speed starts at 0 and grows by 10 × fixedDeltaTime per step. After one second of fixed
        // steps, the item moves at 10 units per second toward the head.
        item._isPulled = true;
        item._enabledTime = 0;
        float _speed = 0;

        // Loops until the head evaluates false, that is, once it is destroyed. Only then is
        // `_isPulled` cleared.
        while (head)
        {
            // While paused the item neither moves nor speeds up, but the loop keeps yielding.
            if (!GameManager._isPause)
            {
                Vector2 _Direction = (head.transform.position - item.transform.position).normalized;
                // The step uses fixedDeltaTime because each iteration yields
                // `Coroutine.FixedUpdate`, and the movement goes through the rigidbody's
                // MovePosition.
                item._Rigidbody.MovePosition((Vector2)item.transform.position + _Direction * _speed * Time.fixedDeltaTime);
                _speed += 10 * Time.fixedDeltaTime;
            }
            yield return Coroutine.FixedUpdate;
        }

        item._isPulled = false;
    }
    #endregion

    private void SetButton()
    {
        NGUIGame_SkillButton _SkillButton = GameObject.Find("skill_Widget").GetComponent<NGUIGame_SkillButton>();
        _SkillButton.PassiveSkill(this);
    }

    private System.Collections.IEnumerator PullAllItems()
    {
        float _timer = 0;
        float _time = Lib.Bal._specialGravityTime;
        // Yielded at the end of every loop pass, so the timer stops while `_isActive` is false.
        WaitUntil WaitActive = new WaitUntil(() => _isActive);

        while (true)
        {
            // after 5 second, now, if item is here, item moves to player
            if (_timer >= _time)
            {
                // In Challenge and Tutorial all items are pulled only during a mission; otherwise
                // the full timer waits. Other scenes pull as soon as the timer fills.
                if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == (int)SceneManagement.Element.Challenge)
                {
                    if (ChallengeManager_Mission.InMission)
                    {
                        foreach (var item in GameManager.Instance._ItemManager._ActiveItemList)
                        {
                            if (!item._isPulled)
                                item.StartCoroutine(PullItem(GameManager.Instance._Player, item));
                        }
                        // The timer resets only after a pull has happened.
                        _timer = 0;
                    }
                }
                else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == (int)SceneManagement.Element.Tutorial)
                {
                    if (TutorialManager_Mission.InMission)
                    {
                        foreach (var item in GameManager.Instance._ItemManager._ActiveItemList)
                        {
                            if (!item._isPulled)
                                item.StartCoroutine(PullItem(GameManager.Instance._Player, item));
                        }
                        _timer = 0;
                    }
                }
                else
                {
                    foreach (var item in GameManager.Instance._ItemManager._ActiveItemList)
                    {
                        if (!item._isPulled)
                            item.StartCoroutine(PullItem(GameManager.Instance._Player, item));
                    }
                    _timer = 0;
                }
            }

            // 0 sec ~ 5 sec, deltaTime
            else if (_timer < _time)
            {
                if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == (int)SceneManagement.Element.Challenge)
                {
                    // Outside a mission the timer fills at twice the rate, so the pull can already
                    // be ready when a mission begins.
                    if (!ChallengeManager_Mission.InMission)
                        _timer += 2 * Time.deltaTime;
                    else
                        _timer += Time.deltaTime;
                }
                else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == (int)SceneManagement.Element.Tutorial)
                {
                    if (!TutorialManager_Mission.InMission)
                        _timer += 2 * Time.deltaTime;
                    else
                        _timer += Time.deltaTime;
                }
                else
                    _timer += Time.deltaTime;
            }

            // Clamped because the timer may sit at or past `_time` while a pull is held back.
            _reloadPer = Mathf.Clamp01(_timer / _time);
            yield return Coroutine.WaitPause;
            yield return WaitActive;
        }
    }
}
