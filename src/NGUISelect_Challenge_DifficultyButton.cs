/*
 * A challenge-mode difficulty button, one per _level. The choice lives in
 * ChallengeManager_Mission.StageLevel and persists in ObscuredPrefs under "ChallengeLevel". Start
 * lights the button matching the saved pref. A click writes both stores and lights the clicked
 * button. Any other lit button sees in Update that StageLevel moved and turns itself off, so the
 * highlight moves between buttons without them referencing each other.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NGUISelect_Challenge_DifficultyButton : MonoBehaviour
{
	public int _level;

	private UISprite _Sprite;
	private UILabel _Label;
	private bool _isClicked;

	/// <summary>
	/// "on" or "off" is appended to pick the sprite for each state.
	/// </summary>
	private string _spriteName = "select_difficultyBtn_";
	/// <summary>
	/// The lit label sits 8 units lower than the unlit one.
	/// </summary>
	private Vector2 _LabelOnPos = new Vector2(0, -3);
	private Vector2 _LabelOffPos = new Vector2(0, 5);
	private Color _LabelOnColor = new Color32(238, 170, 51, 255);
 
	private void Awake()
	{
		_Sprite = GetComponentInChildren<UISprite>();
		_Label = GetComponentInChildren<UILabel>();
	}

	private void Start()
	{
		// Only the button matching the saved pref seeds StageLevel, so a previous choice is
		// restored without a click.
		if (ObscuredPrefs.GetInt("ChallengeLevel") == _level)
		{
			ChallengeManager_Mission.StageLevel = _level;
			_isClicked = true;
			_Sprite.spriteName = _spriteName + "on";
			_Label.transform.localPosition = _LabelOnPos;
			_Label.color = _LabelOnColor;
		}
		else 
		{
			_isClicked = false;
			_Sprite.spriteName = _spriteName + "off";
			_Label.transform.localPosition = _LabelOffPos;
			_Label.color = Color.white;
		}
	}
	
	private void Update()
	{
		if (_isClicked)
		{
			// Only a lit button polls here; unlit ones wait for their own click.
			if (ChallengeManager_Mission.StageLevel != _level)
			{
				_isClicked = false;
				_Sprite.spriteName = _spriteName + "off";
				_Label.transform.localPosition = _LabelOffPos;
				_Label.color = Color.white;
			}
		}
	}

	private void OnClick()
	{
		// Levels above the best reached challenge level are locked, and levels 1 to 3 each show
		// their own popup; other locked levels still fall through and get selected.
		if (SelectManager.Instance._bestChellengeLevel < _level)
		{
			if (_level == 1)
			{
				Util.OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50046);
				return;
			}
			else if (_level == 2)
			{
				Util.OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50047);
				return;
			}
			else if (_level == 3)
			{
				Util.OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50072);
				return;
			}
		}
 
		AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);
 		ObscuredPrefs.SetInt("ChallengeLevel", _level);
		ChallengeManager_Mission.StageLevel = _level;
		_isClicked = true;
		_Sprite.spriteName = _spriteName + "on";
		_Label.transform.localPosition = _LabelOnPos;
		_Label.color = _LabelOnColor;
	}
}
