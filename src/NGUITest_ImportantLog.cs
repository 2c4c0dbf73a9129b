/*
 * Copies DebugGUI's collected log into this label once, at Start.
 */
using UnityEngine;

public class NGUITest_ImportantLog : MonoBehaviour {

	private void Start () {

		UILabel _Label = GetComponent<UILabel> ();
		_Label.text = DebugGUI.MyLog;
	}
}
