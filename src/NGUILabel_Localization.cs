/*
 * Fills an NGUI label with text looked up by number in DataManager.TextNodeList for the current
 * OptionManager.Language, or with text passed in, and swaps the label's bitmap font to match that
 * language. Every setter runs the text through ReplaceChar, which turns percent markers into line
 * breaks and colour codes, and assigns the font only when b_changeFont is set. Awake must run
 * before any setter, since all of them write through the cached UILabel. Fonts are loaded from
 * Resources on first use and cached in static fields shared by every instance.
 */
using UnityEngine;

public class NGUILabel_Localization : MonoBehaviour
{

    // private
    private UILabel _Label;

    /// <summary>
    /// Shared by all instances and filled lazily by the matching static properties, so each font
    /// resource is loaded at most once while the field stays non-null.
    /// </summary>
    private static UIFont _KoreanFont;
    private static UIFont _LatinFont;
    private static UIFont _VietnameseFont;

    #region [Inspector Value]
    /// <summary>
    /// When set, ReplaceChar upper-cases the whole string after the markers are replaced.
    /// </summary>
    public bool _toUpper;

    /// <summary>
    /// Text number and key applied once in Start; zero skips that call and leaves whatever text the
    /// label or an earlier caller set.
    /// </summary>
    public int i_textNo;
    public int i_textKeyNo;

    /// <summary>
    /// Per-language font sizes read only in Start: entry 0 for Korean, entry 1 for the listed
    /// Latin-script group, and entry 2 for any other language when the array has three entries. An
    /// empty array leaves the label's own size.
    /// </summary>
    public int[] i_fontSizeArray;
    public bool b_changeFont = true; // 폰트 자동 변경 기능, 기본값은 true
    #endregion

    #region [FindComponent]
    void Awake()
    {
        _Label = GetComponent<UILabel>();
    }
    #endregion

    #region [FontSize]
    void Start()
    {
        // Example: {30, 24, 26} gives 30 in Korean, 24 in English or French, and 26 in any
        // language outside the listed group. With a length other than three, entry 1 is read for
        // every non-Korean language.
        if (i_fontSizeArray.Length != 0)
        {
            if (OptionManager.Language == "Korean")
            {
                _Label.fontSize = i_fontSizeArray[0];
            }
            else if (i_fontSizeArray.Length == 3)
            {
                if (OptionManager.Language == "English" || OptionManager.Language == "Spanish" || OptionManager.Language == "Portuguese"
                    || OptionManager.Language == "Japanese" || OptionManager.Language == "Vietnamese" || OptionManager.Language == "German" || OptionManager.Language == "French")
                {
                    _Label.fontSize = i_fontSizeArray[1];
                }
                else
                {
                    _Label.fontSize = i_fontSizeArray[2];
                }
            }
            else
            {
                _Label.fontSize = i_fontSizeArray[1];
            }
        }
        SetTextNo(i_textNo, i_textKeyNo);
    }
    #endregion

    #region [SetText]
    public void SetSkillDescription(int skillNo, float skillValue, string floatPoint)
    {
        // Special skills are mapped to their normal number for the lookup, while IsSpecial on the
        // original number adds the key 2 line below the key 1 text.
        int skillIndex = Util.CardTools.ToNormalSkill(skillNo);

        string skillString = Util.Other.FindText(DataManager.TextNodeList, "NO", skillIndex, "KEYNO", 1, OptionManager.Language); ;

        if (Util.CardTools.IsSpecial(skillNo))
        {
            skillString += "\n" + Util.Other.FindText(DataManager.TextNodeList, "NO", skillIndex, "KEYNO", 2, OptionManager.Language);
        }

        // Value substitution must happen before ReplaceChar, because with _toUpper set the %d
        // marker would become %D and no longer match.
        skillString = ReplaceSkillValue(skillString, skillValue.ToString(floatPoint));
        skillString = ReplaceChar(skillString);

        if (b_changeFont)
        {
            _Label.bitmapFont = GetFont();
        }
        _Label.text = skillString;
    }

    public void SetSkillNameNValue(int skillNo, string valueText)
    {
        if (skillNo != 0)
        {
            int skillIndex = Util.CardTools.ToNormalSkill(skillNo);
            // This lookup passes no KEYNO pair, unlike the other lookups in this class.
            string skillString = Util.Other.FindText(DataManager.TextNodeList, "NO", skillIndex, OptionManager.Language);

            skillString += " " + valueText;
            skillString = ReplaceChar(skillString);

            if (b_changeFont)
            {
                _Label.bitmapFont = GetFont();
            }
            _Label.text = skillString;
        }
    }

    public void SetAchievementDescription(int textNo, string progressText)
    {
        if (textNo != 0)
        {
            string descriptionString = Util.Other.FindText(DataManager.TextNodeList, "NO", textNo, "KEYNO", 1, OptionManager.Language);
            descriptionString += " " + progressText;
            descriptionString = ReplaceChar(descriptionString);

            if (b_changeFont)
            {
                _Label.bitmapFont = GetFont();
            }
            _Label.text = descriptionString;
        }
    }

    public void SetRankRewardDescription(int textNo, int rank)
    {
        if (textNo != 0)
        {
            // textNo only gates the call; the text always comes from entry 50100 with %rank
            // replaced by the rank number.
            string descriptionString = Util.Other.FindText(DataManager.TextNodeList, "NO", 50100, OptionManager.Language);
            descriptionString = descriptionString.Replace("%rank", rank.ToString());
            descriptionString = ReplaceChar(descriptionString);

            if (b_changeFont)
            {
                _Label.bitmapFont = GetFont();
            }
            _Label.text = descriptionString;
        }
    }

    public void SetTextNo(int textNo, int textKeyNo)
    {
        if (textNo != 0)
        {
            string value = Util.Other.FindText(DataManager.TextNodeList,
                "NO", textNo, "KEYNO", textKeyNo, OptionManager.Language);
            value = ReplaceChar(value);

            if (b_changeFont)
            {
                _Label.bitmapFont = GetFont();
            }
            _Label.text = value;
        }
    }

    /// <summary>
    /// Same as the two-argument overload with key 0.
    /// </summary>
    public void SetTextNo(int textNo)
    {
        if (textNo != 0)
        {
            string value = Util.Other.FindText(DataManager.TextNodeList,
                "NO", textNo, "KEYNO", 0, OptionManager.Language);
            value = ReplaceChar(value);

            if (b_changeFont)
            {
                _Label.bitmapFont = GetFont();
            }
            _Label.text = value;
        }
    }

    public void SetText(string text)
    {
        text = ReplaceChar(text);

        if (b_changeFont)
        {
            _Label.bitmapFont = GetFont();
        }
        _Label.text = text;
    }

    /// <summary>
    /// Clears the text without touching the font.
    /// </summary>
    public void EmptyText()
    {
        _Label.text = string.Empty;
    }
    #endregion

    #region [ReplaceChar]
    /// <summary>
    /// Order matters: markers are replaced before ToUpper, since upper-casing first would turn %n
    /// into %N and leave it in place. The colour codes are upper-case hex, so ToUpper leaves them
    /// intact. Example: "%rHit%n" becomes "[A2231F]Hit" followed by a line break.
    /// </summary>
    private string ReplaceChar(string text)
    {
        text = text.Replace("%n", "\n");
        // Basic
        text = text.Replace("%r", "[A2231F]");
        text = text.Replace("%g", "[4D4D4D]");
        text = text.Replace("%b", "[000000]");

        if (_toUpper)
        {
            text = text.ToUpper();
        }
        return text;
    }

    /// <summary>
    /// Sets the label tint to white and prefixes a white code, so text outside the value shows
    /// white. Each %d becomes the value wrapped in a red code and followed by a white one. Example:
    /// "Deals %d" with 1.5 and format "0.0" becomes "[FFFFFF]Deals [FF0000]1.5[FFFFFF]".
    /// </summary>
    private string ReplaceSkillValue(string text, string skillValue)
    {
        _Label.color = Color.white;
        //글자그림자처리용
        text = "[FFFFFF]" + text;

        text = text.Replace("%d", "[FF0000]" + skillValue + "[FFFFFF]");
        return text;
    }
    #endregion

    #region [ChangeFont]
    /// <summary>
    /// Forces the shared Latin font regardless of language or b_changeFont.
    /// </summary>
    public void SetDefaultFont()
    {
        _Label.bitmapFont = LatinFont;
    }

    /// <summary>
    /// Korean and Vietnamese get their own fonts; every other language falls back to the Latin
    /// font.
    /// </summary>
    private UIFont GetFont()
    {
        if (OptionManager.Language == "Korean")
        {
            return KoreanFont;
        }
        if (OptionManager.Language == "Vietnamese")
        {
            return VietnameseFont;
        }
        return LatinFont;
    }
    #endregion

    #region [Getset]
    public static UIFont KoreanFont
    {
        get
        {
            if (_KoreanFont == null)
            {
                _KoreanFont = Resources.Load<UIFont>("Fonts/BMDOHYEON_ttf");
            }
            return _KoreanFont;
        }
    }
    public static UIFont LatinFont
    {
        get
        {
            if (_LatinFont == null)
            {
                _LatinFont = Resources.Load<UIFont>("Fonts/Exo2-SemiBold");
            }
            return _LatinFont;
        }
    }
    public static UIFont VietnameseFont
    {
        get
        {
            if (_VietnameseFont == null)
            {
                _VietnameseFont = Resources.Load<UIFont>("Fonts/aachenb");
            }
            return _VietnameseFont;
        }
    }

    /// <summary>
    /// Passes straight through to the cached label, so it is only usable after Awake.
    /// </summary>
    public float alpha
    {
        get { return _Label.alpha; }
        set
        {
            _Label.alpha = value;
        }
    }

    public Color color
    {
        get { return _Label.color; }
        set
        {
            _Label.color = value;
        }
    }

    public UILabel UILabel
    {
        get { return _Label; }
    }
    #endregion
}
