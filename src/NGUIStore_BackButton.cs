/*
 * Plays a click sound on press and passes the click to the store manager's back action.
 */
using UnityEngine;

public class NGUIStore_BackButton : MonoBehaviour
{
	private void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);
		}
	}
	
	private void OnClick()
	{
		StoreManager.Instance.BackButton();
	}
}
