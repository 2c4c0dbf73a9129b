/*
 * Keeps a pointer on the screen edge aimed at an Event_General. It works like the arrow indicator
 * but adds a background sprite and a language-specific text sprite. The Start loop runs while the
 * event exists, is active and is not yet activated. Each frame it projects, fades, clamps to the
 * screen border, converts to UI local space and rotates. The background turns with the pointer,
 * while the text sprite's world rotation is held at zero. When the loop ends, both sprites fade
 * and the object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class NGUIGame_OpenIndicator : MonoBehaviour {

  public Event_General _Event;
  private UISprite _ArrowSprite;
  private UISprite _BackgroundSprite;
  private bool _isVisible;

  void Awake() {
    _ArrowSprite = transform.Find("arrow_Sprite").GetComponent<UISprite>();
    _BackgroundSprite = transform.Find("arrow_Background").GetComponent<UISprite>();
  }

  IEnumerator Start() {
    // Korean is mapped to English here; any other language name goes into the sprite name
    // unchanged.
    string _language = OptionManager.Language != "Korean" ? OptionManager.Language : "English";
    _ArrowSprite.spriteName = "play_eventOpen_text_" + _language;
    _ArrowSprite.alpha = 0f;
    _BackgroundSprite.alpha = 0f;
    Vector2 _Center = new Vector2(0.5f, 0.5f);
    Vector2 _TargetPos = Camera.main.WorldToViewportPoint(_Event.transform.position); // 월드좌표 뷰포트좌표계로
    Vector2 _LookPos = Vector2.zero; // 카메라 중앙
    Vector2 _Dir = (Vector2)transform.localPosition - _LookPos;
    _Dir.Normalize();
    float _rotation = Mathf.Atan2(_Dir.y, _Dir.x) * Mathf.Rad2Deg + 90f;
    // _Event is a component, so this null check also ends the loop once the event object is
    // destroyed.
    while (_Event != null && (_Event._isActive) && !_Event._isActivated) {
      _TargetPos = Camera.main.WorldToViewportPoint(_Event.transform.position); // 월드좌표 뷰포트좌표계로
      _TargetPos -= _Center; // 플레이어 화면 중앙으로 좌표계 이동
      IndicatorAppearance(_TargetPos);

      // 일정좌표 안에 있으면 화살표로 뒤틀리지 않게 고정
      if (_TargetPos.y > 0.5f || _TargetPos.y < -0.5f) {
        // Example: (-1.0, 0.25) overshoots in x by 0.5/1.0, so y becomes 0.125, and after clamping
        // the point is (-0.5, 0.125).
        _TargetPos.x -= _TargetPos.x * Mathf.Abs((_TargetPos.y - Mathf.Clamp(_TargetPos.y, -0.5f, 0.5f)) / _TargetPos.y);
      }
      if (_TargetPos.x > 0.5f || _TargetPos.x < -0.5f) {
        _TargetPos.y -= _TargetPos.y * Mathf.Abs((_TargetPos.x - Mathf.Clamp(_TargetPos.x, -0.5f, 0.5f)) / _TargetPos.x);
      }

      _TargetPos.x = Mathf.Clamp(_TargetPos.x, -0.5f, 0.5f);
      _TargetPos.y = Mathf.Clamp(_TargetPos.y, -0.5f, 0.5f);

      _TargetPos += _Center; // 원래 중앙으로 다시 좌표계 이동
      _TargetPos = NGUITools.FindCameraForLayer(5).ViewportToWorldPoint(_TargetPos); // 뷰포트좌표를 UI용 월드좌표로 변환
      _TargetPos = transform.parent.InverseTransformPoint(_TargetPos); // UI용 월드좌표를 UI용 로컬좌표로 변환
      transform.localPosition = _TargetPos;

      // 화살표 회전
      _LookPos = Vector2.zero; // 카메라 중앙
      _Dir = (Vector2)transform.localPosition - _LookPos;
      _Dir.Normalize();
      _rotation = Mathf.Atan2(_Dir.y, _Dir.x) * Mathf.Rad2Deg + 90f;
      transform.rotation = Quaternion.Euler(0f, 0f, _rotation);
      // The background is rotated in world space to match the pointer direction.
      _BackgroundSprite.transform.rotation = Quaternion.Euler(0f, 0f, _rotation);
      // Zero world rotation cancels the parent's rotation, so the text stays upright.
      _ArrowSprite.transform.eulerAngles = Vector3.zero;

      yield return 0;
    }

    // Only the arrow alpha is checked; the background changes by the same amounts from the same
    // start of 0, so both reach zero together.
    while (_ArrowSprite.alpha > 0f) {
      _ArrowSprite.alpha -= 4f * Time.deltaTime;
      _BackgroundSprite.alpha -= 4f * Time.deltaTime;
      yield return 0;
    }
    Destroy(gameObject);
  }

  /// <summary>
  /// Uses the same hysteresis as the arrow indicator: 4 units in the tutorial, otherwise 3 units to
  /// hide and more than 0.6 off-center in viewport to show again.
  /// </summary>
  void IndicatorAppearance(Vector2 targetPos) {
    if (GameManager.Instance._Player) {
      if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == Lib.Scn._11TutorialPlay) {
        if (_isVisible) {
          if (Vector2.Distance(GameManager.Instance._Player.transform.position, _Event.transform.position) < 4f) {
            _isVisible = false;
          }
        }
        else if (!_isVisible) {
          if (Vector2.Distance(GameManager.Instance._Player.transform.position, _Event.transform.position) >= 4f) {
            _isVisible = true;
          }
        }
      }
      else {
        if (_isVisible) {
          if (Vector2.Distance(GameManager.Instance._Player.transform.position, _Event.transform.position) < 3f) {
            _isVisible = false;
          }
        }
        else if (targetPos.x < -0.6f || targetPos.x > 0.6f || targetPos.y < -0.6f || targetPos.y > 0.6f) {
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
        _BackgroundSprite.alpha += 4f * Time.deltaTime;
      }
    }
    else {
      if (_ArrowSprite.alpha > 0f) {
        _ArrowSprite.alpha -= 4f * Time.deltaTime;
        _BackgroundSprite.alpha -= 4f * Time.deltaTime;
      }
    }
  }

}
