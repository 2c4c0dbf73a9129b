/*
 * Title-screen button: it plays the button sound on press and calls SwitchMenuButton(false) on
 * click.
 */
using UnityEngine;

public class NGUITitle_BackToMainButton : MonoBehaviour
{
    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);
        }
    }

    private void OnClick()
    {
        TitleManager.Instance.SwitchMenuButton(false);
    }
}
