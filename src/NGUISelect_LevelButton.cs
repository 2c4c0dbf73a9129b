/*
 * A card level filter button. Each frame it compares its _level with the card panel's
 * _wantedCardLevel to pick the on or off look, so the highlight follows whichever level was last
 * set. A click asks SelectManager to change the filter.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NGUISelect_LevelButton : MonoBehaviour
{
	public int _level;
	
	private UISprite _Sprite;
	private UILabel _Label;
 	
	private Vector2 _LabelOnPos = new Vector2(0, -3);
	private Vector2 _LabelOffPos = new Vector2(0, 2);

	private void Awake()
	{
		_Sprite = GetComponentInChildren<UISprite>();
		_Label = GetComponentInChildren<UILabel>();
	}
 
	private void Update()
	{
		if (_level == SelectManager.Instance._CardPanel._wantedCardLevel)
		{
 			_Sprite.spriteName = "common_cardLvlBtn_on";
			_Label.transform.localPosition = _LabelOnPos;
		}
		else
		{
			_Sprite.spriteName = "common_cardLvlBtn_off";
			_Label.transform.localPosition = _LabelOffPos;
		}
	}
 
	private void OnClick()
	{
		SelectManager.Instance.WantedCardLevelButton(_level);
	}
}
