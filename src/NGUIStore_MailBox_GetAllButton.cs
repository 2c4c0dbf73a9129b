using UnityEngine;

public class NGUIStore_MailBox_GetAllButton : MonoBehaviour
{
	/// <summary>
	/// 버튼 눌림 표시 어색함을 막기 위한 스프라이트
	/// </summary>
	private UISprite _Sprite;
	/// <summary>
	/// 버튼 눌림 표시 어색함을 막기 위한 라벨
	/// </summary>
	private UILabel _Label;
	/// <summary>
	/// The label moves 6 units lower while pressed, from 9 to 3, so it follows the sprite.
	/// </summary>
	private Vector2 _LabelOnPos = new Vector2(0, 3), _LabelOffPos = new Vector2(0, 9);
	
	void Awake()
	{
		_Sprite = GetComponentInChildren<UISprite>();
		_Label = GetComponentInChildren<UILabel>();
	}

	private void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);
			_Sprite.spriteName = "store_mailBoxGetAllBtn_on";
			_Label.transform.localPosition = _LabelOnPos;
		}
		else
		{
			_Sprite.spriteName = "store_mailBoxGetAllBtn_off";
			_Label.transform.localPosition = _LabelOffPos;
		}
	}
	
	private void OnClick()
	{
		GetComponentInParent<NGUIStore_MailBox>().GetAllButton();
	}
}
