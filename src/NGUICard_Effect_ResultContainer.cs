/*
 * Displays the details of one card over a dimmed background. Awake caches the info widget and the
 * background sprite, and Start hides both. ShowDescription starts a coroutine that fills the
 * level, name and skill widgets from the card, sets the background to a fixed dim alpha and then
 * fades the info in. HideResult is public, so callers can hide both parts again at any time.
 */
using UnityEngine;
using System.Collections;

public class NGUICard_Effect_ResultContainer : MonoBehaviour
{
    // \ Object References
    private UIWidget _CardInfoWidget;

    private UISprite _BackgroundSprite;


    #region Initiate

    // \ Unity Functions
    private void Awake()
    {
        // Both children are looked up by path under this transform, so if either one is missing,
        // GetComponent is called on null and Awake throws.
        _CardInfoWidget = transform.Find("cardInfo_Widget").GetComponent<UIWidget>();
        _BackgroundSprite = transform.Find("result_Background").GetComponent<UISprite>();
    }

    private void Start()
    {
        HideResult();
    }

    #endregion


    #region Public

    public void HideResult()
    {
        _CardInfoWidget.alpha = 0f;
        _BackgroundSprite.alpha = 0f;
    }

    public void ShowDescription(Card card)
    {
        // Every call starts a separate coroutine, so overlapping calls each add to the alpha and
        // the fade-in finishes sooner.
        StartCoroutine(ShowDescriptionSequence(card));
    }

    #endregion


    #region Coroutine Sequence

    private IEnumerator ShowDescriptionSequence(Card card)
    {
        SetCardInfo(card);

        // The background jumps straight to 0.3 instead of fading, and it does so even for a level
        // 9 card, whose info widget SetCardInfo has just switched off.
        _BackgroundSprite.alpha = 0.3f;

        while (_CardInfoWidget.alpha < 1f)
        {
            // The alpha rises by 5 per second, so a fade from 0 takes about 0.2 seconds; the loop
            // ends on the first frame the alpha reaches 1.
            _CardInfoWidget.alpha += 5f * Time.deltaTime;
            yield return 0;

        }
    }

    #endregion

    #region Set Results

    // \ Calls : ShowDescriptionSequence
    private void SetCardInfo(Card card)
    {
        // Level 9 cards show no info at all; the whole info widget is switched off until a card of
        // another level is shown.
        if (card._cardInfoDictionary["level"] == 9)
        {
            transform.Find("cardInfo_Widget").gameObject.SetActive(false);
            return;
        }

        _CardInfoWidget.gameObject.SetActive(true);

        // These labels and skill containers are found by path on every call rather than cached in
        // Awake.
        NGUILabel_Localization level = transform.Find("cardInfo_Widget/level_Label").GetComponent<NGUILabel_Localization>();
        NGUILabel_Localization name = transform.Find("cardInfo_Widget/cardName_Label").GetComponent<NGUILabel_Localization>();
        NGUI_SkillContainer skill1 = transform.Find("cardInfo_Widget/skill1_Button").GetComponent<NGUI_SkillContainer>();
        NGUI_SkillContainer skill2 = transform.Find("cardInfo_Widget/skill2_Button").GetComponent<NGUI_SkillContainer>();

        // A level 3 card, for example, shows "Lv.3 Card".
        level.SetText("Lv." + card._cardInfoDictionary["level"] + " Card");

        // The name and subName numbers are looked up in the text table for the current language,
        // and the two texts are joined with a space.
        string cardName = Util.Other.FindText(DataManager.TextNodeList, "NO", card._cardInfoDictionary["name"], "KEYNO", 0, OptionManager.Language);
        string subName = Util.Other.FindText(DataManager.TextNodeList, "NO", card._cardInfoDictionary["subName"], "KEYNO", 0, OptionManager.Language);
        name.SetText(cardName + " " + subName);

        // A skill number of 0 marks an empty slot, which is shown with EmptyInfo instead.
        if (card._skillNoArray[0] != 0)
        {
            int skillNo = card._skillNoArray[0];
            // The normalised number is used only to look up the DP text; SetSkillInfo still gets
            // the raw number from the array.
            skillNo = Util.CardTools.ToNormalSkill(skillNo);

            // The shown value is the stored value minus the matching offset from
            // _encryptionFloatArray.
            float skillValue = card._skillValueArray[0] - card._encryptionFloatArray[0];

            string skillDP = Util.Other.FindText(DataManager.SkillNodeList, "SKILLNO", skillNo, "DP");
            // The DP text is parsed as a float and prefixed with "f", so a DP of 2 gives "f2";
            // text that is not a number makes float.Parse throw.
            skillDP = "f" + float.Parse(skillDP);

            skill1.SetSkillInfo(card._skillNoArray[0], card._cardInfoDictionary["level"] , skillValue , skillDP);
        }

        else
        {
            skill1.EmptyInfo();
        }

        // The second slot goes through the same steps, using index 1 of each array.
        if (card._skillNoArray[1] != 0)
        {
            int skillNo = card._skillNoArray[1];
            skillNo = Util.CardTools.ToNormalSkill(skillNo);

            float skillValue = card._skillValueArray[1] - card._encryptionFloatArray[1];

            string skillDP = Util.Other.FindText(DataManager.SkillNodeList, "SKILLNO", skillNo, "DP");
            skillDP = "f" + float.Parse(skillDP);

            skill2.SetSkillInfo(card._skillNoArray[1], card._cardInfoDictionary["level"] , skillValue, skillDP);
        }

        else
        {
            skill2.EmptyInfo();
        }
    }

    #endregion
}
