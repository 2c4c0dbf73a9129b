/*
 * Rebuilds the achievement list inside a scroll view. Each saved achievement is re-checked, the
 * list is sorted, then one prefab row per achievement is instantiated into the grid, one row per
 * frame. `Start` runs the build once, and `UpdateAchievements` restarts it, so the grid always
 * reflects the current order of `DataManager.SavedAchievementList`.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NGUIAchievements_AchievementsPanel : MonoBehaviour {
    GameObject _NGUIAchievementPrefab;

	UIScrollView _ScrollView;
	UIGrid _Grid;

	void Awake() {
		_ScrollView = transform.Find("achievements_ScrollView").GetComponent<UIScrollView>();
		_Grid = transform.Find("achievements_ScrollView/achievements_Grid").GetComponent<UIGrid>();
        _NGUIAchievementPrefab = Resources.Load<GameObject>("Prefabs/NGUI/container_Achievement");
    }

	void Start() {
		StartCoroutine(InstantiateAchievements());
	}

	/// <summary>
	/// Stopping first prevents a build already in progress from continuing to add rows after the
	/// grid has been cleared again.
	/// </summary>
	public void UpdateAchievements() {
		StopAllCoroutines();
		StartCoroutine(InstantiateAchievements());
	}

	/// <summary>
	/// Clearing the grid and resetting the scroll position come before any rows are added, so a
	/// rebuild starts from an empty list at the top.
	/// </summary>
	IEnumerator InstantiateAchievements() {
		NGUITools.DestroyChildren(_Grid.transform);
		_ScrollView.ResetPosition();

		// Each achievement refreshes its state before sorting, so the sort sees current values.
		for(int i=0;i<DataManager.SavedAchievementList.Count;++i) {
			DataManager.SavedAchievementList[i].CheckAchievement();
		}

		DataManager.SortAchievementList();

		// Waits one frame after clearing and sorting before rows are created.
		yield return 0;

		Vector2 _StartPos = Vector2.zero;

		for(int i=0;i<DataManager.SavedAchievementList.Count;++i) {
			GameObject _NGUIAchievementObject = NGUITools.AddChild(_Grid.gameObject, _NGUIAchievementPrefab);
			_NGUIAchievementObject.transform.localPosition = _StartPos;

			NGUIAchievements_Achievement _NGUIAchievement = _NGUIAchievementObject.GetComponent<NGUIAchievements_Achievement>();
			_NGUIAchievement._Achievement = DataManager.SavedAchievementList[i];
			_NGUIAchievement.ShowAchievementInfo();

			// Rows are stacked downward 115 units apart: the first at y 0, the second at -115, the
			// third at -230.
			_StartPos.y -= 115.0f;

			yield return 0;
		}
	}
}
