using UnityEngine;

public class NGUIStore_BackButton : MonoBehaviour
{
	/// <summary>
	/// Press only plays the click sound; the action runs on click.
	/// </summary>
	private void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			AudioManager.Instance.PlayClip(12, 0.5f);
		}
	}
	
	private void OnClick()
	{
		StoreManager.Instance.BackButton();
	}
}
