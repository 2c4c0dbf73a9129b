/*
 * Holds the shared settings for a skill component: sprite name, special flag, strength and reload
 * timing. They are stored in anti-cheat obscured types, which keep the values encoded in memory.
 */
using UnityEngine;

public class Skill : MonoBehaviour
{
	//Skill Parameters
	public string	_spriteName;

	public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool	_isSpecial;

	public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat	_value;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat	_encryptionFloat;

	public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat	_reloadTime;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat	_reloadTimer;

	public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool	_isActive = true;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat	_reloadPer = 1f;
}
