/*
 * Marks which of the two tabs is active. Index 0 shows the request tab sprite and highlights
 * request_Button; any other index shows the grant tab sprite and highlights grant_Button. The
 * popup calls it on every refresh and tab change.
 */
using UnityEngine;

public class NGUIPopUp_RequestBox_TabContainer : MonoBehaviour
{
    public void StatusCheck(int index)
    {
        if (index == 0)
        {
            transform.Find("tab_Sprite").GetComponent<UISprite>().spriteName = "common_request_requestTab";
            transform.Find("request_Button").GetComponent<NGUIPopUp_RequestBox_TabButton>().StatusCheck(true);
            transform.Find("grant_Button").GetComponent<NGUIPopUp_RequestBox_TabButton>().StatusCheck(false);
        }
        else
        {
            transform.Find("tab_Sprite").GetComponent<UISprite>().spriteName = "common_request_grantTab";
            transform.Find("request_Button").GetComponent<NGUIPopUp_RequestBox_TabButton>().StatusCheck(false);
            transform.Find("grant_Button").GetComponent<NGUIPopUp_RequestBox_TabButton>().StatusCheck(true);
        }
    }
}
