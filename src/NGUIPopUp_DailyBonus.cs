/*
 * Builds the daily bonus grid from the server's reward list and fades the pop-up in and out. Start
 * instantiates one reward box per list entry, places it in one of two rows, shows its reward, and
 * marks the entries before today's reward as claimed and today's with an animation. The exit
 * button calls ExitButton, which fades out and destroys the pop-up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NGUIPopUp_DailyBonus : MonoBehaviour
{
    public bool _isActive;

    private UIWidget _Widget;
    private Collider _Collider;

    #region [Awake]
    private void Awake()
    {
        _Widget = GetComponent<UIWidget>();
        _Collider = GetComponent<Collider>();
    }
    #endregion

    #region [Start]
    private void Start()
    {
        _Widget.alpha = 0;
        StartCoroutine(FadeEffect(true));

        #region [SetReward]
        GameObject dailyBonusHolder = transform.Find("dailyBonus_Container/dailyBonus_Grid").gameObject;

        GameObject dailyBonusBox;

        NGUIPopUp_DailyBonus_Reward dailyBonusReward;

        int todayProductId = ServerManager_Solravio.Instance._dailyRewardIntOutput;

        List<string> dailyBonusList = ServerUtil_Solravio.MultipleStringsArrangement(ServerManager_Solravio.Instance._dailyRewardListStringOutput);

        List<int> bonusEntry;

        Vector2 childPos;

        bool afterFirstRewardGet = false;

        // The top row holds indices 0 to 3 at x -220.5, -73.5, 73.5 and 220.5. The bottom row uses
        // the same columns, except that with exactly seven entries its three boxes sit at -147, 0
        // and 147.
        for (int i = 0; i < dailyBonusList.Count; i++)
        {
            dailyBonusBox = NGUITools.AddChild(dailyBonusHolder, Resources.Load("Prefabs/NGUI/container_DailyBonusReward") as GameObject);

            if (i < 4)
            {
                childPos.x = -220.5f + i * 147f;
                childPos.y = 72.5f;
            }
            else
            {
                if (dailyBonusList.Count == 7)
                {
                    childPos.x = -147 + ((i - 4) * 147f);
                }
                else
                {
                    childPos.x = -220.5f + ((i - 4) * 147f);
                }

                childPos.y = -72.5f;
            }

            dailyBonusBox.transform.localPosition = childPos;

            dailyBonusReward = dailyBonusBox.GetComponent<NGUIPopUp_DailyBonus_Reward>();

            // Element 1 of the parsed entry is the product ID, used both to show the reward and to
            // compare with today's ID.
            bonusEntry = ServerUtil_Solravio.IntArrangement(dailyBonusList[i]);

            dailyBonusReward.SetReward(bonusEntry[1]);

            // Entries before the first match get the static claimed mark and later ones stay
            // plain. With no match at all, every entry is marked.
            if (bonusEntry[1] == todayProductId)
            {
                dailyBonusReward.TodayGet();
                afterFirstRewardGet = true;
            }
            else if (!afterFirstRewardGet)
            {
                dailyBonusReward.CreateGetSprite();
            }
        }
        #endregion
    }
    #endregion

    #region [FadeEffect]
    public void ExitButton()
    {
        // Stops a second fade-out from starting while one is already running.
        if (_isActive)
        {
            StartCoroutine(FadeEffect(false));
        }
    }

    private IEnumerator FadeEffect(bool isIn)
    {
        if (isIn)
        {
            _isActive = true;
            _Collider.enabled = true;

            while (_Widget.alpha < 1 && _isActive)
            {
                _Widget.alpha += 5 * Time.deltaTime;
                yield return 0;
            }
            yield break;
        }

        _isActive = false;
        _Collider.enabled = false;
        while (_Widget.alpha > 0 && _isActive == false)
        {
            _Widget.alpha -= 5 * Time.deltaTime;
            yield return 0;
        }

        Destroy(gameObject);
    }
    #endregion
}
