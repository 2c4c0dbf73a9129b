/*
 * Gives the player head a rechargeable extra point of health while the skill is active. Start
 * raises the head's _health to the shield maximum and waits for a hit to drop it. It then resets
 * _reloadTimer to _encryptionFloat and waits for Update to refill it to _value before restoring
 * the point. Deactivation drops health to 1 until the skill is active again.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;

public class Skill_Passive_Shield : Skill
{
    IEnumerator Start()
    {
        // With maximum 2 the head starts at 1 and each charge lifts it to 2, so one hit is
        // absorbed per charge; special raises this to 3.
        float _maxHealth = 2F;
        if (_isSpecial) _maxHealth = 3F;

        _reloadTimer = _value;
        SetButton();

        Snake_Body_Head _Head = GameManager.Instance._Player;

        _Head._health = _maxHealth - 1;
        GameObject go_Shield = Instantiate(Resources.Load("Prefabs/Player/playerShield2D")) as GameObject;
        go_Shield.transform.parent = _Head.transform;

        WaitUntil waitHealth = new WaitUntil(() => _Head._health < _maxHealth || !_isActive);
        WaitUntil waitReload = new WaitUntil(() => _reloadTimer == _value || !_isActive);
        WaitUntil waitActive = new WaitUntil(() => _isActive);

        while (true)
        {
            if (!_isActive)
            {
                _Head._health = 1;
                yield return waitActive;
                _Head._health = _maxHealth - 1;
            }
            if (_isActive)
            {
                AudioManager.Instance.PlayClip(Lib.Aud._shieldIndex, Lib.Aud._shield);
                _Head._health += 1;
                yield return waitHealth;
            }
            if (_isActive)
            {
                _reloadTimer = (float)_encryptionFloat;
                yield return waitReload;
            }
        }
    }


    void Update()
    {
        if (_reloadTimer < _value)
        {
            if (!GameManager._isPause) _reloadTimer += Time.deltaTime;
            // Outside a mission in the challenge scene this adds twice deltaTime on top of the
            // normal step.
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == Lib.Scn._05ChallengePlay && !ChallengeManager_Mission.InMission) _reloadTimer += Time.deltaTime * 2F;
        }
        else
        {
            // Clamping to exactly _value is what lets waitReload's equality test fire.
            _reloadTimer = _value;
        }
        _reloadPer = ((float)_reloadTimer - (float)_encryptionFloat) / ((float)_value - (float)_encryptionFloat);
    }


    void SetButton()
    {
        NGUIGame_SkillButton OBJ_mySkillButton = GameObject.Find("skill_Widget").GetComponent<NGUIGame_SkillButton>();
        OBJ_mySkillButton.PassiveSkill(this);
    }
}
