// Stand-in for NGUI's UIGrid, UIScrollView and UIDragScrollView.
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour { }

/// <summary>Lays the active children out in cells, left to right then down (Horizontal) or down then right (Vertical).</summary>
public class UIGrid : UIWidgetContainer
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	public virtual void Reposition()
	{
		int x = 0;
		int y = 0;
		Transform myTrans = transform;
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!t.gameObject.activeSelf) continue;

			float depth = t.localPosition.z;
			t.localPosition = (arrangement == Arrangement.Horizontal)
				? new Vector3(cellWidth * x, -cellHeight * y, depth)
				: new Vector3(cellWidth * y, -cellHeight * x, depth);

			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}

/// <summary>Nothing is drawn or dragged here, so the scroll position has nothing to reset.</summary>
public class UIScrollView : MonoBehaviour
{
	public void ResetPosition() { }

	public void UpdatePosition() { }
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	void Start()
	{
		// As NGUI does: the scroll view of the nearest parent when none was set.
		if (scrollView == null) scrollView = GetComponentInParent<UIScrollView>();
	}
}
