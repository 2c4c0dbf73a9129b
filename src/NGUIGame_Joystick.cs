/*
 * Runs a virtual joystick. When GameManager_Input._isMovable is set, the stick fades in through
 * Appear. Otherwise it sits 170 units in from the bottom-left or bottom-right corner, chosen by
 * _isLeft. SetJoystickPos moves the knob to a touch within a maximum radius, Move turns the knob
 * offset into a direction and speed for the snake head, and RecoilJoystickPos pulls the knob
 * toward the center. The fixed stick fades with player presence in FixedUpdate, while the movable
 * one leaves through Disappear, which destroys it.
 */
using System.Collections;
using UnityEngine;

public class NGUIGame_Joystick : MonoBehaviour {

  public bool _isActive;

  private UIWidget _Widget;
  private GameObject _JoystickPoint;

  private Vector2 _TargetDir;
  private float _speed;

  void Awake() {
    _Widget = GetComponent<UIWidget>();
    _JoystickPoint = transform.Find("joystick_Point").gameObject;
  }

  void Start() {
    if (GameManager_Input._isMovable) {
      StartCoroutine(Appear());
    }
    else {
      if (GameManager_Input._isLeft) {
        Vector2 _TargetPos = NGUITools.FindCameraForLayer(5).ViewportToWorldPoint(Vector2.zero);
        _TargetPos = transform.parent.InverseTransformPoint(_TargetPos);
        _TargetPos.x += 170f;
        _TargetPos.y += 170f;
        transform.localPosition = _TargetPos;
      }
      else {
        if (!GameManager_Input._isLeft) {
          Vector2 _TargetPos = NGUITools.FindCameraForLayer(5).ViewportToWorldPoint(new Vector2(1f, 0f));
          _TargetPos = transform.parent.InverseTransformPoint(_TargetPos);
          _TargetPos.x -= 170f;
          _TargetPos.y += 170f;
          transform.localPosition = _TargetPos;
        }
      }
    }
  }

  void FixedUpdate() {
    if (!GameManager_Input._isMovable) {
      if (!GameManager.Instance._Player) {
        if (_Widget.alpha > 0f) {
          _Widget.alpha -= 2f * Time.deltaTime;
          // With no player, the knob also drifts back toward the center at 1 world unit per second
          // as the stick fades.
          RecoilJoystickPos(1f);
        }
      }
      else {
        if (GameManager.Instance._Player && _Widget.alpha < 1f) {
          _Widget.alpha += 2f * Time.deltaTime;
        }
      }
    }
  }

  public void SetJoystickPos(Vector2 touchPos) {
    _JoystickPoint.transform.position = NGUITools.FindCameraForLayer(5).ScreenToWorldPoint(touchPos);
    // The touch goes from screen space to UI world space through the layer-5 camera, and the
    // knob's local offset is then capped at _joystickMaxDistance.
    _JoystickPoint.transform.localPosition = Vector2.ClampMagnitude(_JoystickPoint.transform.localPosition, Lib.Bal._joystickMaxDistance);
  }

  public void RecoilJoystickPos(float recoilSpeed) {
    _JoystickPoint.transform.position = Vector2.MoveTowards(_JoystickPoint.transform.position,
      transform.position, recoilSpeed * Time.deltaTime);
  }

  public void Move(Snake_Body_Head head) {
    float _Dist = Vector2.Distance(_JoystickPoint.transform.localPosition, Vector2.zero);
    // A dead zone of 0.1 local units; inside it the head is not called at all.
    if (_Dist > 0.1f) {
      // The direction is capped at length 1, while the speed uses the full distance. Example: an
      // offset of (30, 40) gives a direction of (0.6, 0.8) and a speed of 50 times
      // _joystickSensitivity.
      _TargetDir = Vector2.ClampMagnitude(_JoystickPoint.transform.localPosition, 1f);
      _speed = _Dist * Lib.Bal._joystickSensitivity;
      head.DirectionNSpeed(_TargetDir, _speed);
    }
  }

  public IEnumerator Appear() {
    if (!_isActive) {
      _isActive = true;
      // Appear also turns off the BoxCollider.
      GetComponent<BoxCollider>().enabled = false;
      _Widget.alpha = 0f;
      while(_Widget.alpha < 1f) {
        _Widget.alpha += 2f * Time.deltaTime;
        yield return 0;
      }
    }
  }

  public IEnumerator Disappear(float disappearSpeed) {
    if (_isActive) {
      _isActive = false;
      while(_Widget.alpha > 0f) {
        // Uses fixedDeltaTime because each step waits for a fixed update; the knob recoils at half
        // the fade speed.
        _Widget.alpha -= disappearSpeed * Time.fixedDeltaTime;
        RecoilJoystickPos(disappearSpeed * 0.5f);
        yield return Coroutine.FixedUpdate;
      }
      Destroy(gameObject);
    }
  }

}
