/*
 * Swaps the sort button's sprite and label offset on press and release, plays a click sound on
 * press, and has the card panel rearrange its cards on click.
 */
using UnityEngine;

public class NGUIMerge_SortButton : MonoBehaviour
{
	/// <summary>
	/// 스프라이트 부모 변수
	/// </summary>
	private UISprite _Sprite;
	/// <summary>
	/// 라벨 부모 변수
	/// </summary>
	private UILabel _Label;
	/// <summary>
	/// The pressed label sits at y -1 and the released label at y 2.
	/// </summary>
	private Vector2 _LabelOnPos = new Vector2(0, -1), _LabelOffPos = new Vector2(0, 2);
	
	void Awake()
	{
		_Sprite = GetComponentInChildren<UISprite>();
		_Label = GetComponentInChildren<UILabel>();
	}
	
	void OnPress(bool _isPressed)
	{
		if (_isPressed)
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
	
	void OnClick()
	{
		GameObject.Find("card_Panel").GetComponent<NGUIMerge_CardPanel>().ArrangeCards();
	}
}
