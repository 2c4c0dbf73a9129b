/*
 * Animates a shield sprite around the player head based on the head's _health, taken from
 * GameManager.Instance._Player in Awake. While health is above 1, the shield fades and grows in,
 * then pulses between scales 0.35 and 0.25. When health drops to 1 or less, it fades out while
 * expanding and waits for health to rise again. A third coroutine recolors it whenever health
 * changes.
 */
using UnityEngine;
using System.Collections;

public class Snake_Shield : MonoBehaviour
{
    private Snake_Body_Head _Head;
    private SpriteRenderer _Sprite;
    private Color _Color;
    private Vector2 _Scale;

    private void Awake()
    {
        _Head = GameManager.Instance._Player;
        _Sprite = GetComponent<SpriteRenderer>();
    }

    private void Start()
    {
        _Color = _Sprite.color;
        _Color.a = 0;
        _Sprite.color = _Color;
        _Scale = Vector2.zero;
        transform.localScale = _Scale;

        StartCoroutine(ShieldOn());
        StartCoroutine(ShieldColor());
    }

    private IEnumerator ShieldOn()
    {

        // On the first pass alpha reaches 1 in about a third of a second at 3 per second. Later
        // passes start at full alpha and scale 0.25, so only the pulse runs.
        while (_Head._health > 1)
        {

            while (_Color.a < 1 && _Head._health > 1)
            {
                _Color.a += 3 * Time.fixedDeltaTime;
                _Sprite.color = _Color;

                _Scale.x += Time.fixedDeltaTime;
                _Scale.y += Time.fixedDeltaTime;
                transform.localScale = _Scale;
                // Local position is reset on every step to keep the shield centered on its parent.
                transform.localPosition = Vector2.zero;

                yield return Coroutine.FixedUpdate;
            }

            _Color.a = 1;
            _Sprite.color = _Color;

            while (_Scale.x < 0.35f && _Head._health > 1)
            {
                _Scale.x += 0.5f * Time.fixedDeltaTime;
                _Scale.y += 0.5f * Time.fixedDeltaTime;
                transform.localScale = _Scale;
                transform.localPosition = Vector2.zero;

                yield return Coroutine.FixedUpdate;
            }

            while (_Scale.x > 0.25f && _Head._health > 1)
            {
                _Scale.x -= 0.25f * Time.fixedDeltaTime;
                _Scale.y -= 0.25f * Time.fixedDeltaTime;
                transform.localScale = _Scale;
                transform.localPosition = Vector2.zero;

                yield return Coroutine.FixedUpdate;
            }

            yield return 0;
        }

        // Health of 1 or below starts the break-up; ShieldOn and IE_ShieldOff hand control back
        // and forth.
        StartCoroutine(IE_ShieldOff());
    }

    private IEnumerator IE_ShieldOff()
    {

        while (_Color.a > 0)
        {
            // Fades at 4 per second while growing at 1.5 per second, so from full alpha it ends
            // after about 0.25 s, about 0.375 larger in scale.
            _Color.a -= 4 * Time.fixedDeltaTime;
            _Sprite.color = _Color;

            _Scale.x += 1.5f * Time.fixedDeltaTime;
            _Scale.y += 1.5f * Time.fixedDeltaTime;
            transform.localScale = _Scale;
            transform.localPosition = Vector2.zero;

            yield return Coroutine.FixedUpdate;
        }

        _Color.a = 0;
        _Sprite.color = _Color;

        _Scale = Vector2.zero;
        transform.localScale = _Scale;

        yield return new WaitUntil(() => _Head._health > 1);

        StartCoroutine(ShieldOn());
    }

    private IEnumerator ShieldColor()
    {
        float _health = _Head._health;
        // The lambda reads the local _health captured here, which the loop updates, so it resumes
        // only when the head's health differs from the last value seen.
        WaitUntil WaitHealth = new WaitUntil(() => _health != _Head._health);

        while (true)
        {
            _health = _Head._health;

            // Health above 2 gives green and above 1 gives cyan; at 1 or below the color is left
            // as it is. These colors have alpha 1 and replace the _Color shared with the fade
            // coroutines.
            if (_health > 2)
            {
                _Color = new Color(0, 1, 0);
            }
            else if (_health > 1)
            {
                _Color = new Color(0, 1, 1);
            }

            _Sprite.color = _Color;

            yield return WaitHealth;
        }
    }
}
