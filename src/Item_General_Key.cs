/*
 * Key pickup that, on Player contact while active, adds one to ClassicManager's key count, shows a
 * red count of 1 and destroys itself, whatever the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Item_General_Key : Item_General
{
    private void OnTriggerStay2D(Collider2D collider)
    {
        if (_isActive && collider.gameObject.tag == "Player")
        {
            AudioManager.Instance.PlayClip(Lib.Aud._coinIndex, Lib.Aud._coin);
            AddKey();
            ItemDestroy();
        }
    }

    private void AddKey()
    {
        _isActive = false;
        ClassicManager.Instance._keys++;
        NGUIGame_CntPool.Instance.CntForWorld(Color.red, 1, transform.position);
    }
}
