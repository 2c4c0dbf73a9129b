/*
 * Turns off its own collider on the first click, then starts the parent effect's pack animation.
 */
using UnityEngine;

public class NGUICard_Effect_CardPacksButton : MonoBehaviour
{
    private void OnClick()
    {
        GetComponent<Collider>().enabled = false;
        GetComponentInParent<NGUICard_Effect>().CardPacksButton();
    }
}
