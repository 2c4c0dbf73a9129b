/*
 * Passive skill that shortens the player's joint regeneration time and, when special, periodically
 * queues extra joints on the head. Awake caches the head. Start applies the percentage reduction
 * once and starts ExtraJointSpur, which finds this skill's icon on the passive bar. It then loops
 * forever, filling a timer and granting `Lib.Bal._specialExtraJointAmount` joints each time it
 * reaches `Lib.Bal._specialExtraJointTime`. `_reloadPer` follows that timer so the button shows
 * progress.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Skill_Passive_ExtraJoint : Skill
{
    #region _Head
    private Snake_Body_Head _Head;
    #endregion

    #region Awake, Start, Update

    private void Awake()
    {
        _Head = GameManager.Instance._Player;
    }

    /// <summary>
    /// Lowers `_jointRegenerateTime` by (`_value` − `_encryptionFloat`) percent. For example, a
    /// 4-second time with 25 becomes 4 − 4 × 0.25 = 3.
    /// </summary>
    private void Start()
    {
        SetButton();

        // increased value
        _Head._jointRegenerateTime = _Head._jointRegenerateTime - _Head._jointRegenerateTime * ((float)_value - _encryptionFloat) * 0.01f;
        
        // if special, periodically add extra joints
        if (_isSpecial)
            StartCoroutine(ExtraJointSpur());
    }
    #endregion

    #region ExtraJointSpur
    private System.Collections.IEnumerator ExtraJointSpur()
    {
        _reloadPer = 0;
        Vector2 _UIPos = Vector2.zero;
        // Built once and yielded at the end of every loop pass, so the loop stalls while
        // `_isActive` is false.
        WaitUntil WaitActive = new WaitUntil(() => _isActive);

        // wait for activation, find skill button position
        yield return StartCoroutine(Coroutine.WaitForSecondsInPlay(.5f));
        // Checks both passive slots for the one showing this skill's sprite. If neither matches,
        // `_UIPos` stays zero before the offset is added.
        for (int i = 0; i < 2; i++)
        {
            if (GameObject.Find("passiveSkill" + i + "_Sprite").GetComponent<UISprite>().spriteName == _spriteName)
                _UIPos = GameObject.Find("passiveSkill" + i + "_Sprite").transform.localPosition;
        }
        // Adding the background position and (18, 18) gives the point where the gained joint count
        // is shown.
        _UIPos = _UIPos + (Vector2)GameObject.Find("passiveSkill_Background").transform.localPosition + new Vector2(18, 18);

        float _timer = 0;
        float _time = Lib.Bal._specialExtraJointTime;

        while (true)
        {
            // after 5 second, if now, %1 upgrade joint, |text On
            if (_timer >= _time)
            {
                // In Challenge and Tutorial a reward is granted only during a mission; outside
                // one, the full timer just waits. Other scenes grant it unconditionally.
                if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == (int)SceneManagement.Element.Challenge)
                {
                    if (ChallengeManager_Mission.InMission)
                    {
                        _timer = 0;
                        // Joints are added to the head's waiting count rather than created here.
                        _Head._waitJointCnt += Lib.Bal._specialExtraJointAmount;
                        NGUIGame_CntPool.Instance.CntForUI(new Color32(104, 229, 255, 255), Lib.Bal._specialExtraJointAmount, _UIPos);
                    }
                }
                else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == (int)SceneManagement.Element.Tutorial)
                {
                    if (TutorialManager_Mission.InMission)
                    {
                        _timer = 0;
                        _Head._waitJointCnt += Lib.Bal._specialExtraJointAmount;
                        NGUIGame_CntPool.Instance.CntForUI(new Color32(104, 229, 255, 255), Lib.Bal._specialExtraJointAmount, _UIPos);
                    }
                }
                else
                {
                    _timer = 0;
                    _Head._waitJointCnt += Lib.Bal._specialExtraJointAmount;
                    NGUIGame_CntPool.Instance.CntForUI(new Color32(104, 229, 255, 255), Lib.Bal._specialExtraJointAmount, _UIPos);
                }
            }

            // 0 sec ~ 5 sec, deltaTime
            else if (_timer < _time)
            {
                // The timer likewise advances only during a mission in Challenge and Tutorial, and
                // always in other scenes.
                if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == (int)SceneManagement.Element.Challenge)
                {
                    if (ChallengeManager_Mission.InMission)
                        _timer += Time.deltaTime;
                }
                else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == (int)SceneManagement.Element.Tutorial)
                {
                    if (TutorialManager_Mission.InMission)
                        _timer += Time.deltaTime;
                }
                else
                    _timer += Time.deltaTime;
            }

            // Clamped because the timer can sit at or past `_time` while a reward is held back.
            _reloadPer = Mathf.Clamp01(_timer / _time);
            yield return Coroutine.WaitPause;
            yield return WaitActive;
        }
    }
    #endregion

    private void SetButton()
    {
        NGUIGame_SkillButton _SkillButton = GameObject.Find("skill_Widget").GetComponent<NGUIGame_SkillButton>();
        _SkillButton.PassiveSkill(this);
    }
}
