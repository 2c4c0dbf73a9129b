/*
 * Shows a fill bar for fever time that fades in when the section manager's fever time turns
 * positive while a player exists, and fades out when that time ends. Update polls every frame but
 * starts the ShowBar coroutine only while no run is active, so a single coroutine drives the
 * widget at a time. The coroutine treats the largest fever time seen as a full bar, so the fill
 * shows the remaining share of that peak.
 */
using UnityEngine;
using System.Collections;

public class NGUIInvasion_FeverBar : MonoBehaviour {
    UIWidget _Widget;
    UISprite _BarSprite;

    /// <summary>
    /// Stays true for the whole coroutine run, which stops Update from starting a second ShowBar.
    /// </summary>
    bool _isActive;
    void Awake()
    {
        _Widget = GetComponent<UIWidget>();
        _BarSprite = transform.Find("feverBar_Sprite").GetComponent<UISprite>();
    }
    void Start() {
        _Widget.alpha = 0f;
        // Viewport point (1,1) is the top-right corner of the camera that renders layer 5. It is
        // mapped to world space and then into the parent's local space.
        var _StartPos = (Vector2)NGUITools.FindCameraForLayer(5).ViewportToWorldPoint(Vector2.one);
        _StartPos = (Vector2)transform.parent.InverseTransformPoint(_StartPos);
        // x is a fixed local offset, while y is measured down from the top edge, so the bar stays
        // near the top on any screen height.
        _StartPos.x = -505;
        _StartPos.y -= 138;
        transform.localPosition = _StartPos;
    }
    void Update() {
        if (GameManager.Instance._Player && !_isActive) {
            if (InvasionManager.Instance._SectionManager._feverTime > 0) {
                StartCoroutine(ShowBar());
            }
        }
    }
    IEnumerator ShowBar() {
        _isActive = true;
        // The outer loop checks its condition again after the fade-out, so if fever has started
        // again by then, the bar fills and fades in once more.
        while (InvasionManager.Instance._SectionManager._feverTime > 0 && (GameManager.Instance._Player)) {
            // Reset on each pass so that every fever period uses its own peak. For example, a peak
            // of 10 with 4 left gives a fill of 0.4.
            float _feverMaxTime = 0;
            _BarSprite.fillAmount = 1f;
            while (_Widget.alpha < 1f) {
                // At 4 per second, a fade from 0 takes about a quarter second.
                _Widget.alpha += 4f * Time.deltaTime;
                yield return Coroutine.WaitPause;
            }
            while (InvasionManager.Instance._SectionManager._feverTime > 0 && GameManager.Instance._Player) {
                if (_feverMaxTime < InvasionManager.Instance._SectionManager._feverTime) {
                    _feverMaxTime = InvasionManager.Instance._SectionManager._feverTime;
                }
                // The max check above keeps the divisor at least equal to the current positive
                // fever time, so the divisor is never zero and the fill never exceeds 1.
                _BarSprite.fillAmount = InvasionManager.Instance._SectionManager._feverTime / _feverMaxTime;
                yield return Coroutine.WaitPause;
            }
            while (_Widget.alpha > 0f) {
                _Widget.alpha -= 4f * Time.deltaTime;
                yield return Coroutine.WaitPause;
            }
            yield return Coroutine.WaitPause;
        }
        _isActive = false;
    }
}
