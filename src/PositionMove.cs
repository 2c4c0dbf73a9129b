/*
 * Steers a snake head toward the world position of the mouse or a single touch. The input methods,
 * run per frame, record whether steering is on and convert the pointer to world coordinates with
 * the main camera. Move then sets the head's direction and a speed that grows with distance to the
 * target, and it slows the head down after release. Only one finger is followed, tracked through
 * _fingerID, where -1 means none.
 */
using UnityEngine;

public class PositionMove
{
    // vector2
    private Vector2 _InputPos;
    private Vector2 _Direction;

    // float
    private float _speed;
    private float _distance;
    private float _rotation;

    // bool
    private bool _isMoving;

    // int
    private int _fingerID = -1;

    // =========================================================================================================================
    // mouse input
    public void MouseInput()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Steering starts unless the press lands on a UI-layer (layer 5) widget other than the
            // UI Root.
            if (UICamera.selectedObject.layer != 5 || UICamera.selectedObject.name == "UI Root")
            {
                _isMoving = true;
            }
        }
        if (Input.GetMouseButton(0))
        {
            _InputPos = Input.mousePosition;
            // The target is stored in world space so Move can compare it directly with the head's
            // position.
            _InputPos = Camera.main.ScreenToWorldPoint(_InputPos);
        }
        if (Input.GetMouseButtonUp(0))
        {
            _isMoving = false;
        }
    }

    // touch input
    public void TouchInput()
    {
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    if (UICamera.selectedObject.layer != 5 || UICamera.selectedObject.name == "UI Root")
                    {
                        _fingerID = Input.GetTouch(i).fingerId;
                        _isMoving = true;
                    }
                }
                if (Input.GetTouch(i).fingerId == _fingerID)
                {
                    _InputPos = Input.GetTouch(i).position;
                    _InputPos = Camera.main.ScreenToWorldPoint(_InputPos);

                    // The final position of the lifted finger is still recorded before steering
                    // stops.
                    if (Input.GetTouch(i).phase == TouchPhase.Ended)
                    {
                        _fingerID = -1;
                        _isMoving = false;
                    }
                }
            }
        }
    }

    // method
    public void Move(Snake_Body_Head head)
    {
        if (_isMoving)
        {
            _distance = Vector2.Distance(head.transform.position, _InputPos);

            // Within 0.1 units the head keeps its last direction and speed, so it does not jitter
            // around the target.
            if (_distance > 0.1f)
            {
                // ClampMagnitude limits the direction to length 1, so a nearby target gives a
                // shorter vector.
                _Direction = Vector2.ClampMagnitude(_InputPos - (Vector2)head.transform.position, 1.0f);

                // Speed scales linearly with distance up to _touchMaxSpeedDistance. Example: at
                // half that distance the speed is half of _touchSpeed; farther than it, the full
                // _touchSpeed.
                _speed = Lib.Bal._touchSpeed * Percentage(_distance, 0.0f, Lib.Bal._touchMaxSpeedDistance);
                _speed = Mathf.Clamp(_speed, 0.0f, Lib.Bal._touchSpeed);

                head.DirectionNSpeed(_Direction, _speed);
            }
        }
        else
        {
            if (_speed > 0.0f)
            {
                // Deceleration uses fixedDeltaTime, so Move is meant for the physics step.
                // Example: with a step of 0.02 s, speed drops by 0.2 per call until the clamp
                // holds it at 0.
                _speed -= 10.0f * Time.fixedDeltaTime;
                _speed = Mathf.Clamp(_speed, 0.0f, Lib.Bal._touchSpeed);
                head.DirectionNSpeed(_Direction, _speed);
            }
        }
    }

    // private method
    private float Percentage(float value, float min, float max)
    {
        float _length = max - min; // 퍼센트 기준이 되는 길이
        float _percent; // 퍼센트 값
        float _value = value - min; // 입력값
        _percent = _value / _length;
        // Example: value 3, min 0, max 6 gives 0.5; any value above max returns 1 and any below
        // min returns 0.
        _percent = Mathf.Clamp(_percent, 0.0f, 1.0f);

        return _percent;
    }
}
