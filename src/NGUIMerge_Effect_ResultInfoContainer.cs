/*
 * Fills and shows the result panel with a merged card. Start hides the card, info and background.
 * ShowDescription sets the card widget and the info labels from the given card, plays the panel's
 * UIPlayTween, schedules the glow 1.6 s later and plays a drop sound. Child objects are looked up
 * by path on every call.
 */
using UnityEngine;

public class NGUIMerge_Effect_ResultInfoContainer : MonoBehaviour
{
    private UIPlayTween _PlayTween;

    private void Awake()
    {
        _PlayTween = GetComponent<UIPlayTween>();
    }

    private void Start()
    {
        transform.Find("card_Widget").GetComponent<UIWidget>().alpha = 0f;
        transform.Find("cardInfo_Widget").GetComponent<UIWidget>().alpha = 0f;
        transform.Find("result_Background").GetComponent<UISprite>().alpha = 0f;
    }

    public void ShowDescription(Card card)
    {
        SetCard(card);
        SetCardInfo(card);
        _PlayTween.Play(true);
        // Invoke finds the method by its string name, so renaming SetGlow stops the glow without
        // any compile error.
        Invoke("SetGlow", 1.6f);

        AudioManager.Instance.PlayClip(Lib.Aud._mergeCardDropIndex);
    }

    private void SetCard(Card card)
    {
        transform.Find("card_Widget").GetComponent<NGUI_Card>().Card = card;
        // The card is set, then hidden, and only then is its widget made visible; the glow is
        // added later by SetGlow.
        transform.Find("card_Widget").GetComponent<NGUI_Card>().Hide();
        transform.Find("card_Widget").GetComponent<UIWidget>().alpha = 1f;
    }

    private void SetGlow()
    {
        transform.Find("card_Widget").GetComponent<NGUI_Card>().SetGlow();
    }

    private void SetCardInfo(Card card)
    {
        NGUILabel_Localization _LevelLabel = transform.Find("cardInfo_Widget/level_Label").GetComponent<NGUILabel_Localization>();
        NGUILabel_Localization _CardNameLabel = transform.Find("cardInfo_Widget/cardName_Label").GetComponent<NGUILabel_Localization>();
        NGUI_SkillContainer _Skill1Button = transform.Find("cardInfo_Widget/skill1_Button").GetComponent<NGUI_SkillContainer>();
        NGUI_SkillContainer _Skill2Button = transform.Find("cardInfo_Widget/skill2_Button").GetComponent<NGUI_SkillContainer>();

        _LevelLabel.SetText("Lv." + card._cardInfoDictionary["level"].ToString() + " Card");

        // Name and sub-name are separate lookups in the text table by their NO keys in the current
        // language, joined with a space.
        string _name = Util.Other.FindText(DataManager.TextNodeList, "NO", card._cardInfoDictionary["name"], "KEYNO", 0, OptionManager.Language);
        string _subName = Util.Other.FindText(DataManager.TextNodeList, "NO", card._cardInfoDictionary["subName"], "KEYNO", 0, OptionManager.Language);
        _CardNameLabel.SetText(_name + " " + _subName);

        // A skill number of 0 marks an empty slot, which shows EmptyInfo instead of details.
        if (card._skillNoArray[0] != 0)
        {
            // The normalised number is used only for the DP lookup; SetSkillInfo receives the
            // card's own skill number.
            int _normalSkillNo = Util.CardTools.ToNormalSkill(card._skillNoArray[0]);
            // The real value is the stored value minus its matching offset; for example, stored
            // 15.5 with offset 5.5 gives 10.
            float _skillValue = card._skillValueArray[0] - card._encryptionFloatArray[0];
            string _skillDP = Util.Other.FindText(DataManager.SkillNodeList, "SKILLNO", _normalSkillNo, "DP");
            // The DP text is parsed and rebuilt with an "f" prefix, so "2.50" becomes "f2.5";
            // non-numeric text makes float.Parse throw.
            _skillDP = "f" + float.Parse(_skillDP);

            _Skill1Button.SetSkillInfo
            (card._skillNoArray[0], card._cardInfoDictionary["level"], _skillValue, _skillDP);
        }
        else
        {
            _Skill1Button.EmptyInfo();
        }

        // The second slot is handled the same way as the first.
        if (card._skillNoArray[1] != 0)
        {
            int _normalSkillNo = Util.CardTools.ToNormalSkill(card._skillNoArray[1]);
            float _skillValue = card._skillValueArray[1] - card._encryptionFloatArray[1];
            string _skillDP = Util.Other.FindText(DataManager.SkillNodeList, "SKILLNO", _normalSkillNo, "DP");
            _skillDP = "f" + float.Parse(_skillDP);

            _Skill2Button.SetSkillInfo
            (card._skillNoArray[1], card._cardInfoDictionary["level"], _skillValue, _skillDP);
        }
        else
        {
            _Skill2Button.EmptyInfo();
        }
    }
}
