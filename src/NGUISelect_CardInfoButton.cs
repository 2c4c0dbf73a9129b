/*
 * Sends a click on this object to SelectManager.SelectedCardButton.
 */
using UnityEngine;

public class NGUISelect_CardInfoButton : MonoBehaviour
{
    private void OnClick()
    {
        SelectManager.Instance.SelectedCardButton();
    }
}
