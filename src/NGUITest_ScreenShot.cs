/*
 * When clicked, saves a screenshot as a PNG named from DataManager's current date and time, hiding
 * this widget so it is not in the image.
 */
using UnityEngine;
using System.Collections;

public class NGUITest_ScreenShot : MonoBehaviour {

	private UIWidget _Widget;

	private bool _isTakingShot;

	private void Awake () {
		_Widget = GetComponent<UIWidget> ();
	}

	private void OnClick () {
		StartCoroutine (ScreenShot ());
	}

	private IEnumerator ScreenShot () {

		// Clicks made during a capture are ignored until the flag is cleared.
		if (!_isTakingShot) {
			_isTakingShot = true;
			_Widget.alpha = 0;
			// Waiting for the end of frame means the pixels are read after the frame renders with
			// the widget hidden.
			yield return new WaitForEndOfFrame ();
			Texture2D _Texture = CameraRenderMethods.ScreenShotReadPixel ();

			yield return null;
			///// 저장
			string _date = DataManager.DateTimeNow.Year + "." + DataManager.DateTimeNow.Month + "." + DataManager.DateTimeNow.Day;
			string _time = DataManager.DateTimeNow.Hour + ":" + DataManager.DateTimeNow.Minute + ":" + DataManager.DateTimeNow.Second + ":" + DataManager.DateTimeNow.Millisecond;
			string _fileName = "jamesbomb_" + _date + "_" + _time + ".png";
			Util.Other.SaveTexture (_Texture, _fileName);

			_Widget.alpha = 1;
			_isTakingShot = false;
		}
	}
}
