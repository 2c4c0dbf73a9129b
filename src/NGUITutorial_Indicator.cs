/*
 * Places an arrow indicator on a tutorial target and removes it when the mission ends. In one mode
 * the indicator copies the target's position once; in the other it follows the target's screen
 * position every frame. Callers set _Target, call SetArrow to choose the arrow size and bob range,
 * then call TrackTraget with the same flag to choose the mode. Both coroutines run while
 * _isActive, the target, the player and TutorialManager_Mission.InMission all hold. After that the
 * arrow fades out and the object destroys itself. In follow mode the arrow shows only while the
 * player is at least 4 units from the target.
 */
using UnityEngine;
using System.Collections;

public class NGUITutorial_Indicator : MonoBehaviour {
    /// <summary>
    /// Public, so outside code can end the indicator by clearing this flag.
    /// </summary>
    public bool _isActive;

    public Transform _Target;
    
    UISprite _ArrowSprite;
    bool _isVisible;

    void Awake()
    {
        _ArrowSprite = transform.Find("arrow_Sprite").GetComponent<UISprite>();
    }
    public void SetArrow(bool isInterface) {
        if (isInterface) {
            _ArrowSprite.width = 50;
            _ArrowSprite.transform.localPosition = new Vector2(0, 100);
            // The tween's from and to values are moved to match the new start, so the arrow bobs
            // 10 units upward from wherever it was placed.
            _ArrowSprite.GetComponent<TweenPosition>().from = new Vector2(0, 100);
            _ArrowSprite.GetComponent<TweenPosition>().to = new Vector2(0, 110);
        }
        else {
            _ArrowSprite.width = 25;
            _ArrowSprite.transform.localPosition = new Vector2(0, 50);
            _ArrowSprite.GetComponent<TweenPosition>().from = new Vector2(0, 50);
            _ArrowSprite.GetComponent<TweenPosition>().to = new Vector2(0, 60);
        }
    }
    /// <summary>
    /// A true flag pins the indicator to the target's position once. A false flag follows the
    /// target through camera conversions each frame.
    /// </summary>
    public void TrackTraget(bool isInterface) {
        if (isInterface) {
            StartCoroutine(LockTarget());
        }
        else {
            StartCoroutine(TrackTarget());
        }
    }
    IEnumerator LockTarget() {
        _isActive = true;
        // Set only once, so later movement of the target is not followed in this mode.
        transform.position = _Target.position;
        yield return new WaitWhile(() => (_isActive && _Target && GameManager.Instance._Player && TutorialManager_Mission.InMission));
        while (_ArrowSprite.alpha > 0f) {
            _ArrowSprite.alpha -= 4f * Time.deltaTime;
            yield return 0;
        }
        Destroy(gameObject);
    }
    IEnumerator TrackTarget() {
        _isActive = true;
        // Starts hidden, so IndicatorAppearance fades the arrow in only when the player is far
        // enough away.
        _ArrowSprite.alpha = 0;
        var _TargetPos = (Vector2)Camera.main.WorldToViewportPoint(_Target.position);
        while (_isActive && (_Target && GameManager.Instance._Player && TutorialManager_Mission.InMission)) {
            IndicatorAppearance();
            // Main-camera viewport coordinates are turned into world space of the layer 5 camera,
            // then into the parent's local space, so the arrow sits over the target on screen.
            _TargetPos = (Vector2)Camera.main.WorldToViewportPoint(_Target.position);
            _TargetPos = (Vector2)NGUITools.FindCameraForLayer(5).ViewportToWorldPoint(_TargetPos);
            _TargetPos = (Vector2)transform.parent.InverseTransformPoint(_TargetPos);
            transform.localPosition = _TargetPos;
            yield return 0;
        }
        while (_ArrowSprite.alpha > 0f) {
            _ArrowSprite.alpha -= 4f * Time.deltaTime;
            yield return 0;
        }
        Destroy(gameObject);
    }
    /// <summary>
    /// Visibility flips at a distance of 4 units, and alpha moves toward the chosen state at 4 per
    /// second. Without a player the arrow always fades out.
    /// </summary>
    void IndicatorAppearance() {
        if (GameManager.Instance._Player) {
            if (_isVisible) {
                // Both positions become Vector2, so only x and y count. For example, a player at
                // (3,0) and a target at (0,0) are 3 apart, which hides the arrow.
                if (Vector2.Distance(GameManager.Instance._Player.transform.position, _Target.position) < 4f) {
                    _isVisible = false;
                }
            }
            else {
                if (Vector2.Distance(GameManager.Instance._Player.transform.position, _Target.position) >= 4f) {
                    _isVisible = true;
                }
            }
        }
        else {
            _isVisible = false;
        }
        if (_isVisible) {
            if (_ArrowSprite.alpha < 1f) {
                _ArrowSprite.alpha += 4f * Time.deltaTime;
            }
        }
        else {
            if (_ArrowSprite.alpha > 0f) {
                _ArrowSprite.alpha -= 4f * Time.deltaTime;
            }
        }
    }
}
