/*
 * Plays the normal button click sound when pressed, and on click asks the card manager to go back.
 */
using UnityEngine;

public class NGUICard_BackButton : MonoBehaviour
{
    public void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            AudioManager.Instance.PlayClip((int)AudioManager.AudioName.ButtonNormal_Clip, Lib.Aud._button);
        }
    }

    public void OnClick()
    {
        CardManager.Instance.BackButton();
    }
}
