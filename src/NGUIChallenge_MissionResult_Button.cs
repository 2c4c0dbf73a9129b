/*
 * Drives one button on the mission-result panel. Start chooses a sprite prefix and
 * pressed/released label offsets from _buttonIndex, and OnPress swaps between them. OnClick
 * forwards the index to the parent NGUIChallenge_MissionResult_Result. ShowButton and HideButton
 * set visibility and _isActive together, so a hidden button ignores clicks.
 */
using UnityEngine;

public class NGUIChallenge_MissionResult_Button : MonoBehaviour {

	public int 			_buttonIndex;

	bool				_isActive;

	UIWidget			_Widget;
	UISprite			_Sprite;
	UILabel				_Label;

	string				_spriteName;
	Vector2				_LabelOnPos;
	Vector2				_LabelOffPos;

	void Awake()
	{
		_Widget=GetComponent<UIWidget>();
		_Sprite=GetComponentInChildren<UISprite>();
		_Label=GetComponentInChildren<UILabel>();
	}

	void Start()
	{
		// Index 2 uses the settle sprite with lower label offsets, and 0, 1 and 3 share the
		// default look. Any other index leaves the prefix and positions unset.
		if(_buttonIndex==0)
		{
			_spriteName="challenge_defaultBtn_";
			_LabelOnPos=new Vector2(0f,-2f);
			_LabelOffPos=new Vector2(0f,10f);
		}
		else if(_buttonIndex==1)
		{
			_spriteName="challenge_defaultBtn_";
			_LabelOnPos=new Vector2(0f,-2f);
			_LabelOffPos=new Vector2(0f,10f);
		}
		else if(_buttonIndex==2)
		{
			_spriteName="challenge_settleBtn_";
			_LabelOnPos=new Vector2(0f,-37f);
			_LabelOffPos=new Vector2(0f,-25f);
		}
		else if(_buttonIndex==3)
		{
			_spriteName="challenge_defaultBtn_";
			_LabelOnPos=new Vector2(0f,-2f);
			_LabelOffPos=new Vector2(0f,10f);
		}
	}

	public void HideButton()
	{
		_isActive=false;
		_Widget.alpha=0f;
	}

	public void ShowButton()
	{
		_isActive=true;
		_Widget.alpha=1f;
	}

	public void OnPress(bool isPressed)
	{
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

	public void SetStageLabel()
	{
		string text = Util.Other.FindText(DataManager.TextNodeList,"NO",50042,"KEYNO", 1,OptionManager.Language);
		// The looked-up text is prefixed with the one-based stage number: StageLevel 2 gives "3 "
		// followed by the text.
		text = ChallengeManager_Mission.StageLevel + 1 + " " + text;
		this.transform.Find("settle_Label/stage_Label").GetComponent<NGUILabel_Localization>().SetText(text);
	}

	public void OnClick()
	{
		// A button hidden through HideButton still receives clicks, so this check stops them from
		// reaching the result panel.
		if(_isActive==true)
		{
			GetComponentInParent<NGUIChallenge_MissionResult_Result>().Button(_buttonIndex);
		}
	}
}
