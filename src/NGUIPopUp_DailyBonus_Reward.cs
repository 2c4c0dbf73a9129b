/*
 * Shows one daily reward box: SetReward fills the icon and amount from a product ID, while
 * CreateGetSprite and TodayGet add the claimed background and check mark, the latter with a
 * scale-and-fade animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NGUIPopUp_DailyBonus_Reward : MonoBehaviour
{
    private int _rewardType;
    private int _rewardAmount;

    private UISprite _rewardSprite;
    private UILabel _amountLabel;

    #region [Awake]
    private void Awake()
    {
        _rewardSprite = transform.Find("bonusIcon_Sprite").GetComponent<UISprite>();
        _amountLabel = transform.Find("bonusAmount_Label").GetComponent<UILabel>();
    }
    #endregion
    public void SetReward(int productID)
    {
        // Element 0 of the product details is the reward type, mapped to a sprite name; element 1
        // is the amount, shown as x followed by the number, such as x 5.
        List<int> productDetails = BricksManager.ServerProductID(productID);
        _rewardType = productDetails[0];
        _rewardAmount = productDetails[1];

        #region [SetIconAndAmount]
        _rewardSprite.spriteName = Util.Other.FindSpriteName(_rewardType);
        _amountLabel.text = "x " + _rewardAmount;
        #endregion
    }

    public void CreateGetSprite()
    {
        UIAtlas Atlas = transform.Find("bonus_Background").GetComponent<UISprite>().atlas;

        // Both sprites come from the same atlas as the box background; depths 5 and 6 put the
        // check above the claimed background.
        UISprite getBackground = NGUITools.AddSprite(gameObject, Atlas, "common_dailyBonus_rewardGet", 5);
        getBackground.MakePixelPerfect();
        getBackground.name = "get_Background";

        UISprite getSprite = NGUITools.AddSprite(gameObject, Atlas, "common_dailyBonus_rewardCheck", 6);
        getSprite.MakePixelPerfect();
        getSprite.name = "get_Sprite";
    }

    public void TodayGet()
    {
        StartCoroutine(TodayGetEffect());
    }

    IEnumerator TodayGetEffect()
    {
        #region [GetMark]
        UIAtlas Atlas = transform.Find("bonus_Background").GetComponent<UISprite>().atlas;

        UISprite getBackground = NGUITools.AddSprite(gameObject, Atlas, "common_dailyBonus_rewardGet", 5);
        getBackground.MakePixelPerfect();
        getBackground.name = "get_Background";

        UISprite getSprite = NGUITools.AddSprite(gameObject, Atlas, "common_dailyBonus_rewardCheck", 6);
        getSprite.MakePixelPerfect();
        getSprite.name = "get_Sprite";

        Vector2 getScale = new Vector2(10, 10);

        getBackground.alpha = 0;
        getSprite.alpha = 0;
        getSprite.transform.localScale = getScale;

        // The check shrinks from scale 10 to 1 at 20 per second, about 0.45 s, while the
        // background fades in at 4 and the check at 2 alpha per second.
        while (getScale.x > 1)
        {
            if (getBackground.alpha < 1)
            {
                getBackground.alpha += 4 * Time.deltaTime;
            }

            getScale.x -= 20 * Time.deltaTime;
            getScale.y -= 20 * Time.deltaTime;

            getSprite.transform.localScale = getScale;

            getSprite.alpha += 2 * Time.deltaTime;

            yield return 0;
        }

        // Final values are set directly because the check reaches only about 0.9 alpha in that
        // time and the last step can overshoot the scale.
        getBackground.alpha = 1;
        getSprite.alpha = 1;
        getSprite.transform.localScale = Vector2.one;
        #endregion
    }
}
