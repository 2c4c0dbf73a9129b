/*
 * Shows GameManager's timer, in whole seconds, at the top centre of the view of the camera for
 * layer 5.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NGUIDev_Time : MonoBehaviour {

	private UILabel _Label;
	private float _timer;

	private void Awake () {

		_Label = GetComponent<UILabel> ();
	}

	private void Start () {

		Vector2 _pos = NGUITools.FindCameraForLayer (5).ViewportToWorldPoint (new Vector2 (0.5f, 1.0f));
		_pos 		 = transform.parent.InverseTransformPoint (_pos);
		_pos.y		-= 50;

		if (SceneManager.GetActiveScene ().buildIndex == Lib.Scn._05ChallengePlay) {
			_pos.x = 160;
		}

		transform.localPosition = _pos;
	}

	private void Update () {

		// The label refreshes only once the game timer is more than a second past the last shown
		// value; e.g. 1.2 shows as 1, and the next refresh comes above 2.2.
		if (GameManager.Instance._timer - _timer > 1) {
			_timer = GameManager.Instance._timer;
			_Label.text = _timer.ToString ("f0");
		}
	}
}
