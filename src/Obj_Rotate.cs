/*
 * Spins its object about the z axis at _speed degrees per second in a chosen direction.
 */
using UnityEngine;

public class Obj_Rotate : MonoBehaviour
{
    public enum Direction
    {
        /// <summary>
        /// The values double as a sign: Random is 0, so Start resolves it to +1 or -1 before any
        /// rotation.
        /// </summary>
        Random, Clockwise = 1, CounterClockwise = -1
    }

    public Direction _direction;
    public float _speed;

    private float _rotation;

    private void Start()
    {
        if (_direction == Direction.Random)
        {
            if (Random.value > 0.5f)
            {
                _direction = Direction.Clockwise;
            }
            else
            {
                _direction = Direction.CounterClockwise;
            }
        }
    }

    private void FixedUpdate()
    {
        // Subtracting makes Clockwise lower the z angle; at a speed of 90, each second turns 90
        // degrees.
        _rotation -= _speed * (int)_direction * Time.fixedDeltaTime;
        transform.rotation = Quaternion.Euler(0, 0, _rotation);
    }
}
