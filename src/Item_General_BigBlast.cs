/*
 * Pickup that, when the Player touches it while active, plays the item sound and spawns
 * Lib.Bal._bigBombAmount bombs at its position. It then reports to the tutorial mission in that
 * scene and destroys itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Item_General_BigBlast : Item_General
{
    private void OnTriggerStay2D(Collider2D collider)
    {
        if (_isActive && collider.gameObject.CompareTag("Player"))
        {
            AudioManager.Instance.PlayClip(Lib.Aud._itemIndex, Lib.Aud._item);
            BigBlast();
            ItemDestroy();
        }
    }

    private void BigBlast()
    {
        _isActive = false;

        for (int a = 0; a < Lib.Bal._bigBombAmount; ++a)
        {
            // Each bomb gets its own random first argument between 1 and 2.5.
            Util.CreateObject.Bomb(transform.position, Random.Range(1f, 2.5f), 1f, 1f);
        }

        if (SceneManager.GetActiveScene().buildIndex == Lib.Scn._11TutorialPlay)
        {
            TutorialManager.Instance._MissionManager.ItemCnt();
        }
    }
}
