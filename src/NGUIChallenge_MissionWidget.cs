/*
 * Shows the in-mission HUD panel with the mission index, monster icon, objective text with
 * progress, and remaining time. Update fades the panel in or out as
 * ChallengeManager_Mission.InMission changes. Callers push updates through the public Update*
 * methods.
 */
using UnityEngine;
using System.Collections;

public class NGUIChallenge_MissionWidget : MonoBehaviour {

	UILabel							_MissionLabel;
	UISprite						_InfoSprite;

	NGUIChallenge_MissionTimeLabel	_TimeLabel;
	NGUILabel_Localization			_InfoLabel;

	bool			_isVisible;
	UIWidget		_Widget;

	string			_missionInfo;
	string			_missionProgress;

	void Awake()
	{
		_MissionLabel=transform.Find("missionIndex_Label").GetComponent<UILabel>();
		_InfoSprite=transform.Find("missionInfo_Sprite").GetComponent<UISprite>();
		_InfoLabel=transform.Find("missionInfo_Label").GetComponent<NGUILabel_Localization>();
		_TimeLabel=transform.Find("missionTime_Label").GetComponent<NGUIChallenge_MissionTimeLabel>();
		_Widget=GetComponent<UIWidget>();
	}

	void Start()
	{
		_Widget.alpha=0f;

		// The panel anchors to the top-left of the camera for layer 5 in the parent's space. x is
		// then forced to -350 and the panel is lowered by 80 units.
		Vector2 tempPos = NGUITools.FindCameraForLayer(5).ViewportToWorldPoint(new Vector2(0f,1f));
		tempPos=transform.parent.InverseTransformPoint(tempPos);
		tempPos.x=-350f;
		tempPos.y-=80f;
		transform.localPosition=tempPos;
	}

	void Update()
	{
		if(ChallengeManager_Mission.InMission)
		{
			// FadeEffect flips _isVisible at once, so each change of InMission starts a single
			// fade instead of one per frame.
			if(!_isVisible)
			{
				StartCoroutine(FadeEffect(true));
			}
		}
		else
		{
			if(_isVisible)
			{
				StartCoroutine(FadeEffect(false));
			}
		}
	}

	IEnumerator FadeEffect(bool isIn)
	{
		if(isIn)
		{
			_isVisible=true;
			while(_Widget.alpha<1f && _isVisible)
			{
				_Widget.alpha+=5f*Time.deltaTime;
				yield return 0;
			}
		}
		else
		{
			_isVisible=false;
			while(_Widget.alpha>0f && !_isVisible)
			{
				_Widget.alpha-=5f*Time.deltaTime;
				yield return 0;
			}
		}
	}

	public void UpdateMissionIndex()
	{
		_MissionLabel.text=ChallengeManager_Mission.StageIndex;
	}

	public void UpdateTime(float time)
	{
		_TimeLabel.UpdateLabel(time);
	}
	
	public void UpdateInfo(int textNo, int monIndex, int cntCond, float timeCond)
	{
		SetSprite(monIndex);

		Vector2 tempPos=_InfoLabel.transform.localPosition;
		// With no monster icon the text is centred. Otherwise it is left-pivoted at x -160 to
		// leave room for the sprite.
		if(monIndex==0)
		{
			_InfoLabel.UILabel.pivot=UIWidget.Pivot.Center;
			tempPos.x=0f;
		}
		else
		{
			_InfoLabel.UILabel.pivot=UIWidget.Pivot.Left;
			tempPos.x=-160f;
		}
		_InfoLabel.transform.localPosition=tempPos;

		// The objective text is cached in _missionInfo with placeholders filled, so that
		// UpdateProgress can rebuild the label. The text is shown black through NGUI colour
		// markup.
		_missionInfo=Util.Other.FindText(DataManager.TextNodeList,"NO", textNo, "KEYNO", 1,OptionManager.Language);

		if(cntCond!=0)
		{
			_missionInfo=_missionInfo.Replace("%c",cntCond.ToString());
		}

		if(timeCond!=0f)
		{
			_missionInfo=_missionInfo.Replace("%t",timeCond.ToString("f0"));
		}

		_InfoLabel.SetText("[000000]"+_missionInfo);
	}

	public void UpdateProgress(int progress, int cntCond)
	{
		// Zero progress shows the plain objective. Otherwise red "n/max" is appended, clamped so
		// that 7 of 5 shows "5/5".
		if(progress==0)
		{
			_InfoLabel.SetText("[000000]"+_missionInfo);
		}
		else
		{
			progress=Mathf.Clamp(progress,0,cntCond);
			_missionProgress = progress.ToString() + "/" + cntCond.ToString();
			_InfoLabel.SetText("[000000]"+_missionInfo+" - [FF0000]"+_missionProgress);
		}
	}



	void SetSprite(int monIndex)
	{
		// Uses the same icon mapping as the mission intro: 0 hides it, above 20 is boss (purple),
		// 11–20 is elite (red), and the sprite is 30000 plus the last digit.
		if(monIndex!=0)
		{
			int intMonKey=30000;
			bool isElite=false;
			bool isBoss=false;
			if(monIndex>20)
			{
				isBoss=true;
			}
			else if(monIndex>10)
			{
				isElite=true;
			}
			intMonKey+= monIndex%10;
			
			_InfoSprite.spriteName=intMonKey.ToString();
			if(isElite)
			{
				_InfoSprite.color=Color.red;
			}
			else if(isBoss)
			{
				_InfoSprite.color=new Color(0.9f,0.25f,0.9f);
			}
			else
			{
				_InfoSprite.color=Color.white;
			}
			
			_InfoSprite.alpha=1f;
		}
		else
		{
			_InfoSprite.alpha=0f;
		}
	}
}
