/*
 * A challenge-mode play button that stays dimmed and ignores input until a card is chosen
 * (SelectManager._Card) and StageLevel is not -1. Update re-checks this every frame. OnPress and
 * OnClick both test _isActive, so a dimmed button neither animates nor starts play.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NGUISelect_Challenge_PlayButton : MonoBehaviour
{
	private bool _isActive;
	private UISprite _Sprite;
	private UILabel _Label;
	/// <summary>
	/// The pressed label sits 12 units lower than the released one.
	/// </summary>
	private Vector2 _LabelOnPos = new Vector2(0, 1);
	private Vector2 _LabelOffPos = new Vector2(0, 13);

	private void Awake()
	{
		_Sprite = transform.Find("play_Sprite").GetComponent<UISprite>();
		_Label = transform.Find("play_Label").GetComponent<UILabel>();
	}

	private void Start()
	{
		_Sprite.alpha = 0.5f;
		_Label.alpha = 0.25f;
	}

	private void Update()
	{
		if (SelectManager._Card != null && ChallengeManager_Mission.StageLevel != -1) 
		{
			// Alpha is written only when the state flips, not on every frame.
			if (!_isActive)
			{
				_isActive = true;
				_Sprite.alpha = 1;
				_Label.alpha = 1;
 			}
 		}
 		else
 		{
 			if (_isActive)
 			{
 				_isActive = false;
 				_Sprite.alpha = 0.5f;
 				_Label.alpha = 0.25f;
	 		}
	 	}
	}
 
	public void OnPress(bool isPressed)
	{
		if (_isActive) 
		{
			if (isPressed)
			{
				AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);
				_Sprite.spriteName = "select_playBtn_on";
				_Label.transform.localPosition = _LabelOnPos;
			}
			else 
			{
				_Sprite.spriteName = "select_playBtn_off";
				_Label.transform.localPosition = _LabelOffPos;
 			}
 		}
	}
	
	public void OnClick()
	{
		if (_isActive)
		{
			SelectManager.Instance.ChallengePlayButton();
		}
	}
}
