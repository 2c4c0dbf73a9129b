/*
 * Localised label for the options screen. It looks up text by number and key in
 * `DataManager.TextNodeList` and, when `_changeFont` is set, swaps the bitmap font and size for
 * the language. `Start` shows `_textNo` in the current language. The switch buttons call the
 * one-argument `SetText` for on/off text, and the language picker calls the three-argument form
 * with a preview language.
 */
using UnityEngine;

public class NGUIOption_Label : MonoBehaviour {
	public bool _changeFont = true;
	public int _textNo;
	public int _textKeyNo;
	/// <summary>
	/// Index 0 is the size for Korean, and index 1 is the size for every other language. An empty
	/// array leaves the size unchanged.
	/// </summary>
	public int[] _fontSizeArray;

	UILabel _uiLabel;

	void Awake() {
		_uiLabel = GetComponent<UILabel>();
	}
	/// <summary>
	/// Uses key 0 and `OptionManager.Language`; a `_textNo` of 0 leaves the label's text as
	/// authored.
	/// </summary>
	void Start () {
		SetText(_textNo, 0, OptionManager.Language);
	}

	/// <summary>
	/// Always uses key 0 and the currently applied language.
	/// </summary>
	public void SetText(int textNo) {
		if(textNo == 0) {
			return;
		}
			
		_uiLabel.text = Util.Other.FindText(DataManager.TextNodeList, "NO", textNo, "KEYNO", 0, OptionManager.Language);

        if (_changeFont == true)
        {
            if (OptionManager.Language == "Korean")
            {
                _uiLabel.bitmapFont = NGUILabel_Localization.KoreanFont;
                if (_fontSizeArray.Length > 0)
                    _uiLabel.fontSize = _fontSizeArray[0];
            }
            else if (OptionManager.Language == "Vietnamese")
            {
                _uiLabel.bitmapFont = NGUILabel_Localization.VietnameseFont;
                if (_fontSizeArray.Length > 0)
                    _uiLabel.fontSize = _fontSizeArray[1];
            }
            else
            {
                _uiLabel.bitmapFont = NGUILabel_Localization.LatinFont;
                if (_fontSizeArray.Length > 0)
                    _uiLabel.fontSize = _fontSizeArray[1];
            }
        }
	}

	/// <summary>
	/// The explicit `language` drives both the lookup and the font choice, so the label can show a
	/// language that has not been applied yet.
	/// </summary>
	public void SetText(int textNo, int textKeyNo, string language) {
		if(textNo == 0) {
			return;
		}
		
		_uiLabel.text = Util.Other.FindText(DataManager.TextNodeList, "NO", textNo, "KEYNO", textKeyNo, language);

        if (_changeFont == true)
        {
            // Korean and Vietnamese get their own fonts; every other language uses the Latin font.
            if (language == "Korean")
            {
                _uiLabel.bitmapFont = NGUILabel_Localization.KoreanFont;
                if (_fontSizeArray.Length > 0)
                    _uiLabel.fontSize = _fontSizeArray[0];
            }
            else if (language == "Vietnamese")
            {
                _uiLabel.bitmapFont = NGUILabel_Localization.VietnameseFont;
                if (_fontSizeArray.Length > 0)
                    _uiLabel.fontSize = _fontSizeArray[1];
            }
            else
            {
                _uiLabel.bitmapFont = NGUILabel_Localization.LatinFont;
                if (_fontSizeArray.Length > 0)
                    _uiLabel.fontSize = _fontSizeArray[1];
            }
        }
    }

	public Color LabelColor {
		set { _uiLabel.color = value; }
		get { return _uiLabel.color; }
	}
}
