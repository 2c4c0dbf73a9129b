/*
 * Pickup that, on Player contact while active, plays the item sound and destroys itself; in the
 * challenge play scene it first reports to the mission manager, passing its GameObject name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Item_General_Document : Item_General
{
    private void OnTriggerStay2D(Collider2D collider)
    {
        if (_isActive && collider.gameObject.CompareTag("Player"))
        {
            AudioManager.Instance.PlayClip(Lib.Aud._itemIndex, Lib.Aud._item);
            DocumentGet();
            ItemDestroy();
        }
    }

    private void DocumentGet()
    {
        _isActive = false;

        switch (SceneManager.GetActiveScene().buildIndex)
        {
            case Lib.Scn._05ChallengePlay:
                ChallengeManager.Instance._MissionManager.ItemCnt(name);
                break;
        }
    }
}
