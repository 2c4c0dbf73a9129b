/*
 * Start builds every row in the same frame it begins the fade-in. For each list it instantiates
 * one prefab row per entry and fills it through NGUIPopUp_Leaderboard_UserContainer.SetUser. Each
 * list also has a fixed row for the player, which is filled or hidden. ExitButton starts the
 * fade-out only while the pop-up is active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Leaderboard pop-up: fills high-score and total rankings from GarneTixLeaderboard once in Start,
/// with the same fade in and out as the keyboard.
/// </summary>
public class NGUIPopUp_Leaderboard : MonoBehaviour {
	// * Field
	private bool _isActive;
	
	// * Component
	private UIWidget _Widget;
	private Collider _Collider;
	
	#region Main Methods
	private void Awake() {
		_Widget = GetComponent<UIWidget>();
		_Collider = GetComponent<Collider>();
	}
	
	private void Start() {
		_Widget.alpha = 0;
		// The coroutine runs up to its first yield immediately, so _isActive and the collider are
		// already set before any rows are added.
		StartCoroutine(FadeEffect(true));
		
		if(GarneTixLeaderboard.TimeData != null) {
			// D2 pads the month and day to two digits, e.g. 3 becomes "03"; a four-digit year
			// keeps all four digits, because D2 only sets a minimum width.
			string startDate = string.Format("{0:D2}/{1:D2}/{2:D2}", GarneTixLeaderboard.TimeData._StartDT.Month, GarneTixLeaderboard.TimeData._StartDT.Day, GarneTixLeaderboard.TimeData._StartDT.Year);
			string endDate = string.Format("{0:D2}/{1:D2}/{2:D2}", GarneTixLeaderboard.TimeData._EndDT.Month, GarneTixLeaderboard.TimeData._EndDT.Day, GarneTixLeaderboard.TimeData._EndDT.Year);
			// Only the end gets an hour and minute, prefixed with the literal "CET "; the start
			// shows the date alone.
			string endTime = "CET " + string.Format("{0:D2}:{1:D2}", GarneTixLeaderboard.TimeData._EndDT.Hour, GarneTixLeaderboard.TimeData._EndDT.Minute);
			UILabel timeLabel = transform.Find("leaderboard_Container/timeInfo_Container/time_Label").GetComponent<UILabel>();
			timeLabel.text = startDate + "~" + endDate + " " + endTime;
		} else {
			// With no TimeData the label is set to empty.
			UILabel timeLabel = transform.Find("leaderboard_Container/timeInfo_Container/time_Label").GetComponent<UILabel>();
			timeLabel.text = string.Empty;
		}
		
		UIGrid uIGrid;
		GameObject containerObject;
		
		uIGrid = transform.Find("leaderboard_Container/high_Container/high_ScrollView/high_Grid").GetComponent<UIGrid>();
		for(int i = 0; i < GarneTixLeaderboard.HighUserDataList.Count; i++) {
			// The prefab is loaded from Resources on every iteration and added as a child of the
			// grid.
			containerObject = NGUITools.AddChild(uIGrid.gameObject, Resources.Load("Prefabs/NGUI/container_LeaderboardUser") as GameObject);
			containerObject.GetComponent<NGUIPopUp_Leaderboard_UserContainer>().SetUser(GarneTixLeaderboard.HighUserDataList[i]);
		}
		// Reposition runs once after the loop to lay out all the added rows.
		uIGrid.Reposition();
		
		containerObject = transform.Find("leaderboard_Container/high_Container/player_Container").gameObject;
		if(GarneTixLeaderboard.PlayerHighData != null) {
			containerObject.GetComponent<NGUIPopUp_Leaderboard_UserContainer>().SetUser(GarneTixLeaderboard.PlayerHighData);
		} else {
			// With no player entry, that fixed row is deactivated.
			containerObject.SetActive(false);
		}
		
		uIGrid = transform.Find("leaderboard_Container/total_Container/total_ScrollView/total_Grid").GetComponent<UIGrid>();
		for(int i = 0; i < GarneTixLeaderboard.TotalUserDataList.Count; i++) {
			containerObject = NGUITools.AddChild(uIGrid.gameObject, Resources.Load("Prefabs/NGUI/container_LeaderboardUser") as GameObject);
			containerObject.GetComponent<NGUIPopUp_Leaderboard_UserContainer>().SetUser(GarneTixLeaderboard.TotalUserDataList[i]);
		}
		uIGrid.Reposition();
		
		containerObject = transform.Find("leaderboard_Container/total_Container/player_Container").gameObject;
		if(GarneTixLeaderboard.PlayerTotalData != null) {
			containerObject.GetComponent<NGUIPopUp_Leaderboard_UserContainer>().SetUser(GarneTixLeaderboard.PlayerTotalData);
		} else {
			containerObject.SetActive(false);
		}
	}
	
	public void FilterButton(int filterIndex) {
		Debug.Log("Filter Algorithm Needed: " + filterIndex);
	}
	
	public void ExitButton() {
		if(_isActive == true) {
			StartCoroutine(FadeEffect(false));
		}
	}
	
	/// <summary>
	/// Alpha changes by 5 per second, about 0.2 s for a full fade, and the object is destroyed when
	/// the fade-out loop ends.
	/// </summary>
	private IEnumerator FadeEffect(bool isIn) {
		if(isIn == true) {
			_isActive = true;
			_Collider.enabled = true;
			while(_Widget.alpha < 1 && _isActive == true) {
				_Widget.alpha += 5 * Time.deltaTime;
				yield return 0;
			}
		} else {
			_isActive = false;
			_Collider.enabled = false;
			while(_Widget.alpha > 0 && _isActive == false) {
				_Widget.alpha -= 5 * Time.deltaTime;
				yield return 0;
			}
			Destroy(gameObject);
		}
	}
	#endregion
}
