/*
 * Shows a bar that drains while the player's _invincibleTime is above zero. Start hides it and
 * centers it 100 units above the bottom screen edge. Update starts ShowBar only when no run is
 * active, so one coroutine runs at a time. ShowBar fades the bar in, sets the fill to the
 * remaining time over the largest time seen, and fades out. It loops again if invincibility has
 * restarted by then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NGUIGame_InvincibleBar : MonoBehaviour {

  private UIWidget _Widget;
  private UISprite _BarSprite;
  private bool _isActive;

  void Awake() {
    _Widget = GetComponent<UIWidget>();
    _BarSprite = transform.Find("invincibleBar_Sprite").GetComponent<UISprite>();
  }

  void Start() {
    _Widget.alpha = 0f;
    Vector2 _StartPos = NGUITools.FindCameraForLayer(5).ViewportToWorldPoint(Vector2.zero);
    _StartPos = transform.parent.InverseTransformPoint(_StartPos);
    _StartPos.x = 0f;
    _StartPos.y += 100f;
    transform.localPosition = _StartPos;
  }

  void Update() {
    if (GameManager.Instance._Player != null && !_isActive && GameManager.Instance._Player._invincibleTime > 0f) {
      StartCoroutine(ShowBar());
    }
  }

  IEnumerator ShowBar() {
    _isActive = true;
    while(GameManager.Instance._Player._invincibleTime > 0f) {
      float _invincibleMaxTime = 0f;
      _BarSprite.fillAmount = 1f;
      while(_Widget.alpha < 1f) {
        _Widget.alpha += 4f * Time.deltaTime;
        yield return Coroutine.WaitPause;
      }
      while(GameManager.Instance._Player._invincibleTime > 0f) {
        // Raising the maximum when the time is refreshed keeps the fill at or below 1; e.g. a
        // maximum of 5 and a time of 2 give a fill of 0.4.
        if (_invincibleMaxTime < GameManager.Instance._Player._invincibleTime) {
          _invincibleMaxTime = GameManager.Instance._Player._invincibleTime;
        }
        _BarSprite.fillAmount = GameManager.Instance._Player._invincibleTime / _invincibleMaxTime;
        yield return Coroutine.WaitPause;
      }
      // The maximum is reset at the top of the outer loop, so a new invincibility period is
      // measured on its own.
      _BarSprite.fillAmount = 0f;
      while(_Widget.alpha > 0f) {
        _Widget.alpha -= 4f * Time.deltaTime;
        yield return Coroutine.WaitPause;
      }
      yield return Coroutine.WaitPause;
    }
    _isActive = false;
  }

}
