/*
 * Plays the mission intro. Start fades the panel in and runs a countdown of 3, 2, 1, then a start
 * sprite, then a fade-out that destroys the object. SetMission fills the mission text, icon and
 * index label, so it is meant to be called while the intro is showing.
 */
using UnityEngine;
using System.Collections;

public class NGUIChallenge_MissionStart : MonoBehaviour {

	public bool		_isActive;

	UIWidget		_Widget;
	UIWidget		_TimerWidget;
	UILabel			_CountLabel;
	UISprite		_StartSprite;

	void Awake()
	{
		_Widget=GetComponent<UIWidget>();
		_TimerWidget=transform.Find("timer_Widget").GetComponent<UIWidget>();
		_CountLabel=transform.Find("timer_Widget/count_Label").GetComponent<UILabel>();
		_StartSprite=transform.Find("start_Sprite").GetComponent<UISprite>();
	}

	void Start()
	{
		_Widget.alpha=0f;
		_CountLabel.alpha=0f;
		_StartSprite.alpha=0f;

		// Both coroutines start together, so the countdown begins while the panel is still fading
		// in.
		StartCoroutine(FadeEffect(true));
		StartCoroutine(CountDown());
	}

	public void SetMission(int textNo, int monIndex, int cntCond, float timeCond)
	{
		string temp=Util.Other.FindText(DataManager.TextNodeList,"NO", textNo, OptionManager.Language);

		// %c and %t are replaced only when their condition is non-zero. The time is shown without
		// decimals, e.g. 30.4 shows as "30".
		if(cntCond!=0)
		{
			temp=temp.Replace("%c",cntCond.ToString());
		}

		if(timeCond!=0f)
		{
			temp=temp.Replace("%t",timeCond.ToString("f0"));
		}

		SetSprite(monIndex,transform.Find("timer_Widget/missionInfo_Container/missionInfo_Sprite").GetComponent<UISprite>());
		transform.Find("timer_Widget/missionInfo_Container/missionInfo_Label").GetComponent<NGUILabel_Localization>().SetText(temp);
		transform.Find("timer_Widget/missionInfo_Container/missionIndex_Label").GetComponent<UILabel>().text="Mission " + ChallengeManager_Mission.StageIndex;
	}

	IEnumerator CountDown()
	{
		yield return Coroutine.WaitForSecondsInPlay(0.5f);
		transform.Find("timer_Widget/chain_Sprite").GetComponent<Obj_Rotate>().enabled=true;
		transform.Find("timer_Widget/pin_Sprite").GetComponent<Obj_Rotate>().enabled=true;
		AudioManager.Instance.PlayClip(Lib.Aud._countIndex,Lib.Aud._count);
		// Each number stays for one second and replays the timer tween, so the start sprite
		// appears about 3.5 s after Start.
		for(int i=3;i>0;i--)
		{
			_CountLabel.text = i.ToString();
			_TimerWidget.GetComponent<UIPlayTween>().Play(true);
			yield return Coroutine.WaitForSecondsInPlay(1f);
		}
		
		StartCoroutine(StartSprite());
		
		// The timer fades at 4 per second, about 0.25 s, alongside the start sprite.
		while(_TimerWidget.alpha>0f)
		{
			_TimerWidget.alpha-=4f*Time.deltaTime;
			yield return 0;
		}
	}

	IEnumerator StartSprite()
	{
		_StartSprite.GetComponent<TweenAlpha>().PlayForward();
		_StartSprite.GetComponent<TweenScale>().PlayForward();
		
		yield return Coroutine.WaitForSecondsInPlay(1f);

		// The panel fade-out destroys this object at its end, which finishes the intro.
		StartCoroutine(FadeEffect(false));
	}

	IEnumerator FadeEffect(bool isIn)
	{
		if(isIn)
		{
			_isActive=true;
			while(_Widget.alpha<1f && _isActive)
			{
				_Widget.alpha+=5f*Time.deltaTime;
				yield return 0;
			}
		}
		else
		{
			_isActive=false;
			while(_Widget.alpha>0f && !_isActive)
			{
				_Widget.alpha-=5f*Time.deltaTime;
				yield return 0;
			}
			// The object is destroyed once alpha reaches 0, but only if a new fade-in has not
			// interrupted the loop.
			Destroy(gameObject);
		}
	}

	void SetSprite(int monIndex, UISprite sprite)
	{
		// Index 0 hides the icon. 1–10 is normal (white), 11–20 elite (red) and above 20 boss
		// (purple). The sprite is 30000 plus the last digit, e.g. 13 gives "30003" in red and 25
		// gives "30005" in purple.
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

			sprite.spriteName=intMonKey.ToString();
			if(isElite)
			{
				sprite.color=Color.red;
			}
			else if(isBoss)
			{
				sprite.color=new Color(0.9f,0.25f,0.9f);
			}
			else
			{
				sprite.color=Color.white;
			}

			sprite.alpha=1f;
		}
		else
		{
			sprite.alpha=0f;
		}
	}
}
