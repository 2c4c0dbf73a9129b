/*
 * Pickup that, while active and touched by the Player, plays the item sound and adds
 * _addTailAmount to the player head's waiting joint count. It shows that amount in light blue at
 * its position, counts toward the tutorial mission in that scene, and destroys itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Item_General_AddTail : Item_General
{
    private void OnTriggerStay2D(Collider2D collider)
    {
        if (_isActive && collider.gameObject.CompareTag("Player"))
        {
            AudioManager.Instance.PlayClip(Lib.Aud._itemIndex, Lib.Aud._item);
            AddTail();
            ItemDestroy();
        }
    }

    private void AddTail()
    {
        // Cleared first, so further trigger callbacks before the deferred Destroy have no effect.
        _isActive = false;
        Snake_Body_Head _Head = GameManager.Instance._Player;
        _Head._waitJointCnt += Lib.Bal._addTailAmount;
        NGUIGame_CntPool.Instance.CntForWorld(new Color(104f/255f, 229f/255f, 1f), Lib.Bal._addTailAmount, transform.position);

        if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._11TutorialPlay)
        {
            TutorialManager.Instance._MissionManager.ItemCnt();
        }
    }
}
