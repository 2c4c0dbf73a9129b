/*
 * Runs the mission-result overlay. ShowMissionResult fills the reward info, fades this widget in,
 * shows the success banner for three seconds and then hands over to the result panel.
 * ContinueMission starts the next mission, hides the result panel and fades out. The fade
 * coroutines share _isActive, so a newer fade in the opposite direction ends an older one.
 */
using UnityEngine;
using System.Collections;

public class NGUIChallenge_MissionResult : MonoBehaviour {

	bool			_isActive;

	UIWidget		_Widget;

	NGUIChallenge_MissionResult_Complete	_NGUIComplete;
	NGUIChallenge_MissionResult_Result		_NGUIResult;

	void Awake()
	{
		_Widget=GetComponent<UIWidget>();

		_NGUIComplete=this.transform.Find("complete_Widget").GetComponent<NGUIChallenge_MissionResult_Complete>();
		_NGUIResult=this.transform.Find("result_Widget").GetComponent<NGUIChallenge_MissionResult_Result>();
	}

	void Start()
	{
		_Widget.alpha=0f;
	}

	public void DestroyAllReward()
	{
		_NGUIResult.DestroyAllReward();
	}

	public void SetNextReward()
	{
		_NGUIResult.AddNextReward();
	}

	public void ShowMissionResult()
	{
		_NGUIResult.SetRewardInfo();
		StartCoroutine(FadeEffect(true));
		StartCoroutine(ShowComplete());
	}

	IEnumerator ShowComplete()
	{
		_NGUIComplete.ShowSuccess();
		yield return Coroutine.ThreeSeconds;
		_NGUIComplete.HideSuccess();
		_NGUIResult.ShowResult();
	}

	public void ContinueMission()
	{
		ChallengeManager.Instance._MissionManager.StartNextMission();
		_NGUIResult.HideResult();
		StartCoroutine(FadeEffect(false));
	}
	
	IEnumerator FadeEffect(bool isIn)
	{
		if(isIn)
		{
			_isActive=true;
			// Alpha rises by 5 per second, so a full fade takes about 0.2 s. The loop stops early
			// once a fade-out clears _isActive.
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
