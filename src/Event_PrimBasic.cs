/*
 * Animates a sprite in one of two styles chosen by _primIndex. Index 0 fades in while shrinking
 * from a scale one unit larger than its scene scale, and Disable reverses this. Any other index
 * loops a pulse that grows from scale 2 to 4 while fading in and then out. Enable and Disable are
 * iterators, so callers must run them with StartCoroutine. Disable clears _isActive, which ends
 * the index-0 fade-in and stops the pulse from repeating.
 */
using System.Collections;
using UnityEngine;

public class Event_PrimBasic : MonoBehaviour
{
    public int _primIndex;
    Color _Color;
    SpriteRenderer _Renderer;
    Vector2 _enableScale;
    Vector2 _disableScale;
    Vector2 _Scale;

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

        // The scene scale is the resting size, and the disabled size is one unit larger on each
        // axis, so 1×1 becomes 2×2.
        _enableScale = transform.localScale;
        _disableScale = transform.localScale;
        _disableScale.x += 1f;
        _disableScale.y += 1f;
    }

    public IEnumerator Enable()
    {
        if (_primIndex == 0)
        {
            transform.localScale = _disableScale;
            _Scale = transform.localScale;

            while (_Color.a < 1f && _isActive)
            {
                if (!GameManager._isPause)
                {
                    _Color.a += Time.fixedDeltaTime;
                    _Renderer.color = _Color;

                    // Scale drops by the same amount that alpha rises, so going from alpha 0 to 1
                    // brings the scale down by about one unit toward _enableScale.
                    _Scale.x -= Time.fixedDeltaTime;
                    _Scale.y -= Time.fixedDeltaTime;
                    transform.localScale = _Scale;
                }
                yield return Coroutine.FixedUpdate;
            }

            //상태 초기화
            _Color.a = 1f;
            _Renderer.color = _Color;
            // Snaps to the exact resting values, since the stepwise increments rarely land exactly
            // on alpha 1 or on the resting scale.
            transform.localScale = _enableScale;
        }

        else 
            StartCoroutine(SpecialEffect());
    }

    public IEnumerator Disable()
    {
        if (_isActive)
        {
            _isActive = false;

            if (_primIndex == 0)
            {
                _Scale = transform.localScale;

                while (_Color.a > 0f)
                {
                    if (!GameManager._isPause)
                    {
                        _Color.a -= Time.fixedDeltaTime;
                        _Renderer.color = _Color;

                        _Scale.x += Time.fixedDeltaTime;
                        _Scale.y += Time.fixedDeltaTime;
                        transform.localScale = _Scale;
                    }
                    yield return Coroutine.FixedUpdate;
                }

                //상태 초기화
                _Color.a = 0f;
                _Renderer.color = _Color;
                transform.localScale = _disableScale;
            }
        }
    }

    IEnumerator SpecialEffect()
    {
        _Scale = new Vector2(2f, 2f);
        _Renderer.transform.localScale = _Scale;
        _Color = _Renderer.color;
        _Color.a = 0f;
        _Renderer.color = _Color;

        // Index 2 starts its cycle one Coroutine.OneSecond wait later than the other non-zero
        // indices.
        if (_primIndex == 2)
            yield return Coroutine.OneSecond;

        while(_isActive)
        {
            while (_Scale.x < 4f)
            {
                // After Disable, a pulse that is still visible shrinks and fades instead of
                // growing.
                if (!_isActive && _Color.a > 0f)
                {
                    _Scale.x -= Time.fixedDeltaTime;
                    _Scale.y -= Time.fixedDeltaTime;
                    _Renderer.transform.localScale = _Scale;

                    _Color.a -= 1f * Time.fixedDeltaTime;
                    _Renderer.color = _Color;
                }
                else if (_Scale.x < 3f && _Color.a < 1f)
                {
                    // From scale 2 to 3 the pulse grows while it brightens; with a 0.02 s step, 50
                    // ticks take it to scale 3 and alpha 1.
                    _Scale.x += Time.fixedDeltaTime;
                    _Scale.y += Time.fixedDeltaTime;
                    _Renderer.transform.localScale = _Scale;

                    _Color.a += Time.fixedDeltaTime;
                    _Renderer.color = _Color;
                }
                else
                {
                    // From scale 3 to 4 it keeps growing while it fades, so alpha is back near 0
                    // when the inner loop ends.
                    _Scale.x += 1f * Time.fixedDeltaTime;
                    _Scale.y += 1f * Time.fixedDeltaTime;
                    _Renderer.transform.localScale = _Scale;

                    if (_Color.a > 0f)
                    {
                        _Color.a -= Time.fixedDeltaTime;
                        _Renderer.color = _Color;
                    }
                }
                yield return Coroutine.FixedUpdate;
            }

            // Restarts the pulse at scale 2 for the next cycle.
            _Scale = new Vector2(2f, 2f);
            _Renderer.transform.localScale = _Scale;
            yield return Coroutine.FixedUpdate;
        }
    }
}
