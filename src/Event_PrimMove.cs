/*
 * Fades a sprite in or out each frame to follow the public _isVisible flag until Disable takes
 * over. Disable clears _isActive so Update stops changing alpha, then fades alpha to 0 on fixed
 * steps and pins it there.
 */
using System.Collections;
using UnityEngine;

public class Event_PrimMove : MonoBehaviour
{
    public bool _isVisible;

    SpriteRenderer _Renderer;
    Color _Color;

    bool _isActive = true;

    private void Awake()
    {
        _Renderer = GetComponent<SpriteRenderer>();
    }

    private void Start()
    {
        _Color = _Renderer.color;
        _Color.a = 0f;
        _Renderer.color = _Color;
    }

    void Update()
    {
        if (_isActive)
        {
            if (_isVisible)
            {
                if (_Color.a < 1f)
                {
                    // At 4 per second, a full fade from 0 to 1 takes about a quarter second of
                    // frame time.
                    _Color.a += 4f * Time.deltaTime;
                    _Renderer.color = _Color;
                }
            }
            else
            {
                if (_Color.a > 0f)
                {
                    _Color.a -= 4f * Time.deltaTime;
                    _Renderer.color = _Color;
                }
            }
        }
    }

    public IEnumerator Disable()
    {
        if (_isActive)
        {
            _isActive = false;
            while (_Color.a > 0f)
            {
                if (!GameManager._isPause)
                {
                    _Color.a -= Time.fixedDeltaTime;
                    _Renderer.color = _Color;
                }

                yield return Coroutine.FixedUpdate;
            }
            // Sets alpha to exactly 0, since the last step can leave it slightly negative.
            _Color.a = 0f;
            _Renderer.color = _Color;
        }
    }
}
