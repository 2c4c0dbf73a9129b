/*
 * Back button on the select screen: it plays the button sound on press and calls
 * SelectManager.BackButton on click.
 */
using UnityEngine;

public class NGUISelect_BackButton : MonoBehaviour
{
    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);
        }
    }

    public void OnClick()
    {
        SelectManager.Instance.BackButton();
    }
}
