/*
 * Sets up one purchasable card pack tile in Start. It names the object from its level and amount,
 * picks the pack sprites, fills the name and description labels by text number, then shows the
 * price with an icon that shifts according to how many digits the price has. A click on an active
 * tile hands this pack to the card manager, and on a first play it also opens a tutorial popup.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class NGUICard_CardPack : MonoBehaviour
{
    public bool _isActive;

    public ObscuredInt _currencyType;       // 0: Gold, 12: Brick
    public ObscuredInt _currencyAmount;

    public ObscuredInt _cardLevel;          // 1: Normal, 2: Rare
    public ObscuredInt _cardAmount;

    public int _packNo;
    public int _descriptionNo;

    private void Start()
    {
        // The object name encodes level and amount, so a rare five-card pack becomes
        // "cardPack_Container_2_5".
        name = "cardPack_Container_" + _cardLevel + "_" + _cardAmount;
        string _spriteName = string.Empty;

        // Any level other than Normal or Rare leaves the base name empty, so only the "Bg" and
        // count suffixes are written.
        if ((int)_cardLevel == CardManager.CardLevel.Normal)
        {
            _spriteName = "card_normalPack";
        }
        else if ((int)_cardLevel == CardManager.CardLevel.Rare)
        {
            _spriteName = "card_deluxePack";
        }

        // 카드팩 이미지
        transform.Find("pack_Background").GetComponent<UISprite>().spriteName = _spriteName + "Bg";
        // Only single and five-card packs get a pack sprite set here; any other amount keeps the
        // sprite already on the object.
        if ((int)_cardAmount == Lib.Enum.CardPackCardAmount.Single)
        {
            transform.Find("pack_Sprite").GetComponent<UISprite>().spriteName = _spriteName + "_1";
        }
        else if ((int)_cardAmount == 5)
        {
            transform.Find("pack_Sprite").GetComponent<UISprite>().spriteName = _spriteName + "_5";
        }

        // 카드팩 이름
        transform.Find("name_Label").GetComponent<NGUILabel_Localization>().SetTextNo(_packNo);

        // 카드팩 설명
        transform.Find("description_Label").GetComponent<NGUILabel_Localization>().SetTextNo(_descriptionNo);

        // 카드팩 가격
        SetPrice(_currencyType, _currencyAmount);
    }

    /// <summary>
    /// Gold and Brick each pick an icon, and any other currency type keeps the existing icon. The
    /// label always reads like "x 250".
    /// </summary>
    private void SetPrice(int currencyType, int currencyAmount)
    {
        if (currencyType == (int)Attendance.RewardTypeEnum.Gold)
        {
            transform.Find("coin_Container/coin_Sprite").GetComponent<UISprite>().spriteName = "common_rewardIcon_coin";
        }
        else if (currencyType == (int)Attendance.RewardTypeEnum.Brick)
        {
            transform.Find("coin_Container/coin_Sprite").GetComponent<UISprite>().spriteName = "common_rewardIcon_brick";
        }
        transform.Find("coin_Container/coin_Label").GetComponent<UILabel>().text = "x " + currencyAmount.ToString();

        // Longer prices push the icon further left while the label stays at x 20. For example, 99
        // puts the icon at -30, 250 at -40, and 1500 at -50.
        if ((int)_currencyAmount < 100)
        {
            transform.Find("coin_Container/coin_Sprite").localPosition = new Vector2(-30f, 0f);
            transform.Find("coin_Container/coin_Label").localPosition = new Vector2(20f, 0f);
        }
        else if ((int)_currencyAmount < 1000)
        {
            transform.Find("coin_Container/coin_Sprite").localPosition = new Vector2(-40f, 0f);
            transform.Find("coin_Container/coin_Label").localPosition = new Vector2(20f, 0f);
        }
        else
        {
            transform.Find("coin_Container/coin_Sprite").localPosition = new Vector2(-50f, 0f);
            transform.Find("coin_Container/coin_Label").localPosition = new Vector2(20f, 0f);
        }
    }

    public void OnClick()
    {
        // Clicks on inactive tiles are ignored.
        if (_isActive)
        {
            CardManager.Instance.CardPackButton(this);

            if (TitleManager._firstPlay)
            {
                Util.OtherNGUI.TutorialPopUp(GameObject.Find("popUp_Panel"));
            }
        }
    }
}
