/*
 * Fills a large card-detail panel from a Card: a level background, a tinted image, the localised
 * name and sub-name, and two skill buttons. A null card shows an empty background chosen by
 * _backgroundIndex, clears the name and skills, and shows an "empty" label. EmptyLabel creates
 * that label on its first call and only toggles it afterwards.
 */
using UnityEngine;

public class NGUI_CardInfoContainer : MonoBehaviour 
{
	public int _backgroundIndex;
	private UISprite _CardSprite;
	private UISprite _ImgSprite;
	private NGUILabel_Localization _NameLabel;
	private NGUI_SkillContainer _Skill1Button;
	private NGUI_SkillContainer _Skill2Button;
	/// <summary>
	/// Created on first use by EmptyLabel, not found in Awake.
	/// </summary>
	private UILabel _EmptyLabel;

	private void Awake()
	{
		_CardSprite = transform.Find("background_Sprite").GetComponent<UISprite>();
		_ImgSprite = transform.Find("img_Sprite").GetComponent<UISprite>();
		_NameLabel = transform.Find("name_Label").GetComponent<NGUILabel_Localization>();
		_Skill1Button = transform.Find("skill1_Button").GetComponent<NGUI_SkillContainer>();
		_Skill2Button = transform.Find("skill2_Button").GetComponent<NGUI_SkillContainer>();
	}

	public void ShowCardInfo(Card card)
	{
		if(card != null)
		{
			EmptyLabel(false);

			// The level is appended after "0", as in NGUI_Card, so level 2 gives
			// "common_bigCardBg_02".
			_CardSprite.spriteName = "common_bigCardBg_0" + card._cardInfoDictionary["level"];
			_ImgSprite.spriteName = card._cardInfoDictionary["cardNo"].ToString();
			_ImgSprite.color = Util.Player.PlayerColor(card._cardInfoDictionary["colorNo"]);
			//	NAME SET
			string _cardNameString = Util.Other.FindText(DataManager.TextNodeList, "NO", card._cardInfoDictionary["name"], "KEYNO", 0, OptionManager.Language);
			string _cardSubNameString = Util.Other.FindText(DataManager.TextNodeList, "NO", card._cardInfoDictionary["subName"], "KEYNO", 0, OptionManager.Language);
			// Name and sub-name are looked up by text number for the current language and joined
			// with a space.
			_NameLabel.SetText(_cardNameString + " " +  _cardSubNameString);

			if (card._skillNoArray [0] != 0)
			{
				int skillNo = card._skillNoArray[0];
				// The decimal-places entry is looked up under the normal-skill number, but the
				// button still gets the original skill number.
				skillNo = Util.CardTools.ToNormalSkill (skillNo);

				// The value shown is the stored value minus the matching entry of
				// _encryptionFloatArray.
				float skillValue = card._skillValueArray [0] - card._encryptionFloatArray [0];
				string floatPoint = Util.Other.FindText (DataManager.SkillNodeList, "SKILLNO", skillNo, "DP");
				// The DP text becomes a numeric format string; for example DP "2.0" parses to 2
				// and yields "f2".
				floatPoint = "f" + float.Parse (floatPoint);

				_Skill1Button.SetSkillInfo (card._skillNoArray [0], card._cardInfoDictionary ["level"], skillValue, floatPoint);
			}
			else
			{
				_Skill1Button.EmptyInfo();
			}

			if (card._skillNoArray [1] != 0)
			{
				int skillNo = card._skillNoArray [1];
				skillNo = Util.CardTools.ToNormalSkill (skillNo);

				float skillValue = card._skillValueArray [1] - card._encryptionFloatArray [1];
				string floatPoint = Util.Other.FindText (DataManager.SkillNodeList, "SKILLNO", skillNo, "DP");
				floatPoint = "f" + float.Parse (floatPoint);
				
				_Skill2Button.SetSkillInfo (card._skillNoArray [1], card._cardInfoDictionary ["level"], skillValue, floatPoint);
			}
			else
			{
				_Skill2Button.EmptyInfo();
			}
		}
		else
		{
			_CardSprite.spriteName = "common_emptyCardBg_0" + _backgroundIndex;
			_ImgSprite.spriteName = string.Empty;
            _NameLabel.EmptyText();
			_Skill1Button.EmptyInfo();
			_Skill2Button.EmptyInfo();
			EmptyLabel(true);
		}
	}
	/// <summary>
	/// Empty Label
	/// </summary>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	private void EmptyLabel(bool isShow)
	{
		// Unity's object check: the label is built only on the first call.
		if(!_EmptyLabel)
		{
			GameObject go = NGUITools.AddChild(gameObject);
			go.name = "empty_Label";
			_EmptyLabel = go.AddComponent<UILabel>();
			_EmptyLabel.width = 300;
			_EmptyLabel.height = 30;
			
			_EmptyLabel.bitmapFont = NGUILabel_Localization.KoreanFont;
			_EmptyLabel.fontSize = 30;
			// Text 50111 in the current language, upper-cased.
			_EmptyLabel.text = Util.Other.FindText(DataManager.TextNodeList, "NO", 50111, OptionManager.Language).ToUpper();
			// Grey depends on the background: 153 for background 0, a lighter 180 for any other.
			_EmptyLabel.color = _backgroundIndex == 0 ? new Color32(153, 153, 153, 255) : new Color32(180, 180, 180, 255);
			// Drawn just above the background sprite.
			_EmptyLabel.depth = _CardSprite.depth + 1;
		}

		// Later calls only toggle visibility; text and colour stay as first set, even if
		// _backgroundIndex or the language changes.
		_EmptyLabel.enabled = isShow;
	}
}
