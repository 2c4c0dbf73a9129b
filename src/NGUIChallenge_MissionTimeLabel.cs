/*
 * Shows a remaining-time number: UpdateLabel fades it in while given positive times, and Update
 * fades it out once a non-positive time has zeroed _innerTime.
 */
using UnityEngine;

public class NGUIChallenge_MissionTimeLabel : MonoBehaviour {

	UILabel			_Label;
	float			_innerTime;

	void Awake()
	{
		_Label=GetComponent<UILabel>();
	}

	void Update()
	{
		if(_innerTime==0f && _Label.alpha>0f)
		{
			_Label.alpha-=5f*Time.deltaTime;
		}
	}

	public void UpdateLabel(float time)
	{
		if(time>0f)
		{
			if(_Label.alpha<1f)
			{
				_Label.alpha+=5f*Time.deltaTime;
			}

			// The text changes only when the time differs from the shown value by more than half a
			// second, e.g. 10 stays until 9.4.
			if(Mathf.Abs(time-_innerTime)>0.5f)
			{
				_innerTime=time;
				_Label.text=_innerTime.ToString("F0");
			}
		}
		else
		{
			_innerTime=0f;
		}
	}

}
