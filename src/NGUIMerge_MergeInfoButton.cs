/*
 * Info button that opens a description popup with text number _textNo at _DescriptionPos, both set
 * per button.
 */
using UnityEngine;

public class NGUIMerge_MergeInfoButton : MonoBehaviour
{
    public int _textNo;
    public Vector2 _DescriptionPos;

    private void OnClick()
    {
        NGUIPopUp_Description _NGUIPopUp_Description
            = Util.OtherNGUI.Description(GameObject.Find("popUp_Panel"), true);

        _NGUIPopUp_Description.SetText(_textNo);
        _NGUIPopUp_Description.SetPosition(_DescriptionPos);
    }
}
