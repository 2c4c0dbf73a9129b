/*
 * Base class whose coroutines blend a color from its current value to a target given as an HTML
 * hex string. There are overloads for a SpriteRenderer, a camera background and an NGUI UISprite.
 * Each reads the start color once, then lerps by a time value that grows 0.5 per second, so a
 * transition takes about two seconds. Subclasses start these coroutines with StartCoroutine.
 */
using UnityEngine;
using System.Collections;

public class Obj_Color : MonoBehaviour
{
    /// <summary>
    /// Rate used by the camera and UISprite overloads; the SpriteRenderer overload uses a literal
    /// 0.5.
    /// </summary>
    private float _speed = 0.5f;

    protected IEnumerator ColorChanger(SpriteRenderer target, string hex)
    {
        float _time = 0f;

        Color _PrevColor = target.color;
        Color _NextColor; ColorUtility.TryParseHtmlString(hex, out _NextColor);

        while (_time < 1f)
        {
            target.color = Color.Lerp(_PrevColor, _NextColor, _time);
            _time += 0.5f * Time.deltaTime;
            yield return Coroutine.WaitPause;
        }
    }

    protected IEnumerator ColorChanger(Camera camera, string hex)
    {
        float _time = 0f;

        Color _PrevColor = camera.backgroundColor;
        Color _NextColor; ColorUtility.TryParseHtmlString(hex, out _NextColor);

        while (_time < 1f)
        {
            camera.backgroundColor = Color.Lerp(_PrevColor, _NextColor, _time);
            _time += _speed * Time.deltaTime;
            yield return Coroutine.WaitPause;
        }
    }

    protected IEnumerator ColorChanger(UISprite sprite, string hex)
    {
        float _time = 0f;

        Color _PrevColor = sprite.color;
        Color _NextColor; ColorUtility.TryParseHtmlString(hex, out _NextColor);

        while (_time < 1f)
        {
            sprite.color = Color.Lerp(_PrevColor, _NextColor, _time);
            _time += _speed * Time.deltaTime;
            yield return Coroutine.WaitPause;
        }
    }

    /// <summary>
    /// Same hex parse without a blend, used to set a starting color directly.
    /// </summary>
    protected Color HexToColor(string hex)
    {
        Color _Color;
        ColorUtility.TryParseHtmlString(hex, out _Color);
        return _Color;
    }
}
