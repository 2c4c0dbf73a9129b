/*
 * A tab header whose index is passed to the popup's ChangeTab on click. StatusCheck raises and
 * recolors its label when it is the active tab, and lowers it otherwise.
 */
using UnityEngine;

public class NGUIPopUp_RequestBox_TabButton : MonoBehaviour
{
    public int _index = 0;

    public void StatusCheck(bool isActive)
    {
        if (isActive)
        {
            transform.GetChild(0).localPosition = new Vector2(0f, 2.5f);
            transform.GetChild(0).GetComponent<UILabel>().color = new Color(51f, 51f, 51f);
        }
        else
        {
            transform.GetChild(0).localPosition = new Vector2(0f, -2.5f);
            transform.GetChild(0).GetComponent<UILabel>().color = new Color(133f, 123f, 108f);
        }
    }

    private void OnClick()
    {
        GetComponentInParent<NGUIPopUp_RequestBox>().ChangeTab(_index);
    }
}
