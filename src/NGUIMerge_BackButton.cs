/*
 * Plays the button sound on press and asks MergeManager to go back on click.
 */
using UnityEngine;

public class NGUIMerge_BackButton : MonoBehaviour
{
    // \ Called from .NGUI.BackButton
    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            AudioManager.Instance.PlayClip(Lib.Aud._buttonIndex, Lib.Aud._button);
        }
    }

    public void OnClick()
    {
        MergeManager.Instance.BackButton();
    }
}
