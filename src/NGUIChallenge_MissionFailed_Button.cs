/*
 * Drives one button on the mission-failed screen. Start picks a sprite-name prefix and two label
 * offsets from _buttonIndex, OnPress swaps the sprite and label position, and OnClick reports the
 * index to the parent NGUIChallenge_MissionFailed.
 */
using UnityEngine;

public class NGUIChallenge_MissionFailed_Button : MonoBehaviour {

	public int _buttonIndex;
	UISprite		_Sprite;
	UILabel			_Label;
	Vector2			_LabelOnPos;
	Vector2			_LabelOffPos;

	string			_spriteName;
	
	void Awake()
	{
		_Sprite=GetComponentInChildren<UISprite>();
		_Label=GetComponentInChildren<UILabel>();
	}

	void Start()
	{
		// Indexes 0 and 1 share the default look, and 2 uses the continue look. Any other index
		// only logs a warning and leaves the prefix and both positions unset.
		switch(_buttonIndex)
		{
		case 2:
			_LabelOnPos=new Vector2(0f,6f);
			_LabelOffPos=new Vector2(0f,18f);
			_spriteName="challenge_failContinueBtn_";
			break;
		case 1:
			_LabelOnPos=new Vector2(0f,-2f);
			_LabelOffPos=new Vector2(0f,7f);
			_spriteName="challenge_failDefaultBtn_";
			break;
		case 0:
			_LabelOnPos=new Vector2(0f,-2f);
			_LabelOffPos=new Vector2(0f,7f);
			_spriteName="challenge_failDefaultBtn_";
			break;
		default	:
			Debug.LogWarning("Wrong Index: " + _buttonIndex);
			break;
		}
	}

	public void OnPress(bool isPressed)
	{
		// On press it plays the button clip, shows the "on" sprite and drops the label (e.g. y 18
		// to 6 for index 2) to sit on the pushed face; on release it restores both.
		if(isPressed)
		{
			AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex,Lib.Aud._button);
			_Sprite.spriteName=_spriteName+"on";
			_Label.transform.localPosition=_LabelOnPos;
		}
		else
		{
			_Sprite.spriteName=_spriteName+"off";
			_Label.transform.localPosition=_LabelOffPos;
		}
	}
	
	public void OnClick()
	{
		GetComponentInParent<NGUIChallenge_MissionFailed>().Button(_buttonIndex);
	}

}
