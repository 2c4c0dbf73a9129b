/*
 * Swaps the exit button's sprite, with a click sound on press, and on click calls the enclosing
 * mailbox's exit.
 */
using UnityEngine;

public class NGUIStore_MailBox_Button : MonoBehaviour
{
	/// <summary>
	/// 버튼 누른 표시 변경용
	/// </summary>
	private UISprite _Sprite;
	
	void Awake()
	{
		_Sprite = GetComponentInChildren<UISprite>();
	}

	private void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);
			_Sprite.spriteName = "common_popUpExitBtn_on";
		}
		else
		{
			_Sprite.spriteName = "common_popUpExitBtn_off";
		}
	}
	
	private void OnClick()
	{
		// Exit does nothing unless the mailbox is active.
		GetComponentInParent<NGUIStore_MailBox>().ExitButton();
	}
}
