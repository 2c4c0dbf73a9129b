/*
 * Active skill that fires one shared EMP object on a cooldown of `_value`. Start instantiates the
 * EMP prefab once and keeps its Snake_EMP, so every activation calls `Activate` on that same
 * instance. Update refills `_reloadTimer` and publishes `_reloadPer` for the button. In the
 * Challenge scene outside a mission the refill adds deltaTime plus 2 * deltaTime, three times the
 * normal rate. The button calls Activate through the EventDelegate registered in SetButton.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class Skill_Active_EMP : Skill
{
    #region _Emp
    private Snake_EMP _Emp;
    #endregion

    #region Awake, Start, Update

    private void Start()
    {
        GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/Player/playerEMP2D"));
        _Emp = go.GetComponent<Snake_EMP>();
        _Emp._isSpecial = _isSpecial;

        // Starting the timer full makes the skill usable on the first press.
        _reloadTimer = _value;
        SetButton();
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
            if (!GameManager._isPause && UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == (int)SceneManagement.Element.Challenge && !ChallengeManager_Mission.InMission)
                _reloadTimer += 2 * Time.deltaTime;
        }
        else
            _reloadTimer = _value;

        // Maps the timer from [`_encryptionFloat`, `_value`] onto 0..1. For example, with
        // `_encryptionFloat` 1 and `_value` 11, a timer of 6 gives 0.5.
        _reloadPer = (_reloadTimer - _encryptionFloat) / (_value - _encryptionFloat);
    }
    #endregion

    #region Activate
    public void Activate()
    {
        if (!_isActive)
            return;

        if (_reloadTimer >= _value && !GameManager._isPause)
        {
            AudioManager.Instance.PlayClip((int)AudioManager.Clip.Emp, Lib.Aud._emp);
            _Emp.Activate();
            // Resetting to `_encryptionFloat` rather than 0 puts `_reloadPer` back at exactly 0
            // under the mapping in Update.
            _reloadTimer = _encryptionFloat;
        }
    }
    #endregion

    private void SetButton()
    {
        NGUIGame_SkillButton _SkillButton = GameObject.Find("skill_Widget").GetComponent<NGUIGame_SkillButton>();

        EventDelegate _Event = new EventDelegate(this, "Activate");
        _SkillButton.ActiveSkill(this, _Event);
    }
}
