using UnityEngine;

/// <summary>
/// Returns from the sub menu to the main title menu.
/// </summary>
public class NGUITitle_BackToMainButton : MonoBehaviour
{
    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            AudioManager.Instance.PlayClip(12, 0.5f);
        }
    }

    private void OnClick()
    {
        TitleManager.Instance.SwitchMenuButton(false);
    }
}
