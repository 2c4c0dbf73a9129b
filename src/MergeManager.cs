/*
 * Runs the card merge screen. The card panel lists owned cards, the select panel holds the father,
 * mother and material cards, and the merge panel shows the success percent and coin cost. Each tap
 * moves a card between panels through CardButton or SelectCardButton, and the merge panel's result
 * is refreshed before the card panel redraws. MergeButton checks coins and opens a confirm popup
 * whose callback runs Merge, which consumes the chosen cards, charges coins, rolls for success,
 * saves and clears the panels. Update maps Escape to closing the topmost popup or leaving, except
 * during first play, when a tutorial coroutine runs instead.
 */
using UnityEngine;
using System.Collections;
using static Lib.Enum;

public class MergeManager : MonoBehaviour
{
    private static MergeManager _Manager;
    [HideInInspector] public NGUIMerge_CardPanel _CardPanel;
    [HideInInspector] public NGUIMerge_SelectPanel _SelectPanel;
    [HideInInspector] public NGUIMerge_MergePanel _MergePanel;
    private NGUILoad_SceneLoad _SceneLoad;

    /// <summary>
    /// Returns the cached manager, then any MergeManager in the scene, and otherwise creates a
    /// "mergeManager" object. A newly created one still runs Awake, which needs the three named
    /// panels to be in the scene.
    /// </summary>
    public static MergeManager Instance
    {
        get
        {
            if (_Manager == null)
            {
                _Manager = FindObjectOfType(typeof(MergeManager)) as MergeManager;

                if (_Manager == null)
                {
                    GameObject container = new GameObject("mergeManager");
                    _Manager = container.AddComponent<MergeManager>();
                }
            }

            return _Manager;
        }
    }

    /// <summary>
    /// GameObject.Find returns only active objects, so each panel must be active at load or
    /// GetComponent on the null result throws.
    /// </summary>
    void Awake()
    {
        _CardPanel = GameObject.Find("card_Panel").GetComponent<NGUIMerge_CardPanel>();
        _SelectPanel = GameObject.Find("select_Panel").GetComponent<NGUIMerge_SelectPanel>();
        _MergePanel = GameObject.Find("merge_Panel").GetComponent<NGUIMerge_MergePanel>();
    }

    void Start()
    {
        Util.OtherNGUI.StatusBar(GameObject.Find("scene_Panel"), false);
        // The scene loader fetched here is used later by BackButton and ToStore.
        _SceneLoad = Util.OtherNGUI.SceneLoad(GameObject.Find("scene_Panel"));
        AudioManager.Instance.PlayGameBGM("80_arcadeFunk");

        if (TitleManager._firstPlay)
        {
            StartCoroutine(TutorialStart());
        }
    }

    void Update()
    {
        // Escape is ignored entirely while the first-play tutorial is running.
        if (!TitleManager._firstPlay)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                GameObject temp = GameObject.Find("widget_Loading");

                // An active loading widget swallows Escape so nothing is closed mid-load.
                if (temp != null && temp.GetComponent<NGUILoad_LoadingWidget>()._isActive)
                {
                    return;
                }

                // The description and skill description popups are closed without returning, so
                // the same press goes on to the checks below.
                temp = GameObject.Find("popUp_Description");

                if (temp != null)
                {
                    temp.GetComponent<NGUIPopUp_Description>().OnClick();
                }

                temp = GameObject.Find("popUp_SkillDescription");

                if (temp != null)
                {
                    temp.GetComponent<NGUIPopUp_SkillDescription>().OnClick();
                }

                temp = GameObject.Find("popUp_CardInfo");

                if (temp != null)
                {
                    temp.GetComponent<NGUIPopUp_CardInfo>().OnClick();
                    return;
                }

                temp = GameObject.Find("popUp_Info");

                if (temp != null)
                {
                    temp.GetComponent<NGUIPopUp_Info>().ExitButton();
                    return;
                }

                temp = GameObject.Find("effect_MergeCard");

                if (temp != null)
                {
                    // In dev builds Escape cancels the merge effect; otherwise it acts like
                    // pressing OK.
                    if (DataManager.IsDev)
                    {
                        temp.GetComponent<NGUIMerge_Effect>().CancelEffect();
                    }
                    else
                    {
                        temp.GetComponent<NGUIMerge_Effect>().OKButton();
                    }
                    return;
                }

                temp = GameObject.Find("popUp_Keyboard");

                if (temp != null)
                {
                    temp.GetComponent<NGUIPopUp_Keyboard>().ExitButton();
                    return;
                }

                // Reached only when none of the popups above is open.
                BackButton();
            }
        }
    }

    /// <summary>
    /// Refuses a card whose first two skills are both special. Otherwise counts the selected cards
    /// (father, mother, non-null materials) and the cards in the panel that are not level 9.
    /// </summary>
    public void CardButton(Card targetCard)
    {
        if (Util.CardTools.IsSpecial(targetCard._skillNoArray[0]) && Util.CardTools.IsSpecial(targetCard._skillNoArray[1]))
        {
            Util.OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50099);
            return;
        }

        int _selectedCnt = 0;

        if (_SelectPanel._Father != null)
        {
            _selectedCnt++;
        }

        if (_SelectPanel._Mother != null)
        {
            _selectedCnt++;
        }

        foreach (Card card in _SelectPanel._MaterialCardArray)
        {
            if(card != null)
            {
                _selectedCnt++;
            }
        }

        int _eligibleCnt = 0;

        for (int i = 0; i < _CardPanel._NGUICardArray.Length; i++)
        {
            if (_CardPanel._NGUICardArray[i].Card._cardInfoDictionary["level"] != 9)
            {
                _eligibleCnt++;
            }
        }

        if (targetCard._cardInfoDictionary["level"] != 9)
        {
            // A non-level-9 card is added only below 100 percent and when at least two eligible
            // cards would stay unselected. Example: 6 eligible and 4 selected leaves 2, so the
            // card is added; with 5 selected only 1 is left and popup 50004 shows.
            if ((int)_MergePanel._mergePercent < 100 && _eligibleCnt - _selectedCnt > 1)
            {
                AudioManager.Instance.PlayClip(Lib.Aud._cardShuffleIndex, Lib.Aud._cardShuffle);
                _SelectPanel.AssociateCard(targetCard);
                _MergePanel.ShowResult();
                _CardPanel.ShowCard();
            }
            else if ((int)_MergePanel._mergePercent == 100)
            {
                Util.OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50008);
            }
            else if (_eligibleCnt - _selectedCnt <= 1)
            {
                Util.OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50004);
            }
        }
        else
        {
            AudioManager.Instance.PlayClip(Lib.Aud._cardShuffleIndex, Lib.Aud._cardShuffle);
            _SelectPanel.AssociateCard(targetCard);
            _MergePanel.ShowResult();
            _CardPanel.ShowCard();
        }

        // This runs after the branch above, so it also fires when a tap was refused because the
        // percent had already reached 100.
        if ((int)_MergePanel._mergePercent == 100 && TitleManager._firstPlay)
        {
            Util.OtherNGUI.TutorialPopUp(GameObject.Find("popUp_Panel"));
        }
    }

    /// <summary>
    /// Removes the card from the selection, using the same refresh order as CardButton.
    /// </summary>
    public void SelectCardButton(Card targetCard)
    {
        AudioManager.Instance.PlayClip(Lib.Aud._cardShuffleIndex, Lib.Aud._cardShuffle);
        _SelectPanel.DissociateCard(targetCard);
        _MergePanel.ShowResult();
        _CardPanel.ShowCard();
    }

    /// <summary>
    /// Stores the level filter on the card panel and redraws it.
    /// </summary>
    public void WantedCardLevelButton(int cardLevel)
    {
        _CardPanel._wantedCardLevel = cardLevel;
        _CardPanel.ShowCard();
    }

    /// <summary>
    /// Both parents are required; materials are optional. The confirm callback is an EventDelegate
    /// that names the method "Merge" as a string, so renaming Merge breaks it. Two level 5 parents
    /// get a different confirm message.
    /// </summary>
    public void MergeButton()
    {
        if (_SelectPanel._Father != null && _SelectPanel._Mother != null)
        {
            if (MarketManager.SavedCoin < _MergePanel._mergeCost)
            {
                Util.OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50006, new EventDelegate(this, "ToStore"));
            }
            else
            {
                EventDelegate callBack = new EventDelegate(this, "Merge");

                if (_SelectPanel._Father._cardInfoDictionary["level"] == 5 && _SelectPanel._Mother._cardInfoDictionary["level"] == 5)
                {
                    Util.OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50066, callBack);
                }
                else
                {
                    Util.OtherNGUI.InfoPopUp(GameObject.Find("popUp_Panel"), 50003, callBack);
                }
            }
        }
    }

    void Merge()
    {
        // The parents are checked again because the confirm popup runs Merge later, after the
        // selection could have changed.
        if (_SelectPanel._Father != null && _SelectPanel._Mother != null)
        {
            Card[] _FatherMotherArray = new Card[] { _SelectPanel._Father, _SelectPanel._Mother };
            int _mergePercentage = (int)_MergePanel._mergePercent;
            // Random.Range with ints yields 0 to 99, and success needs roll < percent. At 40
            // percent the rolls 0 to 39 succeed (40 of 100); at 100 every roll succeeds. The
            // percent is truncated first, so 67.9 becomes 67.
            int _mergeRandom = Random.Range(0, 100);

            // Materials and both parents leave the saved list, and the cost is charged, whether or
            // not the roll succeeds.
            foreach (Card card in _SelectPanel._MaterialCardArray)
            {
                if (card != null)
                {
                    DataManager.SavedCardList.Remove(card);
                }
            }
            DataManager.SavedCardList.Remove(_FatherMotherArray[0]);
            DataManager.SavedCardList.Remove(_FatherMotherArray[1]);

            MarketManager.ChangeCoin(name, -_MergePanel._mergeCost);

            if (_mergeRandom < _mergePercentage)
            {
                Card _newCard = Util.CardTools.CardMerge(_FatherMotherArray[0], _FatherMotherArray[1]);

                DataManager.SavedCardList.Add(_newCard);
                Util.OtherNGUI.MergeResult(GameObject.Find("effect_Panel"), _FatherMotherArray, _newCard);
                AchievementsCount(_newCard, _FatherMotherArray[0], _FatherMotherArray[1], _mergePercentage);
            }
            else
            {
                // On failure no card is created, and null reaches both the effect and the
                // achievement count.
                Util.OtherNGUI.MergeResult(GameObject.Find("effect_Panel"), _FatherMotherArray, null);
                AchievementsCount(null, _FatherMotherArray[0], _FatherMotherArray[1], _mergePercentage);
            }

            // Saved after the list and coins change; ResetAllPanels then clears a selection that
            // still points at the removed cards.
            DataManager.SaveCardList(name);
            DataManager.SaveSecCardList();
            ResetAllPanels();
        }
    }

    public void BackButton()
    {
        _SceneLoad.LoadWithBlack(SceneNum.MainMenu);
    }

    /// <summary>
    /// Sets the static store tab index to 1 before loading the store scene.
    /// </summary>
    void ToStore()
    {
        StoreManager.TabIndex = 1;
        _SceneLoad.LoadWithBlack(SceneNum.Store);
    }

    /// <summary>
    /// Selection is emptied first so ShowResult and ResetGrid work from an empty selection.
    /// </summary>
    public void ResetAllPanels()
    {
        _SelectPanel.EmptyAllCards();
        _MergePanel.ShowResult();
        _CardPanel.ResetGrid();
    }

    /// <summary>
    /// On success, increments the counter for the new card's level; levels 6 to 8 match no branch.
    /// On failure, SetHighestInt records the percent under "HighestFailPercent".
    /// </summary>
    void AchievementsCount(Card result, Card father, Card mother, int percent)
    {
        if (result != null)
        {
            if (result._cardInfoDictionary["level"] == 1)
            {
                Util.PlayerPref.AddInt("Lvl1CardCnt");
            }
            else if (result._cardInfoDictionary["level"] == 2)
            {
                Util.PlayerPref.AddInt("Lvl2CardCnt");
            }
            else if (result._cardInfoDictionary["level"] == 3)
            {
                Util.PlayerPref.AddInt("Lvl3CardCnt");
            }
            else if (result._cardInfoDictionary["level"] == 4)
            {
                Util.PlayerPref.AddInt("Lvl4CardCnt");
            }
            else if (result._cardInfoDictionary["level"] == 5)
            {
                Util.PlayerPref.AddInt("Lvl5CardCnt");
            }
            else if (result._cardInfoDictionary["level"] == 9)
            {
                Util.PlayerPref.AddInt("SuperCardCnt");
            }
        }
        else
        {
            Util.PlayerPref.SetHighestInt("HighestFailPercent", percent);
        }

        // Merge counters use the first matching parent-level pair; the only mixed pair that counts
        // is a level 5 card with a super card (level 9), the super merge.
        if (father._cardInfoDictionary["level"] == 1 && mother._cardInfoDictionary["level"] == 1)
        {
            Util.PlayerPref.AddInt("Lvl1MergeCnt");
        }
        else if (father._cardInfoDictionary["level"] == 2 && mother._cardInfoDictionary["level"] == 2)
        {
            Util.PlayerPref.AddInt("Lvl2MergeCnt");
        }
        else if (father._cardInfoDictionary["level"] == 3 && mother._cardInfoDictionary["level"] == 3)
        {
            Util.PlayerPref.AddInt("Lvl3MergeCnt");
        }
        else if (father._cardInfoDictionary["level"] == 4 && mother._cardInfoDictionary["level"] == 4)
        {
            Util.PlayerPref.AddInt("Lvl4MergeCnt");
        }
        else if (father._cardInfoDictionary["level"] == 5 && mother._cardInfoDictionary["level"] == 9)
        {
            Util.PlayerPref.AddInt("SuperMergeCnt");
        }

        // Only percents of exactly 100 or 40 are counted; all others add nothing here.
        if (percent == 100)
        {
            Util.PlayerPref.AddInt("100PerMergeCnt");
        }
        else if (percent == 40)
        {
            Util.PlayerPref.AddInt("40PerMergeCnt");
        }
    }

    /// <summary>
    /// Shows story text 40832, waits one frame, then polls until the text is no longer active
    /// before opening the tutorial popup.
    /// </summary>
    IEnumerator TutorialStart()
    {
        NGUIPopUp_StoryText _StoryText = Util.GameNGUI.StoryText(GameObject.Find("popUp_Panel"));
        _StoryText.SetText(40832);
        yield return 0;

        yield return new WaitWhile(() => _StoryText._isActive);

        Util.OtherNGUI.TutorialPopUp(GameObject.Find("popUp_Panel"));
    }
}
