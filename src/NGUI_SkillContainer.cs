/*
 * Drives one skill button. SetSkillInfo stores a skill's number, level, value and format and
 * updates the icon, label and glow; EmptyInfo clears them. A click opens the skill description
 * popup with the stored data, but only while a skill is set, since EmptyInfo resets the number to
 * 0. The question sprite stays hidden while TitleManager._firstPlay is true.
 */
using UnityEngine;

public class NGUI_SkillContainer : MonoBehaviour
{
	private int _skillNo;
	private int _skillLevel;
	private float _skillValue;
	private string _floatPoint;
	private UISprite _GlowSprite;
	private UISprite _SkillSprite;
	private UISprite _QuestionSprite;
	private NGUILabel_Localization _SkillLabel;

	private void Awake()
	{
		_GlowSprite = transform.Find ("glow_Sprite").GetComponent<UISprite> ();
		_SkillSprite = transform.Find("skill_Sprite").GetComponent<UISprite>();
		_QuestionSprite = transform.Find ("question_Sprite").GetComponent<UISprite> ();
		_SkillLabel = transform.Find("skill_Label").GetComponent<NGUILabel_Localization>();
	}
	
	private void Start()
	{
		if(TitleManager._firstPlay)
			_QuestionSprite.alpha = 0;
	}
	
	private void OnClick()
	{
		if(_skillNo != 0)
		{
			NGUIPopUp_SkillDescription skillPopUp = Util.OtherNGUI.SkillDescription(GameObject.Find ("popUp_Panel"));
			skillPopUp.SetText(_skillNo, _skillLevel, _skillValue, _floatPoint);
		}
	}
	
	public void SetSkillInfo(int targetSkillNo, int targetSkillLevel, float targetSkillValue, string targetFloatPoint)
	{
		if(TitleManager._firstPlay == false)
			_QuestionSprite.alpha = 1;
		_SkillSprite.alpha = 1;
		_skillNo = targetSkillNo;
		_skillLevel = targetSkillLevel;
		_skillValue = targetSkillValue;
		_floatPoint = targetFloatPoint;
		_SkillSprite.spriteName = _skillNo.ToString();
		// _floatPoint is a numeric format such as "f2", so a value of 1.5 shows as "1.50".
		_SkillLabel.SetSkillNameNValue(_skillNo, _skillValue.ToString(_floatPoint));
		_GlowSprite.GetComponent<TweenAlpha> ().ResetToBeginning ();
		
		// Skills numbered 30100 and above glow, the same threshold NGUI_Card uses.
		if (_skillNo >= 30100)
			_GlowSprite.gameObject.SetActive (true);
		else
			_GlowSprite.gameObject.SetActive (false);
	}
	
	public void EmptyInfo()
	{
		// _skillLevel is left unchanged; it is only read when _skillNo is not 0.
		_skillNo = 0;
		_skillValue = 0;
		_floatPoint = string.Empty;
		_GlowSprite.gameObject.SetActive (false);
		_SkillSprite.alpha = 0;
		_QuestionSprite.alpha = 0;
		_SkillLabel.EmptyText();
	}
}
