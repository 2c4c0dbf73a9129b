/*
 * Scales an element up to full size and spins it over the player's screen position while fever
 * time is positive, then shrinks it away once fever ends. Scale grows or shrinks by one unit per
 * second. _isActive stays true until the scale reaches zero, so the star keeps following and
 * spinning while it shrinks. The player's world position is mapped to main-camera viewport
 * coordinates, then to world space of the layer 5 camera, then into the parent's local space.
 */
using UnityEngine;

public class NGUIInvasion_FeverStar : MonoBehaviour {
    public float _rotSpeed;

    bool _isActive;

    float _rotation;

    /// <summary>
    /// A working copy of the scale that is changed each frame and then written back to the
    /// transform.
    /// </summary>
    Vector2 _Scale;

    Vector2 _PlayerPos;
    void Start()
    {
        _Scale = transform.localScale;
    }
    void Update() {
        if (InvasionManager.Instance._SectionManager._feverTime > 0) {
            if (!_isActive) {
                _isActive = true;
            }
            if (_Scale.x < 1f) {
                _Scale.x += 1f * Time.deltaTime;
                _Scale.y += 1f * Time.deltaTime;
                transform.localScale = _Scale;
            }
            else if (_Scale.x > 1f) {
                // Snaps any overshoot past 1 back to exactly one.
                _Scale = Vector2.one;
                transform.localScale = _Scale;
            }
        }
        else {
            if (_Scale.x > 0f) {
                _Scale.x -= 1f * Time.deltaTime;
                _Scale.y -= 1f * Time.deltaTime;
                transform.localScale = _Scale;
            }
            else if (_isActive) {
                _isActive = false;
            }
        }
        if (_isActive && GameManager.Instance._Player != null) {
            _PlayerPos = (Vector2)Camera.main.WorldToViewportPoint(GameManager.Instance._Player.transform.position);
            _PlayerPos = (Vector2)NGUITools.FindCameraForLayer(5).ViewportToWorldPoint(_PlayerPos);
            transform.localPosition = transform.parent.InverseTransformPoint(_PlayerPos);
            _rotation += _rotSpeed * Time.deltaTime;
            // Keeps the angle within plus or minus 180. For example, 185 becomes -175.
            if (_rotation > 180f) {
                _rotation -= 360f;
            }
            transform.rotation = Quaternion.Euler(0f, 0f, _rotation);
        }
    }
}
