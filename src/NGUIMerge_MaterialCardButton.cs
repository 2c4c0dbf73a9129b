/*
 * Material card slot that tells a long press from a tap. The press time is saved on press down,
 * and the release decides the action. A long hold opens an info popup, a tap selects the card, and
 * an empty slot shows a help description.
 */
using UnityEngine;

public class NGUIMerge_MaterialCardButton : MonoBehaviour
{
    public Vector2 _DescriptionPos;

    private NGUI_Card _NGUICard;
    private float _time;

    private void Awake()
    {
        _NGUICard = GetComponent<NGUI_Card>();
    }

    private void OnPress(bool isPress)
    {
        if (isPress) _time = Time.time;
        else
        {
            if (_NGUICard.Card != null)
            {
                // A hold longer than Lib.Bal._InfoTouchTime opens info. Level 9 cards show the
                // super-skill description, and other cards show the card info popup.
                if (Time.time - _time > Lib.Bal._InfoTouchTime)
                {
                    if (_NGUICard.Card._cardInfoDictionary["level"] == 9)
                    {
                        NGUIPopUp_SkillDescription _NGUIPopUp_SkillDescrpition
                            = Util.OtherNGUI.SkillDescription(GameObject.Find("popUp_Panel"));
                        _NGUIPopUp_SkillDescrpition.SetSuperSkill();
                    }
                    else
                    {
                        Util.OtherNGUI.CardInfoPopUp(GameObject.Find("popUp_Panel"), _NGUICard.Card);
                    }
                }
                else
                {
                    MergeManager.Instance.SelectCardButton(_NGUICard.Card);
                }
            }
            else
            {
                // An empty slot shows description text 50011 at this button's configured position.
                NGUIPopUp_Description _NGUIPopUp_Description
                    = Util.OtherNGUI.Description(GameObject.Find("popUp_Panel"), true);

                _NGUIPopUp_Description.SetText(50011);
                _NGUIPopUp_Description.SetPosition(_DescriptionPos);
            }
        }
    }
}
