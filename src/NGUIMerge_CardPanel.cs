/*
 * Shows every saved card in a scrolling grid and filters them for merging. InstantiateCards makes
 * one NGUI_Card per saved card. ShowCard reads the level of the chosen parent, uses LevelControl
 * to show only the cards whose level fits, hides the cards already placed, and then lays out the
 * grid again. ArrangeCards switches between two sort orders by rewriting each card object's name.
 * UpdateChanges keeps the scroll offset unless the level filter changed in a way that calls for
 * scrolling back to the start.
 */
using UnityEngine;

public class NGUIMerge_CardPanel : MonoBehaviour
{
    /// <summary>
    /// Holds cards in the same order as DataManager.SavedCardList; ResetGrid replaces it.
    /// </summary>
    [HideInInspector]
    public NGUI_Card[] _NGUICardArray;

    [HideInInspector]
    public int _wantedCardLevel;

    private int _selectedCardLevel;
    
    /// <summary>
    /// Chooses which naming scheme the next ArrangeCards call uses; every call flips it.
    /// </summary>
    private bool _arrangeOrder;

    private UIScrollView _ScrollView;

    private UIGrid _Grid;

    private bool _resetPosition;

    /// <summary>
    /// The two levels seen by the last UpdateChanges call, kept so the next call can tell whether
    /// the filter changed.
    /// </summary>
    private int _selectedLevelCheck;
    private int _wantedLevelCheck;

    private void Awake()
    {
        _ScrollView = transform.Find("card_ScrollView").GetComponent<UIScrollView>();
        _Grid = transform.Find("card_ScrollView/card_Grid").GetComponent<UIGrid>();
    }

    private void Start()
    {
        _wantedCardLevel = 0;
        _selectedCardLevel = 0;

        InstantiateCards();

        // ArrangeCards flips the flag after use, so this first call uses the level-distance order
        // and the next call uses the level order.
        _arrangeOrder = false;
        ArrangeCards();
    }


    // \ Called From : Start, ResetGrid
    private void InstantiateCards()
    {
        _NGUICardArray = new NGUI_Card[DataManager.SavedCardList.Count];

        for (int i = 0; i < _NGUICardArray.Length; i++)
        {
	        NGUI_Card ngui_Card = Util.OtherNGUI.MergeCard(_Grid.gameObject, DataManager.SavedCardList[i]);

	        _NGUICardArray[i] = ngui_Card;
        }
    }

    // \ Called From : MergeManager.Start
    public void ResetGrid()
    {
        // The old card objects are destroyed before new ones are made, so the grid never holds two
        // sets of cards.
        NGUITools.DestroyChildren(_Grid.transform);
        InstantiateCards();

        _selectedCardLevel = 0;
        // Only LevelControl runs here, not HideSelectedCard, and _wantedCardLevel keeps whatever
        // value it had.
        LevelControl();

        _arrangeOrder = false;
        ArrangeCards();
    }

	public void ArrangeCards()
	{
	    if (_arrangeOrder)
	    {
	        foreach (NGUI_Card ngui in _NGUICardArray)
	        {
	            int skillNo;

	            Card card = ngui.Card;
	            skillNo = Util.CardTools.ToNormalSkill(card._skillNoArray[0]);
				int skillNo2 = Util.CardTools.ToNormalSkill(card._skillNoArray[1]);

				// The name becomes level_distance1_distance2, where each distance is the
				// normalised skill number's distance from 60011; for example, level 3 with skills
				// 60005 and 60011 gives "3_6_0".
				ngui.name = card._cardInfoDictionary["level"] + "_" + Mathf.Abs(60011 - skillNo) + "_" + Mathf.Abs(60011 - skillNo2);
			    
	        }
	    }

	    else
	    {
	        foreach (NGUI_Card ngui in _NGUICardArray)
	        {
				int skillNo;

	            Card card = ngui.Card;
                skillNo = Util.CardTools.ToNormalSkill(card._skillNoArray[0]);
				int skillNo2 = Util.CardTools.ToNormalSkill(card._skillNoArray[1]);

                // The name becomes distanceFrom5_skill1_skill2, so level 5 gives a leading "0"
                // while levels 1 and 9 both give "4", and after that the cards are ordered by
                // their normalised skill numbers.
                ngui.name = Mathf.Abs(5 - card._cardInfoDictionary["level"]) + "_" + skillNo + "_" + skillNo2;
                
	        }
	    }

        // The names are rewritten before the grid is laid out again, so the layout sees the new
        // names.
        UpdateChanges();

	    _arrangeOrder = !_arrangeOrder;
	}

    // \ Calls from ShowCard()
    private void SetLevel()
    {
        // The father card's level wins when both parents are set; with no parent the level is 0,
        // meaning no filter.
        if (MergeManager.Instance._SelectPanel._Father != null)
        {
            _selectedCardLevel = MergeManager.Instance._SelectPanel._Father._cardInfoDictionary["level"];
        }

        else if (MergeManager.Instance._SelectPanel._Mother != null)
        {
            _selectedCardLevel = MergeManager.Instance._SelectPanel._Mother._cardInfoDictionary["level"];
        }

        else
        {
            _selectedCardLevel = 0;
        }
    }


    #region ShowCards
    /// <summary>
    /// A level of 0 means no constraint. With both at 0 every card shows. With only a wanted level,
    /// 5 or 9 shows cards of level 5 and 9, and any other value shows that exact level. With a
    /// selected level, and a wanted level that is 0 or the same, 5 or 9 shows only level 9 and any
    /// other value shows that exact level. With two different non-zero levels every card is hidden.
    /// </summary>
    private void LevelControl()
    {
        if (_selectedCardLevel == 0 && _wantedCardLevel == 0)
        {
            foreach (NGUI_Card ngui in _NGUICardArray)
            {
                ngui.gameObject.SetActive(true);
            }

            return;
        }

        if (_selectedCardLevel == 0)
        {
            foreach (NGUI_Card ngui in _NGUICardArray)
            {
                if (_wantedCardLevel == 5 || _wantedCardLevel == 9)
                {
                    if (ngui.Card._cardInfoDictionary["level"] == 5 || ngui.Card._cardInfoDictionary["level"] == 9)
                    {
                        ngui.gameObject.SetActive(true);
                    }

                    else
                    {
                        ngui.gameObject.SetActive(false);
                    }
                }

                else
                {
                    if (ngui.Card._cardInfoDictionary["level"] == _wantedCardLevel)
                    {
                        ngui.gameObject.SetActive(true);
                    }

                    else
                    {
                        ngui.gameObject.SetActive(false);
                    }
                }
            }

            return;
        }


        if (_wantedCardLevel == 0)
        {
            foreach (NGUI_Card ngui in _NGUICardArray)
            {
                if (_selectedCardLevel == 5 || _selectedCardLevel == 9)
                {
                    if (ngui.Card._cardInfoDictionary["level"] == 9)
                    {
                        ngui.gameObject.SetActive(true);
                    }

                    else
                    {
                        ngui.gameObject.SetActive(false);
                    }
                }

                else
                {
                    if (ngui.Card._cardInfoDictionary["level"] == _selectedCardLevel)
                    {
                        ngui.gameObject.SetActive(true);
                    }

                    else
                    {
                        ngui.gameObject.SetActive(false);
                    }
                }
            }

            return;
        }

        if (_selectedCardLevel == _wantedCardLevel)
        {
            foreach (NGUI_Card ngui in _NGUICardArray)
            {
                if (_selectedCardLevel == 5 || _selectedCardLevel == 9)
                {
                    if (ngui.Card._cardInfoDictionary["level"] == 9)
                    {
                        ngui.gameObject.SetActive(true);
                    }

                    else
                    {
                        ngui.gameObject.SetActive(false);
                    }
                }

                else
                {
                    if (ngui.Card._cardInfoDictionary["level"] == _selectedCardLevel)
                    {
                        ngui.gameObject.SetActive(true);
                    }

                    else
                    {
                        ngui.gameObject.SetActive(false);
                    }
                }
            }
        }

        else
        {
            foreach (NGUI_Card ngui in _NGUICardArray)
            {
                ngui.gameObject.SetActive(false);
            }
        }
    }
    
	private void HideSelectedCard()
	{
	    Card father = MergeManager.Instance._SelectPanel._Father;
	    Card mother = MergeManager.Instance._SelectPanel._Mother;

	    if (father != null)
	    {
	        foreach (NGUI_Card ngui in _NGUICardArray)
	        {
	            // The cast to object compares references, so only this exact Card instance is
	            // hidden.
	            if ((object)ngui.Card == (object)father)
	            {
	                ngui.gameObject.SetActive(false);
	                break;
	            }
	        }

	        // A lone level 1 father also hides every card whose first skill number equals his,
	        // including cards other than the one selected.
	        if (father._cardInfoDictionary["level"] == 1 && mother == null)
	        {
	            foreach (NGUI_Card ngui in _NGUICardArray)
	            {
	                if (ngui.Card._skillNoArray[0] == father._skillNoArray[0])
	                {
	                    ngui.gameObject.SetActive(false);
	                }
	            }
	        }
	    }

	    if (mother != null)
	    {
	        foreach (NGUI_Card ngui in _NGUICardArray)
	        {
	            if ((object)ngui.Card == (object)mother)
	            {
	                ngui.gameObject.SetActive(false);
	                break;
	            }
	        }

	        if (mother._cardInfoDictionary["level"] == 1 && father == null)
	        {
	            foreach (NGUI_Card ngui in _NGUICardArray)
	            {
	                if (ngui.Card._skillNoArray[0] == mother._skillNoArray[0])
	                {
	                    ngui.gameObject.SetActive(false);
	                }
	            }
	        }
	    }

	    // Material slots may be null; each card that is placed hides only its first matching
	    // widget.
	    foreach (Card card in MergeManager.Instance._SelectPanel._MaterialCardArray)
	    {
	        if (card != null)
	        {
	            foreach (NGUI_Card ngui in _NGUICardArray)
	            {
	                if (ngui.Card == card)
	                {
	                    ngui.gameObject.SetActive(false);
	                    break;
	                }
	            }
	        }
	    }
	}

    #endregion
    
    // \ Called from CardButton()
    public void ShowCard()
    {
        SetLevel();
        LevelControl();
        // This must run after LevelControl, which may switch selected cards back on; swapping the
        // two would show them again.
        HideSelectedCard();

        UpdateChanges();
    }

    // \ Called from ShowCard()
    private void UpdateChanges()
    {
        // For example, a change from (0,0) to (3,0) keeps the scroll offset because the old
        // selected level 0 equals the new wanted level 0, while a change from (0,0) to (3,4)
        // matches neither test and scrolls back.
        if(_selectedLevelCheck == _selectedCardLevel && _wantedLevelCheck == _wantedCardLevel)
        {
            _resetPosition = false;
        }

        else if (_selectedLevelCheck == _wantedCardLevel || _wantedLevelCheck == _selectedCardLevel)
        {
            _resetPosition = false;
        }

        else
        {
            _resetPosition = true;
        }

        // The grid is laid out before the scroll view is reset or updated, so the scroll bounds
        // match the new layout.
        _Grid.Reposition();

        if (_resetPosition)
        {
            _ScrollView.ResetPosition();
        }

        else
        {
            _ScrollView.UpdatePosition();
        }

        // The check values are saved only after the comparison, so the next call compares against
        // this one.
        _selectedLevelCheck = _selectedCardLevel;
        _wantedLevelCheck = _wantedCardLevel;
    }

    /// <summary>
    /// True when no card widget is active in the hierarchy, and also when the array is empty; a
    /// widget under an inactive parent counts as hidden.
    /// </summary>
    public bool IsEmpty
    {
        get
        {
            for (int i = 0; i < _NGUICardArray.Length; i++)
            {
                if (_NGUICardArray[i].gameObject.activeInHierarchy)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
