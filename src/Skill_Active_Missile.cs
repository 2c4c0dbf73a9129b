/*
 * Active skill that fires a three-way spread of player projectiles on a cooldown of `_value`.
 * Awake loads the projectile prefab. Start fills the timer so the first press fires, and registers
 * Activate with the skill button. Update refills `_reloadTimer` and writes `_reloadPer`. The
 * refill is three times faster in the Challenge scene outside a mission, since 2 * deltaTime is
 * added on top of deltaTime.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class Skill_Active_Missile : Skill
{
    #region _BulletPrefab
    private GameObject _BulletPrefab;
    #endregion

    #region Awake, Start, Update

    private void Awake()
    {
        // Loaded once and passed to every spawn call.
        _BulletPrefab = Resources.Load<GameObject>("Prefabs/Player/playerProjectile2D");
    }

    private void Start()
    {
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

        // Maps [`_encryptionFloat`, `_value`] to 0..1. Activate resets the timer to
        // `_encryptionFloat`, so the bar restarts at 0.
        _reloadPer = (_reloadTimer - _encryptionFloat) / (_value - _encryptionFloat);
    }
    #endregion

    #region Activate
    public void Activate()
    {
        if (!_isActive)
            return;

        // if reload time arrive, and not pause
        if (_reloadTimer >= _value && !GameManager._isPause)
        {
            AudioManager.Instance.PlayClip((int)AudioManager.Clip.Missile, Lib.Aud._missile);
            // All three shots spawn one world unit ahead along the local up axis; this one keeps
            // the current heading.
            Util.CreateObject.PlayerProjectile(_BulletPrefab, transform.position + transform.TransformDirection(Vector2.up), transform.rotation, _isSpecial);
            // The other two shots are rotated +30 and −30 degrees about Z, giving a 60-degree fan.
            Util.CreateObject.PlayerProjectile(_BulletPrefab, transform.position + transform.TransformDirection(Vector2.up), Quaternion.Euler(transform.eulerAngles + new Vector3(0, 0, 30)), _isSpecial);
            Util.CreateObject.PlayerProjectile(_BulletPrefab, transform.position + transform.TransformDirection(Vector2.up), Quaternion.Euler(transform.eulerAngles + new Vector3(0, 0, -30)), _isSpecial);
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
