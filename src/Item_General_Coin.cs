/*
 * Coin pickup that adds to ClassicManager's coin total on Player contact and then destroys itself;
 * the coins are awarded only in the classic play scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Item_General_Coin : Item_General
{
    /// <summary>
    /// Selects _coinsAmount instead of _coinAmount for both the award and the floating count.
    /// </summary>
    public bool _isBigCoin;

    private void OnTriggerStay2D(Collider2D collider)
    {
        if (_isActive && collider.gameObject.CompareTag("Player"))
        {
            AudioManager.Instance.PlayClip(Lib.Aud._coinIndex, Lib.Aud._coin);
            AddCoin();
            ItemDestroy();
        }
    }

    private void AddCoin()
    {
        _isActive = false;

        // In any other scene the coin still plays its sound and is destroyed, but adds nothing.
        switch (SceneManager.GetActiveScene().buildIndex)
        {
            case Lib.Scn._03ClassicPlay:
                if (_isBigCoin)
                {
                    ClassicManager.Instance._coins += Lib.Bal._coinsAmount;
                    NGUIGame_CntPool.Instance.CntForWorld(Color.yellow, Lib.Bal._coinsAmount, transform.position);
                }
                else
                {
                    ClassicManager.Instance._coins += Lib.Bal._coinAmount;
                    NGUIGame_CntPool.Instance.CntForWorld(Color.yellow, Lib.Bal._coinAmount, transform.position);
                }
                break;
        }
    }
}
