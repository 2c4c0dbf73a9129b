/*
 * Compares this card with SelectManager._Card every frame to show or hide a selection mark. The
 * mark sprite is created the first time the card is selected, and after that only its alpha is
 * switched. While the mark shows, the collider is off so the card can't be clicked again. A click
 * on an unselected card sends its card to SelectManager.CardButton.
 */
using UnityEngine;

public class NGUISelect_Card : MonoBehaviour
{
    private NGUI_Card _NGUICard;
    private UISprite _SelectMarkSprite;
    private Collider _Collider;

    private void Awake()
    {
        _NGUICard = GetComponent<NGUI_Card>();
        _Collider = GetComponent<Collider>();
    }

    private void Update()
    {
        // On the first selected frame only the mark is created; the alpha and collider checks take
        // effect from the next frame.
        if (SelectManager._Card == _NGUICard.Card)
        {
            if (_SelectMarkSprite)
            {
                // The alpha test makes the collider and alpha writes happen once per change rather
                // than every frame.
                if (_SelectMarkSprite.alpha < 1f)
                {
                    _Collider.enabled = false;
                    _SelectMarkSprite.alpha = 1f;
                }
            }
            else
            {
                CreateSelectMark();
            }
        }
        else
        {
            if (_SelectMarkSprite)
            {
                if (_SelectMarkSprite.alpha > 0f)
                {
                    _Collider.enabled = true;
                    _SelectMarkSprite.alpha = 0f;
                }
            }
        }
    }

    private void OnClick()
    {
        SelectManager.Instance.CardButton(_NGUICard.Card);
    }

    private void CreateSelectMark()
    {
        // Uses the atlas of the card_Sprite child at depth 3, then gives the mark a fixed size of
        // 180 by 250.
        _SelectMarkSprite = NGUITools.AddSprite(gameObject, transform.Find("card_Sprite").GetComponent<UISprite>().atlas, "common_cardSelect", 3);

        _SelectMarkSprite.width = 180;
        _SelectMarkSprite.height = 250;
        _SelectMarkSprite.name = "select_Sprite";
    }
}
