using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Util;

/// <summary>
/// Reward popup: a title, a message and one reward tag per reward type. SetRewardInfo only shows
/// the rewards; SetRewardGive also credits each of them, once, when it is called. Reward types are
/// those of Util.Other.FindSpriteName: 0 coin, 1-5 card of that level, 9 super card, 10 heart
/// (amount -1 is unlimited hearts), 11 key, 12 brick.
/// </summary>
public class NGUIPopUp_RewardInfo : MonoBehaviour
{
    public bool _isActive;

    private NGUILabel_Localization _TitleLabel;
    private NGUILabel_Localization _InfoLabel;
    private UIGrid _RewardGrid;
    private GameObject _CardButton;

    // Cards created by the card rewards; the card button shows them after the popup closes.
    private List<Card> _CardList = new List<Card>();

    // Widget
    private UIWidget _Widget;
    private Collider _Collider;

    // Event
    public EventDelegate _Event;

    #region [FindComponent]
    private void Awake()
    {
        _TitleLabel = transform.Find("rewardInfo_Container/title_Label").GetComponent<NGUILabel_Localization>();
        _InfoLabel = transform.Find("rewardInfo_Container/info_Label").GetComponent<NGUILabel_Localization>();
        _RewardGrid = transform.Find("rewardInfo_Container/reward_Grid").GetComponent<UIGrid>();
        _CardButton = transform.Find("rewardInfo_Container/card_Button").gameObject;
        // Shown only once a card has been given.
        _CardButton.SetActive(false);

        _Widget = GetComponent<UIWidget>();
        _Collider = GetComponent<Collider>();
    }
    #endregion

    #region [Start]
    private void Start()
    {
        _Widget.alpha = 0;
        StartCoroutine(FadeEffect(true));
    }
    #endregion

    #region [SetPopUp]
    public void SetTitle(int titleNo)
    {
        _TitleLabel.SetTextNo(titleNo);
    }

    public void SetRewardInfo(int textNo, int rewardType, int rewardAmount)
    {
        _InfoLabel.SetTextNo(textNo);
        AddReward(rewardType, rewardAmount);
        _RewardGrid.Reposition();
    }

    public void SetRewardInfo(string text, int rewardType, int rewardAmount)
    {
        _InfoLabel.SetText(text);
        AddReward(rewardType, rewardAmount);
        _RewardGrid.Reposition();
    }

    public void SetRewardInfo(int textNo, Dictionary<int, int> rewardDictionary)
    {
        _InfoLabel.SetTextNo(textNo);
        foreach (KeyValuePair<int, int> reward in rewardDictionary)
        {
            AddReward(reward.Key, reward.Value);
        }
        _RewardGrid.Reposition();
    }

    public void SetRewardInfo(string text, Dictionary<int, int> rewardDictionary)
    {
        _InfoLabel.SetText(text);
        foreach (KeyValuePair<int, int> reward in rewardDictionary)
        {
            AddReward(reward.Key, reward.Value);
        }
        _RewardGrid.Reposition();
    }

    public void SetRewardGive(int textNo, int rewardType, int rewardAmount)
    {
        SetRewardInfo(textNo, rewardType, rewardAmount);
        GiveReward(rewardType, rewardAmount);
        SaveCards();
    }

    public void SetRewardGive(string text, int rewardType, int rewardAmount)
    {
        SetRewardInfo(text, rewardType, rewardAmount);
        GiveReward(rewardType, rewardAmount);
        SaveCards();
    }

    public void SetRewardGive(int textNo, Dictionary<int, int> rewardDictionary)
    {
        SetRewardInfo(textNo, rewardDictionary);
        foreach (KeyValuePair<int, int> reward in rewardDictionary)
        {
            GiveReward(reward.Key, reward.Value);
        }
        SaveCards();
    }

    public void SetRewardGive(string text, Dictionary<int, int> rewardDictionary)
    {
        SetRewardInfo(text, rewardDictionary);
        foreach (KeyValuePair<int, int> reward in rewardDictionary)
        {
            GiveReward(reward.Key, reward.Value);
        }
        SaveCards();
    }

    /// <summary>
    /// The cards stay given; only the button that shows them is hidden.
    /// </summary>
    public void DisableCardButton()
    {
        _CardButton.SetActive(false);
    }

    private void AddReward(int rewardType, int rewardAmount)
    {
        NGUI_Reward reward = OtherNGUI.Reward(_RewardGrid.gameObject);
        reward.SetType(rewardType);
        reward.SetAmount(rewardAmount);
    }
    #endregion

    #region [GiveReward]
    private void GiveReward(int rewardType, int rewardAmount)
    {
        switch (rewardType)
        {
            case 0:
                MarketManager.ChangeCoin(name, rewardAmount);
                break;
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
                // The type is the card level.
                for (int i = 0; i < rewardAmount; i++)
                {
                    _CardList.Add(CardTools.NewCard(rewardType, false));
                }
                break;
            case 9:
                for (int i = 0; i < rewardAmount; i++)
                {
                    _CardList.Add(CardTools.SuperSkillCard());
                }
                break;
            case 10:
                if (rewardAmount == -1)
                {
                    StartInfiniteHeart();
                }
                else
                {
                    MarketManager.HeartAddValue(rewardAmount);
                }
                break;
            case 11:
                MarketManager.KeyAddValue(rewardAmount);
                break;
            case 12:
                // Bricks are kept by the server, which has credited them already; the local
                // balance is fetched again.
                BricksManager.Initialize();
                break;
            default:
                Debug.Log("Wrong Index: " + rewardType);
                break;
        }
    }

    /// <summary>
    /// Unlimited hearts run for two hours from the stored start, as the store records them.
    /// </summary>
    private void StartInfiniteHeart()
    {
        DataManager.SavedTimeTrack._TimeDictionary["infiniteHeart"] = DataManager.UtcDateTimeNow;
        DataManager.SavedTimeTrack._TimeDictionary["infiniteHeartUtcTimeNow"] = DataManager.UtcDateTimeNow;
        DataManager.SaveTimeTrack(name);

        NGUIStatus_StatusBar._isInfiniteHeart = true;
        NGUIStatus_StatusBar._isOutdated = true;
    }

    /// <summary>
    /// New cards are added to the saved list and both card files are written once.
    /// </summary>
    private void SaveCards()
    {
        if (_CardList.Count > 0)
        {
            DataManager.SavedCardList.AddRange(_CardList);
            DataManager.SaveCardList(name);
            DataManager.SaveSecCardList();

            _CardButton.SetActive(true);
        }
    }
    #endregion

    #region [Button]
    private void OnClick()
    {
        Button(1);
    }

    public void Button(int buttonIndex)
    {
        if (_isActive)
        {
            switch (buttonIndex)
            {
                // With the card button shown, OK opens the card check, which runs the event when
                // it is closed.
                case 1:
                    StartCoroutine(FadeEffect(false));
                    if (_CardButton.activeSelf)
                    {
                        OtherNGUI.CardCheckEffect(transform.parent.gameObject, _CardList, _Event);
                    }
                    else if (_Event != null)
                    {
                        _Event.Execute();
                    }
                    break;
                case 0:
                    StartCoroutine(FadeEffect(false));
                    if (_Event != null)
                    {
                        _Event.Execute();
                    }
                    break;

                default:
                    Debug.Log("Wrong Index: " + buttonIndex);
                    break;
            }
        }
    }
    #endregion

    #region [FadeEffect]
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
