/*
 * Shows or hides the card face inside a pack container. Once no effect is running, a click opens a
 * popup about the shown card.
 */
using UnityEngine;

public class NGUICard_Effect_CardWidget : MonoBehaviour
{
    private UIWidget _Widget;
    private NGUI_Card _NGUICard;

    private void Awake()
    {
        _Widget = GetComponent<UIWidget>();
        _NGUICard = GetComponent<NGUI_Card>();
    }

    #region # 카드 모습 조절 #
    public void HideCard()
    {
        _Widget.alpha = 0f;
    }

    public void ShowFront(Card cs_TargetCard)
    {
        _Widget.alpha = 1f;

        _NGUICard.Card = cs_TargetCard;
    }

    public void ShowBack()
    {
        _Widget.alpha = 1f;

        _NGUICard.ShowBack();
    }
    #endregion

    #region # 클릭 이벤트 #
    private void OnClick()
    {
        // Clicks are ignored while the parent effect is still animating.
        if (!GetComponentInParent<NGUICard_Effect>()._isEffectActive)
        {
            // Level 9 cards open the super skill description instead of the regular card info
            // popup.
            if (_NGUICard.Card._cardInfoDictionary["level"] == 9)
            {
                NGUIPopUp_SkillDescription _SkillDescription = Util.OtherNGUI.SkillDescription(GameObject.Find("popUp_Panel"));
                _SkillDescription.SetSuperSkill();                
            }
            else
            {
                Util.OtherNGUI.CardInfoPopUp(GameObject.Find("popUp_Panel"), _NGUICard.Card);
            }
        }
    }
    #endregion
}
