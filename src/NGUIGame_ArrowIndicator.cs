/*
 * Keeps an arrow on the screen edge that points toward _Target. Start runs as a per-frame loop. It
 * projects the target into main-camera viewport space and centers it on (0,0), and
 * IndicatorAppearance fades the arrow in or out. The point is then pulled onto the border of the
 * [-0.5, 0.5] square along its line from the center, converted through the layer-5 NGUI camera
 * into the parent's local space, and the arrow is turned outward. The loop ends when _isActive is
 * cleared, the target is gone or there is no player; the arrow then fades out and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NGUIGame_ArrowIndicator : MonoBehaviour {

  /// <summary>
  /// Public, so other code can set it false to end the tracking loop; Start sets it true.
  /// </summary>
  public bool _isActive;
  public Transform _Target;
  private UISprite _ArrowSprite;
  private bool _isVisible = true;

  void Awake() {
    _ArrowSprite = transform.Find("arrow_Sprite").GetComponent<UISprite>();
  }

  IEnumerator Start() {
    _isActive = true;
    _ArrowSprite.alpha = 0f;
    Vector2 _Center = new Vector2(0.5f, 0.5f);
    Vector2 _TargetPos = Camera.main.WorldToViewportPoint(_Target.position); // 월드좌표 뷰포트좌표계로
    Vector2 _LookPos = Vector2.zero; // 카메라 중앙
    Vector2 _dir = (Vector2)transform.localPosition - _LookPos;
    _dir.Normalize();
    float _rotation = Mathf.Atan2(_dir.y, _dir.x) * Mathf.Rad2Deg + 90f;

    while (_isActive && _Target && GameManager.Instance._Player) {
      _TargetPos = Camera.main.WorldToViewportPoint(_Target.position); // 월드좌표 뷰포트좌표계로
      _TargetPos -= _Center; // 플레이어 화면 중앙으로 좌표계 이동
      IndicatorAppearance(_TargetPos);

      // 일정좌표 안에 있으면 화살표로 뒤틀리지 않게 고정
      if (_TargetPos.y > 0.5f || _TargetPos.y < -0.5f) {
        // Shrinks x by the same fraction that y overshoots, so the point slides back along its ray
        // from the center. Example: (0.2, 1.0) overshoots by 0.5/1.0, so x becomes 0.1 and y is
        // later clamped to 0.5, giving (0.1, 0.5).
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
      _dir = (Vector2)transform.localPosition - _LookPos;
      _dir.Normalize();
      // Adds 90 degrees to the direction angle; a point straight to the right (angle 0) gives a z
      // rotation of 90.
      _rotation = Mathf.Atan2(_dir.y, _dir.x) * Mathf.Rad2Deg + 90f;
      transform.rotation = Quaternion.Euler(0f, 0f, _rotation);

      yield return 0;
    }

    // Fades at 4 per second, about 0.25 s from full alpha, before the object is destroyed.
    while (_ArrowSprite.alpha > 0f) {
      _ArrowSprite.alpha -= 4f * Time.deltaTime;
      yield return 0;
    }
    Destroy(gameObject);
  }

  /// <summary>
  /// Visibility uses hysteresis. In the tutorial scene the arrow hides within 4 units of the target
  /// and shows again at 4 or more. Elsewhere it hides within 3 units and reappears only once the
  /// centered viewport point is beyond 0.6, i.e. 0.1 past the screen edge. Alpha then moves 4 per
  /// second toward the chosen state.
  /// </summary>
  void IndicatorAppearance(Vector2 targetPos) {
    if (GameManager.Instance._Player) {
      if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == Lib.Scn._11TutorialPlay) {
        if (_isVisible) {
          if (Vector2.Distance(GameManager.Instance._Player.transform.position, _Target.position) < 4f) {
            _isVisible = false;
          }
        }
        else if (!_isVisible) {
          if (Vector2.Distance(GameManager.Instance._Player.transform.position, _Target.position) >= 4f) {
            _isVisible = true;
          }
        }
      }
      else {
        if (_isVisible) {
          if (Vector2.Distance(GameManager.Instance._Player.transform.position, _Target.position) < 3f) {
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
      }
    }
    else {
      if (_ArrowSprite.alpha > 0f) {
        _ArrowSprite.alpha -= 4f * Time.deltaTime;
      }
    }
  }

}
