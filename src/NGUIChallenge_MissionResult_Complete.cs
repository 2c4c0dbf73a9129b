/*
 * Shows and hides the mission-complete banner. ShowSuccess plays the tween, fades the widget in
 * and starts a light flicker, and HideSuccess fades it out. FadeEffect sets _isActive, and both
 * coroutines read it, so fading out also ends the flicker.
 */
using UnityEngine;
using System.Collections;

public class NGUIChallenge_MissionResult_Complete : MonoBehaviour {

	bool					_isActive;

	UIWidget				_Widget;
	UIPlayTween				_PlayTween;
	UISprite				_LightSprite;

	void Awake()
	{
		_Widget=GetComponent<UIWidget>();
		_PlayTween=GetComponent<UIPlayTween>();
		_LightSprite=transform.Find("light_Sprite").GetComponent<UISprite>();
	}

	void Start()
	{
		_Widget.alpha=0f;
	}

	public void ShowSuccess()
	{
		_PlayTween.Play(true);
		StartCoroutine(ShowLight());
		StartCoroutine(FadeEffect(true));
	}

	IEnumerator ShowLight()
	{
		_LightSprite.alpha=0f;
		yield return Coroutine.HalfSecond;
		_LightSprite.alpha=0.4f;
		// The light stays hidden for half a second, then shows at 40% alpha. Random.Range with
		// integer bounds excludes 3, so each tenth of a second it picks one of three sprite names
		// ending 0, 1 or 2.
		while(_isActive)
		{
			_LightSprite.spriteName="common_light_0" + Random.Range(0,3);
			yield return Coroutine.TenthASecond;
		}
	}

	public void HideSuccess()
	{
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
		}
	}

}
