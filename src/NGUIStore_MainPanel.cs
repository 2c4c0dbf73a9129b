/*
 * Builds every store product row once under a product grid, then keeps only the rows of the
 * selected tab visible. Each product is created with a tab index first, followed by a store
 * product id and further values; the brick rows use tab 0, the coin rows tab 1 and the heart and
 * key rows tab 2. The coroutine then loops for the life of the panel. Each pass shows the matching
 * rows, hides and resets the others, lays out the grid again, resets the scroll view, and sleeps
 * until the store manager's tab index changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NGUIStore_MainPanel : MonoBehaviour {
	IEnumerator Start () {
		List<NGUIStore_ProductPack> _NGUIProductList = new List<NGUIStore_ProductPack>();
		UIScrollView _ScrollView = transform.Find("product_ScrollView").GetComponent<UIScrollView>();
		UIGrid _Grid = transform.Find("product_ScrollView/product_Grid").GetComponent<UIGrid>();
		
		_NGUIProductList.Add(Util.OtherNGUI.Product(_Grid.gameObject, 0, "com.prilalix.jamesbomb.25brickspack", 40510, 12, 25, 0, 13, 0.99f));
		_NGUIProductList.Add(Util.OtherNGUI.Product(_Grid.gameObject, 0, "com.prilalix.jamesbomb.125brickspack", 40510, 12, 125, 15, 13, 4.99f));
		_NGUIProductList.Add(Util.OtherNGUI.Product(_Grid.gameObject, 0, "com.prilalix.jamesbomb.500brickspack", 40510, 12, 500, 70, 13, 19.99f));
		_NGUIProductList.Add(Util.OtherNGUI.Product(_Grid.gameObject, 0, "com.prilalix.jamesbomb.1250brickspack", 40510, 12, 1250, 200, 13, 49.99f));
		_NGUIProductList.Add(Util.OtherNGUI.Product(_Grid.gameObject, 0, "com.prilalix.jamesbomb.2500brickspack", 40510, 12, 2500, 600, 13, 99.99f));
		
		_NGUIProductList.Add(Util.OtherNGUI.Product(_Grid.gameObject, 1, "com.prilalix.jamesbomb.1000coinpack", 40501, 0, 1000, 0, 12, 25f));
		_NGUIProductList.Add(Util.OtherNGUI.Product(_Grid.gameObject, 1, "com.prilalix.jamesbomb.5000coinpack", 40501, 0, 5000, 600, 12, 125f));
		_NGUIProductList.Add(Util.OtherNGUI.Product(_Grid.gameObject, 1, "com.prilalix.jamesbomb.20000coinpack", 40501, 0, 20000, 3200, 12, 500f));
		_NGUIProductList.Add(Util.OtherNGUI.Product(_Grid.gameObject, 1, "com.prilalix.jamesbomb.50000coinpack", 40501, 0, 50000, 12000, 12, 1250f));
		_NGUIProductList.Add(Util.OtherNGUI.Product(_Grid.gameObject, 1, "com.prilalix.jamesbomb.100000coinpack", 40501, 0, 100000, 30000, 12, 2500f));
		
		_NGUIProductList.Add(Util.OtherNGUI.Product(_Grid.gameObject, 2, "com.prilalix.jamesbomb.1heart", 40520, 10, 1, 12, 5f));
		_NGUIProductList.Add(Util.OtherNGUI.Product(_Grid.gameObject, 2, "com.prilalix.jamesbomb.5heart", 40520, 10, 5, 12, 20f));
		// The key product is added only in development builds.
		if (DataManager.BuildMode == Lib.Enum.BuildMode.Development) {
			_NGUIProductList.Add(Util.OtherNGUI.Product(_Grid.gameObject, 2, "com.prilalix.jamesbomb.1key", 40524, 11, 1, 12, 15f));	
		}
		
		int _visibleTabIndex = 0;
		// Built once and reused; its predicate reads the captured local, so each wait lasts until
		// the shared tab differs from the tab last shown.
		WaitWhile WaitTabChange = new WaitWhile(() => (_visibleTabIndex == StoreManager.TabIndex));
		while (true) {
			// Records the tab being shown before filtering, so a tab change during the pass is
			// picked up by the next wait.
			_visibleTabIndex = StoreManager.TabIndex;
			for (int i=0; i<_NGUIProductList.Count; i++) {
				if (_NGUIProductList[i]._index == _visibleTabIndex) {
					_NGUIProductList[i].gameObject.SetActive(true);
				} else {
					// Rows from other tabs are moved back to the origin before being deactivated.
					_NGUIProductList[i].transform.localPosition = Vector2.zero;
					_NGUIProductList[i].gameObject.SetActive(false);
				}
			}
			// Lays the grid out again after the visibility change, then returns the scroll view to
			// its start so the new tab is shown from its first row.
			_Grid.Reposition();
			_ScrollView.ResetPosition();
			
			yield return WaitTabChange;
		}
	}
}
