using UnityEngine;

/// <summary>
/// Back button on the select screen: plays the click sound on press and hands the click to
/// SelectManager.
/// </summary>
public class NGUISelect_BackButton : MonoBehaviour
{
    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            AudioManager.Instance.PlayClip(12, 0.5f);
        }
    }

    public void OnClick()
    {
        SelectManager.Instance.BackButton();
    }
}
