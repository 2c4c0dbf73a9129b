/*
 * A sort button for the select screen's card list. A press swaps the sprite and nudges the label;
 * a click calls ArrangeCards, which alternates between its two orders on each call.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NGUISelect_SortButton : MonoBehaviour
{
	private UISprite _Sprite;
	private UILabel _Label;
 	
	private Vector2 _LabelOnPos = new Vector2(0, -1);
	private Vector2 _LabelOffPos = new Vector2(0, 2);

	private void Awake()
	{
		_Sprite = GetComponentInChildren<UISprite>();
		_Label = GetComponentInChildren<UILabel>();
	}

	private void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);
			_Sprite.spriteName = "common_sortBtn_on";
			_Label.transform.localPosition = _LabelOnPos;
		}
		else
		{
			_Sprite.spriteName = "common_sortBtn_off";
			_Label.transform.localPosition = _LabelOffPos;
		}
	}

	private void OnClick()
	{
		// Looked up by name on every click, so an active object named "card_Panel" must exist,
		// since GameObject.Find skips inactive objects.
		GameObject.Find("card_Panel").GetComponent<NGUISelect_CardPanel>().ArrangeCards();
	}
}
