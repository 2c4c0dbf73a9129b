/*
 * Works out the level bonus for a finished classic run from the level and the score, credits both
 * the earned coins and the bonus to the wallet, and shows the two amounts.
 */
using UnityEngine;
using Lib;

public class NGUIClassic_GameOver_Coin : MonoBehaviour
{
    private UILabel _EarnCoin;
    private UILabel _LevelBonus;

    //< Awake
    private void Awake()
    {
        _EarnCoin = transform.Find("earnCoin_Label").GetComponent<UILabel>();
        _LevelBonus = transform.Find("levelBonus_Label").GetComponent<UILabel>();
    }

    //< Custom method
    public void SetCoin(int coin, int score)
    {
        int _bonus = 0;
        // Each level uses the same score bands, each upper bound exclusive, with larger bonuses on
        // harder levels; any level other than 0 or 1 uses the third table. Level 1 with 12000
        // points passes the 10000 band, lands under 15000 and gets 90.
        if (ClassicManager._level == 0)
        {
            // At 50000 or more the flat top bonus applies, 300 on this level.
            if (score < 3000) _bonus = 20;
            else if (score < 5000) _bonus = 30;
            else if (score < 10000) _bonus = 40;
            else if (score < 15000) _bonus = 60;
            else if (score < 20000) _bonus = 80;
            else if (score < 25000) _bonus = 100;
            else if (score < 30000) _bonus = 120;
            else if (score < 35000) _bonus = 140;
            else if (score < 40000) _bonus = 160;
            else if (score < 45000) _bonus = 180;
            else if (score < 50000) _bonus = 200;
            else _bonus = 300;
        }
        else if (ClassicManager._level == 1)
        {
            if (score < 3000) _bonus = 30;
            else if (score < 5000) _bonus = 40;
            else if (score < 10000) _bonus = 60;
            else if (score < 15000) _bonus = 90;
            else if (score < 20000) _bonus = 120;
            else if (score < 25000) _bonus = 140;
            else if (score < 30000) _bonus = 170;
            else if (score < 35000) _bonus = 200;
            else if (score < 40000) _bonus = 230;
            else if (score < 45000) _bonus = 260;
            else if (score < 50000) _bonus = 290;
            else _bonus = 400;
        }
        else
        {
            if (score < 3000) _bonus = 50;
            else if (score < 5000) _bonus = 70;
            else if (score < 10000) _bonus = 100;
            else if (score < 15000) _bonus = 150;
            else if (score < 20000) _bonus = 200;
            else if (score < 25000) _bonus = 250;
            else if (score < 30000) _bonus = 300;
            else if (score < 35000) _bonus = 350;
            else if (score < 40000) _bonus = 400;
            else if (score < 45000) _bonus = 450;
            else if (score < 50000) _bonus = 500;
            else _bonus = 700;
        }
        // Coins and bonus are credited in two separate calls tagged with this object's name, and
        // are shown on separate labels.
        MarketManager.ChangeCoin(name, coin);
        MarketManager.ChangeCoin(name, _bonus);
        _EarnCoin.text = coin.ToString();
        _LevelBonus.text = _bonus.ToString();
    }
}
