using System.Collections;
using UnityEngine;
using Util;

/// <summary>
/// Ranking reward list: one row per GarneTixLeaderboard.RewardDataList entry, high-score rewards
/// (type 1) and total rewards (type 2) in their own grids, built once in Start.
/// </summary>
public class NGUIPopUp_RewardList : MonoBehaviour
{
    private bool _isActive;

    // Widget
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

        UIGrid highGrid = transform.Find("rewardList_Container/high_Container/high_ScrollView/high_Grid").GetComponent<UIGrid>();
        UIGrid totalGrid = transform.Find("rewardList_Container/total_Container/total_ScrollView/total_Grid").GetComponent<UIGrid>();

        GameObject rowObject;
        Leaderboard_RewardData rewardData;

        for (int i = 0; i < GarneTixLeaderboard.RewardDataList.Count; i++)
        {
            rewardData = GarneTixLeaderboard.RewardDataList[i];

            if (rewardData._type == 1)
            {
                rowObject = NGUITools.AddChild(highGrid.gameObject, Resources.Load("Prefabs/NGUI/container_LeaderboardReward") as GameObject);
            }
            else if (rewardData._type == 2)
            {
                rowObject = NGUITools.AddChild(totalGrid.gameObject, Resources.Load("Prefabs/NGUI/container_LeaderboardReward") as GameObject);
            }
            else
            {
                Debug.Log("Wrong Index: " + rewardData._type);
                continue;
            }

            SetRow(rowObject, rewardData);
        }
        // Reposition is called after all rows are added so each grid lays them out in one pass.
        highGrid.Reposition();
        totalGrid.Reposition();
    }

    /// <summary>
    /// The rank shows as "1" for a single rank and "4~10" for a range; each reward as its icon and
    /// "x" + amount.
    /// </summary>
    private void SetRow(GameObject rowObject, Leaderboard_RewardData rewardData)
    {
        // Named by the first rank, e.g. "04", so a grid sorted by name keeps the ranking order.
        rowObject.name = rewardData._rankMin.ToString("D2");

        string rankText = rewardData._rankMin.ToString();
        if (rewardData._rankMax != rewardData._rankMin)
        {
            rankText += "~" + rewardData._rankMax.ToString();
        }
        rowObject.transform.Find("rank_Label").GetComponent<UILabel>().text = rankText;

        rowObject.transform.Find("reward01_Sprite").GetComponent<UISprite>().spriteName = Other.FindSpriteName(rewardData._reward01_type);
        rowObject.transform.Find("reward01_Label").GetComponent<UILabel>().text = "x" + rewardData._reward01_amount;
        rowObject.transform.Find("reward02_Sprite").GetComponent<UISprite>().spriteName = Other.FindSpriteName(rewardData._reward02_type);
        rowObject.transform.Find("reward02_Label").GetComponent<UILabel>().text = "x" + rewardData._reward02_amount;
    }
    #endregion

    #region [FadeEffect]
    private void OnClick()
    {
        ExitButton();
    }

    public void ExitButton()
    {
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
