/*
 * Passive skill that, once at Start, registers with the skill button, widens the player's blast
 * radius, and raises blast damage when special.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Skill_Passive_BigBomb : Skill
{
    #region Start
    private void Start()
    {
        SetButton();
        // The radius becomes 1 + (`_value` − `_encryptionFloat`) percent, so 20 gives 1.2.
        Snake_Body_Head _Head = GameManager.Instance._Player;

        // increased value
        _Head._blastRadius = 1 + ((float)_value - _encryptionFloat) * 0.01f;

        // if special, improved blast damage
        if (_isSpecial)
            _Head._blastDamage = Lib.Bal._specialBigBombDamage;
    }
    #endregion

    private void SetButton()
    {
        NGUIGame_SkillButton _SkillButton = GameObject.Find("skill_Widget").GetComponent<NGUIGame_SkillButton>();
        _SkillButton.PassiveSkill(this);
    }
}
