using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class Skill_Active_Slow : Skill
{
    #region Start, Update

    private void Start()
    {
        // Fixed 10 second cooldown. In challenge or tutorial scenes outside a mission it recharges
        // three times as fast.
        _reloadTime = Lib.Bal._slowCool;
        _reloadTimer = Lib.Bal._slowCool;

        SetButton();
    }

    private void Update()
    {
        // reload skill
        if (_reloadTimer < _reloadTime)
        {
            // if not pause, deltaTime, else stop
            if (!GameManager._isPause)
                _reloadTimer += Time.deltaTime;

            // if challenge or tutorial and not in mission, double speed
            if (!GameManager._isPause && UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == (int)SceneManagement.Element.Challenge && !ChallengeManager_Mission.InMission)
                _reloadTimer += 2 * Time.deltaTime;
            else if (!GameManager._isPause && UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == (int)SceneManagement.Element.Tutorial && !TutorialManager_Mission.InMission)
                _reloadTimer += 2 * Time.deltaTime;
        }
        else
            _reloadTimer = _reloadTime;

        _reloadPer = _reloadTimer / _reloadTime;
    }
    #endregion

    #region Activate
    /// <summary>
    /// Activate the skill
    /// </summary>
    public void Activate()
    {
        if (!_isActive)
            return;

        if (_reloadTimer >= _reloadTime && !GameManager._isPause)
        {
            AudioManager.Instance.PlayClip((int)AudioManager.Clip.Slow, Lib.Aud._slow);
            // Run on GameManager so the slowdown finishes even if this component is destroyed.
            GameManager.Instance.StartCoroutine(Slow());
            _reloadTimer = 0;

            // if tutorial, message complete
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == (int)SceneManagement.Element.Tutorial && TutorialManager_Mission.InMission)
                TutorialManager.Instance._MissionManager.SkillCnt();
        }
    }

    /// <summary>
    /// all Element except player, SLOW for a moment
    /// </summary>
    /// <returns></returns>
    private System.Collections.IEnumerator Slow()
    {
        float _slowTime = _value - _encryptionFloat;
        // There is a 0.5 second lead-in before _slowTime starts counting down, so the total slow
        // lasts _slowTime + 0.5 seconds.
        float _timer = .5f;

        // all Element except player, SLOW for a moment
        while (_timer > 0 || _slowTime > 0)
        {
            GameManager.Instance._EnemyManager._isSlow = true;

            if (_timer > 0)
                _timer -= Time.deltaTime;
            else
                _slowTime -= Time.deltaTime;
            
            yield return Coroutine.WaitPause;
        }

        // _timer exits the first loop at or just below 0, so this tail runs about 1 second with
        // _isSlow held false.
        while (_timer < 1.0f)
        {
            GameManager.Instance._EnemyManager._isSlow = false;
            _timer += Time.deltaTime;
            yield return Coroutine.WaitPause;
        }
    }
    #endregion

    private void SetButton()
    {
        NGUIGame_SkillButton _SkillButton = GameObject.Find("skill_Widget").GetComponent<NGUIGame_SkillButton>();

        EventDelegate _Event = new EventDelegate(this, "Activate");
        _SkillButton.ActiveSkill(this, _Event);
    }

    /// <summary>
    /// if special, reduce the skill cool
    /// </summary>
    public void DiminishCool()
    {
        // if special, decrease skill cool by 1.5
        if (_isSpecial)
            _reloadTimer += Lib.Bal._specialSlowDiminish;
    }
}
