/*
 * Active skill whose button press sends a line of 50 pooled explosions forward from the current
 * position. Start takes the cooldown from `Lib.Bal._singularityCool` and fills the timer so the
 * skill starts ready. Update refills the timer only while the game is not paused, with no
 * Challenge speed-up. Activate starts the Blasts coroutine and resets the timer to 0.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Skill_Active_Singularity : Skill
{
    #region _SingularityPrefab
    private GameObject _SingularityPrefab;
    #endregion

    #region Awake, Start, Update

    private void Awake()
    {
        _SingularityPrefab = Resources.Load<GameObject>("Prefabs/Player/playerSingularity2D");
    }

    private void Start()
    {
        _reloadTime = Lib.Bal._singularityCool;
        _reloadTimer = Lib.Bal._singularityCool;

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
        }
        else
            _reloadTimer = _reloadTime;

        // The timer restarts at 0, so a plain ratio gives 0..1.
        _reloadPer = _reloadTimer / _reloadTime;
    }
    #endregion

    #region ActivateSingularity
    /// <summary>
    /// Spawns a singularity at this position and activates it for `_value` − `_encryptionFloat`,
    /// with the same readiness check and timer reset as Activate.
    /// </summary>
    private void ActivateSingularity()
    {
        // if reload time arrive, & not pause
        if (_reloadTimer >= _reloadTime && !GameManager._isPause)
        {
            Snake_Singularity _Singularity = Util.CreateObject.PlayerSingularity(_SingularityPrefab, transform.position, Quaternion.identity);
            _Singularity.Activate(_value - _encryptionFloat);
            _reloadTimer = 0;
        }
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

        // if reload time arrive, & not pause
        if (_reloadTimer >= _reloadTime && !GameManager._isPause)
        {
            StartCoroutine(Blasts());
            _reloadTimer = 0;
        }
    }

    private System.Collections.IEnumerator Blasts()
    {
        // Position and direction are copied at launch, so the line keeps going straight even if
        // the player turns or moves afterwards.
        Vector2 _GenPos = transform.position;
        Vector2 _NextPos = transform.up;
        
        for (int i = 0; i < 50; i ++)
        {
            // Each blast is scattered within 1.5 units of the current step point.
            Snake_Blast _Blast = GameManager.Instance._PoolManager.PooledExplosion(_GenPos + Random.insideUnitCircle * 1.5f);
            _Blast.Blast(1.0f, 1.0f);

            // Steps 0.5 units per blast, so the 50th blast is centred 24.5 units from the start
            // point.
            _GenPos += _NextPos * 0.5f;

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
}
