/*
 * Collects every Unity log message into a static string with the newest first, and draws it in a
 * box at the top of the screen while _isVisible; the DEBUG button toggles it.
 */
using UnityEngine;

public class DebugGUI : MonoBehaviour {

	private static string myLog = string.Empty;
	private string output;

	public static bool _isVisible = false;

	void OnEnable () {

		Application.logMessageReceived += Log;
	}

	void OnDisable () {

		Application.logMessageReceived -= Log;
	}

	public static string MyLog {
		get {

			return myLog;
		}
	}

	public void Log (string logString, string stackTrace, LogType type) {

		output = logString;

		// Once past 5000 characters, only the first 4000 are kept, which drops the oldest
		// messages.
		myLog = output + "\n" + myLog;
		if (myLog.Length > 5000) {
			myLog = myLog.Substring(0, 4000);
		}
	}

	void OnGUI () {

		if (_isVisible) {
			GUI.Box (new Rect (10, 10, Screen.width - 20, Screen.height * 0.3f), myLog);
		}

		if (GUI.Button (new Rect (10, 10, 150, 100), "DEBUG")) {
			_isVisible = !_isVisible;
		}
	}
}
