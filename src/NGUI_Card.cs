/*
 * Displays a card built from NGUI child sprites: background, image, two skill icons and two glow
 * overlays, all found by name in Awake. Assigning Card or FlatCard stores the card and restyles
 * the sprites for a level-9 super card, a normal card or an empty slot, then makes them visible.
 * The two setters differ only in sprite names and in where a lone skill icon goes. SwitchToFront
 * flashes a growing light sprite and swaps in a new card at its brightest point, while ShowBack,
 * Hide and SetDepth act on the same sprites directly.
 */
using UnityEngine;
using System.Collections;

public class NGUI_Card : MonoBehaviour
{
	public bool _showInfo;
	/// <summary>
	/// When true, an empty slot's background is tinted 80% grey.
	/// </summary>
	[HideInInspector]
	public bool _darkerNull;
	private Card _Card;
	private UISprite _CardSprite;
	private UISprite _ImgSprite;
	private UISprite _Skill1Sprite;
	private UISprite _Skill1GlowSprite;
	private UISprite _Skill2Sprite;
	private UISprite _Skill2GlowSprite;
	/// <summary>
	/// Prefab positions of the skill icons, captured in Awake so the setters can put them back
	/// after a lone skill was moved.
	/// </summary>
	private Vector2 _Skill1Pos;
	private Vector2 _Skill2Pos;
	private Vector2 _SkillCenterPos;

	private void Awake()
	{
		_CardSprite = transform.Find("card_Sprite").GetComponent<UISprite>();
		_ImgSprite = transform.Find("img_Sprite").GetComponent<UISprite>();
		_Skill1Sprite = transform.Find("skill1_Sprite").GetComponent<UISprite>();
		_Skill1GlowSprite = transform.Find ("glow1_Sprite").GetComponent<UISprite> ();
		_Skill2Sprite = transform.Find("skill2_Sprite").GetComponent<UISprite>();
		_Skill2GlowSprite = transform.Find ("glow2_Sprite").GetComponent<UISprite> ();
		_Skill1Pos = _Skill1Sprite.transform.localPosition;
		_Skill2Pos = _Skill2Sprite.transform.localPosition;
		_SkillCenterPos = _Skill1Pos;
		// The centre slot keeps skill 1's height but takes the image's x, and is used when a card
		// has only one skill.
		_SkillCenterPos.x = _ImgSprite.transform.localPosition.x;
	}

	private void OnClick()
	{
		// Clicks do nothing unless _showInfo is set and a card is assigned; level 9 opens the
		// super-skill description, any other level the card info popup.
		if(_showInfo && _Card != null)
		{
			//	Super Skill
			if(_Card._cardInfoDictionary["level"] == 9)
			{
				NGUIPopUp_SkillDescription skillDescription = Util.OtherNGUI.SkillDescription (GameObject.Find ("popUp_Panel"));
				skillDescription.SetSuperSkill ();
			}
			else
			{
				Util.OtherNGUI.CardInfoPopUp(GameObject.Find ("popUp_Panel"), _Card);
			}
		}
	}

	public Card Card
	{
		get { return _Card; }
		set
		{
			_Card = value;

			if(_Card != null)
			{
				//	Super Card
				if(_Card._cardInfoDictionary["level"] == 9)
				{
					// Level 9 shows a single full-face background with no image, skill icons or
					// glows.
					_CardSprite.spriteName = "common_cardSuperSkill";
					_CardSprite.color = Color.white;
					_ImgSprite.spriteName = string.Empty;
					_Skill1Sprite.spriteName = string.Empty;
					_Skill2Sprite.spriteName = string.Empty;
					_Skill1GlowSprite.gameObject.SetActive(false);
					_Skill2GlowSprite.gameObject.SetActive(false);
				}
				//	Normal Card
				else
				{
					// The level is appended after "0", so level 3 gives "common_cardBg_03".
					_CardSprite.spriteName = "common_cardBg_0" + _Card._cardInfoDictionary["level"];
					_CardSprite.color = Color.white;
					_ImgSprite.spriteName = _Card._cardInfoDictionary["cardNo"].ToString();
					_ImgSprite.color = Util.Player.PlayerColor(_Card._cardInfoDictionary["colorNo"]);
					// A skill number of 0 marks an empty slot and gets an empty sprite name.
					int number = _Card._skillNoArray[0];
					if(number != 0)	_Skill1Sprite.spriteName = number.ToString();
					else _Skill1Sprite.spriteName = string.Empty;
					number = _Card._skillNoArray[1];
					if(number != 0)	_Skill2Sprite.spriteName = number.ToString();
					else _Skill2Sprite.spriteName = string.Empty;
					// SetGlow reads _Card, so it has to run after the assignment above.
					SetGlow ();
					// With no second skill, skill 1 moves to the centre; the other branch restores
					// both positions in case this object was centred by an earlier card.
					if (_Card._skillNoArray [1] != 0)
					{
						_Skill1Sprite.transform.localPosition = _Skill1Pos;
						_Skill2Sprite.transform.localPosition = _Skill2Pos;
					}
					else 
					{
						_Skill1Sprite.transform.localPosition = _SkillCenterPos; 
					}
				}
			}
			// Null Card
			else
			{
				_CardSprite.spriteName = "common_cardNull";
				if(_darkerNull)	
				{
					_CardSprite.color = new Color (0.8f, 0.8f, 0.8f);
				}

				_ImgSprite.spriteName = string.Empty;
				_Skill1Sprite.spriteName = string.Empty;
				_Skill2Sprite.spriteName = string.Empty;
				_Skill1GlowSprite.gameObject.SetActive(false);
				_Skill2GlowSprite.gameObject.SetActive(false);
			}
			// Forces full alpha every time, which undoes an earlier ShowBack or Hide.
			ShowCard(true);
		}
	}

	public Card FlatCard
	{
		get { return _Card; }
		set
		{
			// Same flow as Card but with the flat sprite set; a lone skill goes to the fixed
			// position (70.5, 0) instead of the centre captured in Awake.
			_Card = value;

			if(_Card != null)
			{
				//	Super SKILL
				if(_Card._cardInfoDictionary["level"] == 9)
				{
					_CardSprite.spriteName = "common_cardFlatBg_05";
					_CardSprite.color = Color.white;
					_ImgSprite.spriteName = string.Empty;
					_Skill1Sprite.spriteName = string.Empty;
					_Skill2Sprite.spriteName = string.Empty;
					_Skill1GlowSprite.gameObject.SetActive(false);
					_Skill2GlowSprite.gameObject.SetActive(false);
					Debug.Log("SuperSkill Card in Flat?");
				}
				//	Normal Card
				else
				{
					_CardSprite.spriteName = "common_cardFlatBg_0" + _Card._cardInfoDictionary["level"];
					_CardSprite.color = Color.white;
					_ImgSprite.spriteName = _Card._cardInfoDictionary["cardNo"].ToString();
					_ImgSprite.color = Util.Player.PlayerColor(_Card._cardInfoDictionary["colorNo"]);
					int number = _Card._skillNoArray[0];
					if(number != 0)	_Skill1Sprite.spriteName = number.ToString();
					else _Skill1Sprite.spriteName = string.Empty;
					number = _Card._skillNoArray[1];
					if(number != 0)	_Skill2Sprite.spriteName = number.ToString();
					else _Skill2Sprite.spriteName = string.Empty;
					SetGlow ();
					if (_Card._skillNoArray [1] != 0)
					{
						_Skill1Sprite.transform.localPosition = _Skill1Pos;
						_Skill2Sprite.transform.localPosition = _Skill2Pos;
					}
					else
					{
						_Skill1Sprite.transform.localPosition = new Vector2(70.5f, 0);
					}
				}
			}
			// Null Card
			else
			{
				_CardSprite.spriteName = "common_cardFlatNull";
				if(_darkerNull)	
				{
					_CardSprite.color = new Color (0.8f, 0.8f, 0.8f);
				}

				_ImgSprite.spriteName = string.Empty;
				_Skill1Sprite.spriteName = string.Empty;
				_Skill2Sprite.spriteName = string.Empty;
				_Skill1GlowSprite.gameObject.SetActive(false);
				_Skill2GlowSprite.gameObject.SetActive(false);
			}
			ShowCard(true);
		}
	}

	public void SetGlow()
	{
		// Does nothing while no card is set.
		if (_Card != null)
		{
			// Restart the glow tweens so that any glow switched on begins its animation from the
			// start.
			_Skill1GlowSprite.GetComponent<TweenAlpha> ().ResetToBeginning ();
			_Skill2GlowSprite.GetComponent<TweenAlpha> ().ResetToBeginning ();
			
			// Skill numbers of 30100 and above get a glow; lower numbers, including 0 for an empty
			// slot, do not.
			if (_Card._skillNoArray [0] >= 30100)
				_Skill1GlowSprite.gameObject.SetActive (true);
			else
				_Skill1GlowSprite.gameObject.SetActive (false);
			if (_Card._skillNoArray [1] >= 30100)
				_Skill2GlowSprite.gameObject.SetActive (true);
			else
				_Skill2GlowSprite.gameObject.SetActive (false);
		}
	}


	private void ShowCard(bool isInfoVisible)
	{
		// Only true is passed in this file; false would hide the face details but keep the
		// background.
		if(isInfoVisible == true)	
		{
			_CardSprite.alpha = 1;
			_ImgSprite.alpha = 1;
			_Skill1Sprite.alpha = 1;
			_Skill2Sprite.alpha = 1;
		}	
		else 
		{
			_CardSprite.alpha = 1;
			_ImgSprite.alpha = 0;
			_Skill1Sprite.alpha = 0;
			_Skill2Sprite.alpha = 0;
		}
	}

	public void ShowBack()
	{
		// Face sprites are hidden by alpha only, so the next Card or FlatCard assignment shows
		// them again through ShowCard.
		_CardSprite.spriteName = "common_cardBack";
		_CardSprite.alpha = 1;
		_ImgSprite.alpha = 0;
		_Skill1Sprite.alpha = 0;
		_Skill1GlowSprite.gameObject.SetActive(false);
		_Skill2Sprite.alpha = 0;
		_Skill2GlowSprite.gameObject.SetActive(false);
	}

	public void Hide()
	{
		_CardSprite.alpha = 0;
		_ImgSprite.alpha = 0;
		_Skill1Sprite.alpha = 0;
		_Skill1GlowSprite.gameObject.SetActive(false);
		_Skill2Sprite.alpha = 0;
		_Skill2GlowSprite.gameObject.SetActive(false);
	}

	public void SetDepth(int i_depth)
	{
		// Background at i_depth, image and glows one above, skill icons two above so they draw
		// over their glows.
		_CardSprite.depth = i_depth;
		_ImgSprite.depth = i_depth + 1;
		_Skill1Sprite.depth = i_depth + 2;
		_Skill1GlowSprite.depth = i_depth + 1;
		_Skill2Sprite.depth = i_depth + 2;
		_Skill2GlowSprite.depth = i_depth + 1;
	}

	public void SwitchToFront(Card card, float waitTime)
	{
		// The sequence runs on this component, so Unity stops it if the object is disabled or
		// destroyed.
		StartCoroutine(SwitchToFrontSequence(card, waitTime));
	}

	private IEnumerator SwitchToFrontSequence(Card card, float waitTime)
	{
		//	SET LIGHT SPRITE
		UISprite _LightSprite = NGUITools.AddSprite(gameObject, _CardSprite.atlas, "common_cardBlurred", _CardSprite.depth + 3);
		// The light sprite sits three depths above the background, one above the skill icons, is
		// sized to the card and starts invisible.
		_LightSprite.width = _CardSprite.width;
		_LightSprite.height = _CardSprite.height;
		_LightSprite.name = "light_Sprite";
		_LightSprite.alpha = 0;
		
		if(waitTime > 0)	yield return new WaitForSeconds(waitTime);
		
		Vector2 _Size = Vector2.one;
		// Fade in at 5 alpha per second, about 0.2 seconds, while the scale grows 0.75 per second,
		// reaching roughly 1.15 when opaque.
		while(_LightSprite.alpha < 1)
		{
			_LightSprite.alpha += 5 * Time.deltaTime;
            _Size.x += 0.75f * Time.deltaTime;
            _Size.y += 0.75f * Time.deltaTime;
            _LightSprite.transform.localScale = _Size;
			yield return 0;
		}
		// The face is swapped while the light covers it.
		Card = card;
		yield return Coroutine.TenthASecond;

		// Fade out over about 0.2 seconds while the light keeps growing, more slowly.
		while(_LightSprite.alpha > 0)
		{
			_LightSprite.alpha -= 5 * Time.deltaTime;
			_Size.x += 0.2f * Time.deltaTime;
			_Size.y += 0.2f * Time.deltaTime;
			_LightSprite.transform.localScale = _Size;
			yield return 0;
		}
	}
}
