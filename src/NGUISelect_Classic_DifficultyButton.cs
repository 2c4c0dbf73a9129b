/*
 * A classic-mode difficulty button using the same pattern as the challenge buttons.
 * ClassicManager._level holds the choice and ObscuredPrefs "ClassicLevel" persists it. Lit buttons
 * unlight themselves in Update when the level changes. Start reads only ClassicManager._level, not
 * the pref.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NGUISelect_Classic_DifficultyButton : MonoBehaviour
{
	public int _level;

	private UISprite _Sprite;
	private UILabel _Label;
	private bool _isClicked;

	private string _spriteName = "select_difficultyBtn_";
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
		if (ClassicManager._level == _level)
		{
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
			if (ClassicManager._level != _level)
			{
				_isClicked = false;
				_Sprite.spriteName = _spriteName + "off";
				_Label.transform.localPosition = _LabelOffPos;
				_Label.color = Color.white;
			}
		}
	}

	public void OnClick()
	{
		// Level 2 stays locked until the best normal score reaches Lib.Bal._hardLevelLimit; below
		// that, a popup appears and the selection is unchanged.
		if (_level == 2 && SelectManager.Instance._bestNormalScore < Lib.Bal._hardLevelLimit)
		{
			Util.OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50002);
 		}
		else
		{
			AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);
 			ObscuredPrefs.SetInt("ClassicLevel", _level);
			ClassicManager._level = _level;
			_isClicked = true;
			_Sprite.spriteName = _spriteName + "on";
			_Label.transform.localPosition = _LabelOnPos;
			_Label.color = _LabelOnColor;
		}
		
		// Runs whether or not the selection went through, so a first-time player also gets the
		// tutorial popup after the locked-level popup.
		if(TitleManager._firstPlay)
		{
			Util.OtherNGUI.TutorialPopUp(GameObject.Find("popUp_Panel"));
		}
 
	}
}
