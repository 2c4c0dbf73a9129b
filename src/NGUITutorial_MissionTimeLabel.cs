/*
 * Shows a mission's remaining time as a whole number. The label fades in while the time is
 * positive and fades out once UpdateLabel receives zero or less. The text changes only when the
 * time moves more than half a second from the last value shown.
 */
using UnityEngine;

public class NGUITutorial_MissionTimeLabel : MonoBehaviour {
    UILabel _Label;
    float _innerTime;

    void Awake()
    {
        _Label = GetComponent<UILabel>();
    }
    void Update() {
        // The exact comparison with zero works because UpdateLabel stores a literal 0. The
        // starting value is also 0, so the label fades out until it receives a positive time.
        if (_innerTime == 0 && _Label.alpha > 0f) {
            _Label.alpha -= 5f * Time.deltaTime;
        }
    }
    public void UpdateLabel(float time) {
        if (time > 0) {
            if (_Label.alpha < 1f) {
                // The fade-in moves only when UpdateLabel is called, so it depends on the caller
                // calling it every frame.
                _Label.alpha += 5f * Time.deltaTime;
            }
            // For example, with 10 shown, 9.6 is within half a second and is skipped, while 9.4 is
            // stored and shown as 9.
            if (Mathf.Abs(time - _innerTime) > 0.5f) {
                _innerTime = time;
                _Label.text = _innerTime.ToString("F0");
            }
        }
        else {
            _innerTime = 0;
        }
    }
}
