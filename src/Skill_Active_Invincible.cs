/*
 * Active skill that makes the player head invincible for `_value` − `_encryptionFloat` seconds,
 * with a cooldown of `Lib.Bal._invincibleCool`. Awake caches the head and Start fills the timer so
 * the first press works. Update refills the timer, three times as fast in Challenge outside a
 * mission. Activate is wired to the skill button and checks `_isActive`, readiness and pause
 * before firing.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Skill_Active_Invincible : Skill
{
    private Snake_Body_Head _Head;

    #region Awake, Start, Update
    private void Awake()
    {
        // Cached in Awake so it is set before Start or any button press uses it.
        _Head = GameManager.Instance._Player;
    }

    private void Start()
    {
        _reloadTime = Lib.Bal._invincibleCool;
        _reloadTimer = Lib.Bal._invincibleCool;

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

            // if challenge and not in mission, double speed
            if (!GameManager._isPause && UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == (int)SceneManagement.Element.Challenge && !ChallengeManager_Mission.InMission)
                _reloadTimer += 2 * Time.deltaTime;
        }
        else
            _reloadTimer = _reloadTime;

        // The timer restarts from 0 in Activate, so a plain ratio gives 0..1.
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
            AudioManager.Instance.PlayClip((int)AudioManager.Clip.Invincible, Lib.Aud._invincible);
            // The invincibility coroutine runs on the head, not on this component.
            _Head.StartCoroutine(_Head.Invincible(_value - _encryptionFloat));
            _reloadTimer = 0;

            // if special, extra speed
            if (_isSpecial)
                StartCoroutine(ExtraSpeed());
        }
    }

    /// <summary>
    /// Holds `_extraSpeed` at the special value for the same duration as the invincibility, then
    /// sets it back to 1.0.
    /// </summary>
    private System.Collections.IEnumerator ExtraSpeed()
    {
        _Head._extraSpeed = Lib.Bal._specialInvincibleSpeed;

        yield return Coroutine.WaitForSecondsInPlay(_value - _encryptionFloat);

        _Head._extraSpeed = 1.0f;
    }
    #endregion

    private void SetButton()
    {
        NGUIGame_SkillButton _SkillButton = GameObject.Find("skill_Widget").GetComponent<NGUIGame_SkillButton>();

        EventDelegate _Event = new EventDelegate(this, "Activate");
        _SkillButton.ActiveSkill(this, _Event);
    }
}
