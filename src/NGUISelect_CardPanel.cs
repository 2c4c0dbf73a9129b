/*
 * Builds the select screen's card list from the saved cards, leaving out level 9 cards, and lets
 * other buttons sort and filter it. Sorting rewrites each card object's name, alternating between
 * two naming schemes on each ArrangeCards call, before the grid is repositioned. ShowCard shows or
 * hides cards by _wantedCardLevel. Both paths end in UpdateChanges, which re-lays the grid and
 * either keeps or resets the scroll. Start must run InstantiateCards first, because both paths
 * walk _NGUICardArray.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NGUISelect_CardPanel : MonoBehaviour
{
	/// <summary>
	/// 0 means no level filter, and ShowCard then shows every card.
	/// </summary>
	[HideInInspector] public int _wantedCardLevel;
	[HideInInspector] public NGUI_Card[] _NGUICardArray;
	
	private UIScrollView _ScrollView;
	private UIGrid _Grid;
	/// <summary>
	/// Filter level seen by the previous UpdateChanges; it tells a re-sort apart from a filter
	/// change.
	/// </summary>
	private int _wantedLevelCheck;
	private bool _arrangeOrder;
	
 
 	private void Awake()
	{
		_ScrollView = transform.Find("card_ScrollView").GetComponent<UIScrollView>();
		_Grid = transform.Find("card_ScrollView/card_Grid").GetComponent<UIGrid>();
	}
	 
	private void Start()
	{
		InstantiateCards();
		_arrangeOrder = false;
		ArrangeCards();
	}
	 
	private void InstantiateCards()
	{
		// A counting pass sizes the array to exactly the non-level-9 cards; the second pass fills
		// it in the same order.
		int count = 0;
		for (int i = 0; i < DataManager.SavedCardList.Count; i++)
		{
			if (DataManager.SavedCardList[i]._cardInfoDictionary["level"] != 9)
				count++;
		}
		_NGUICardArray = new NGUI_Card[count];
 	
 		_wantedCardLevel = 0;
 		int index = 0;
 		for (int i = 0; i < DataManager.SavedCardList.Count; i++) {
 			if (DataManager.SavedCardList[i]._cardInfoDictionary["level"] != 9) {
 				_NGUICardArray[index] = Util.OtherNGUI.SelectCard(_Grid.gameObject, DataManager.SavedCardList[i]);
 				index++;
 			}
	 	}
	}
 	
	public void ArrangeCards()
	{
		// Start calls this with false, so the first sort button press takes the true branch.
		if (_arrangeOrder)
		{
			foreach (NGUI_Card NGUICard in _NGUICardArray)
			{
				int skill0 = Util.CardTools.ToNormalSkill(NGUICard.Card._skillNoArray[0]);
				int skill1 = Util.CardTools.ToNormalSkill(NGUICard.Card._skillNoArray[1]);
 	
	 			// Example: a level 3 card with normalized skills 60013 and 60008 is named "3_2_3".
	 			NGUICard.name = NGUICard.Card._cardInfoDictionary["level"] + "_" + Mathf.Abs(60011 - skill0) + "_" + Mathf.Abs(60011 - skill1);
			}
		}
		else
 		{
	 		foreach (NGUI_Card NGUICard in _NGUICardArray)
	 		{
				int skill0 = Util.CardTools.ToNormalSkill(NGUICard.Card._skillNoArray[0]);
				int skill1 = Util.CardTools.ToNormalSkill(NGUICard.Card._skillNoArray[1]);
 	
	 			// Example: a level 2 card with skills 60013 and 60008 becomes "3_60013_60008";
	 			// level 5 cards get prefix 0 and level 1 cards prefix 4.
	 			NGUICard.name = Mathf.Abs(5 - NGUICard.Card._cardInfoDictionary["level"]) + "_" + skill0 + "_" + skill1;
	 		}
	 	}
 
 		UpdateChanges();
		// Flipped after renaming, so the next call uses the other scheme.
		_arrangeOrder = !_arrangeOrder;
	} 
 
 	public void ShowCard()
	{
		if (_wantedCardLevel == 0) 
		{
			foreach (NGUI_Card NGUICard in _NGUICardArray)
			{
				NGUICard.gameObject.SetActive(true);
			}
		}
		else
		{
			foreach (NGUI_Card NGUICard in _NGUICardArray)
			{
				if (NGUICard.Card._cardInfoDictionary["level"] == _wantedCardLevel)
				{
					NGUICard.gameObject.SetActive(true);
				}
				else
				{
					NGUICard.gameObject.SetActive(false);
				}
			}
		}
		
		UpdateChanges();
	}
 
 	private void UpdateChanges() 
 	{
		_Grid.Reposition();
		// An unchanged level keeps the current scroll position; a new filter level snaps the view
		// back.
		if (_wantedLevelCheck == _wantedCardLevel)
		{
			_ScrollView.UpdatePosition();
		}
		else
		{
			_ScrollView.ResetPosition();
		}
		
		_wantedLevelCheck = _wantedCardLevel;
	} 
}
