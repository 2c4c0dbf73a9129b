/*
 * Destination marker that fades in, pulses and emits two staggered expanding rings; outside the
 * tutorial scene it also gets an on-screen arrow indicator. When the Player enters its trigger, it
 * sets _isTouched, switches off the indicator, fades out and destroys itself. _isVisible is shared
 * state: AppearSequence sets and clears it, which keeps each direction from running twice, and the
 * ring loops run only while it is true.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class MoveTarget_Control : MonoBehaviour
{
    /// <summary>
    /// Set once the Player enters the trigger; nothing in this class clears it.
    /// </summary>
    public bool _isTouched;

    private bool _isVisible;
    private SpriteRenderer _Sprite;
    /// <summary>
    /// Stays null in the tutorial scene, where no indicator is created.
    /// </summary>
    private NGUIGame_ArrowIndicator _NGUIIndicator;

    private void Awake()
    {
        _Sprite = transform.Find("target_Sprite").GetComponent<SpriteRenderer>();
    }

    private void Start()
    {
        if (SceneManager.GetActiveScene().buildIndex != Lib.Scn._11TutorialPlay)
        {
            _NGUIIndicator = Util.GameNGUI.ArrowIndicator(GameObject.Find("game_Panel"), transform);
        }
        // This call must come before the ring coroutines start. StartCoroutine runs AppearSequence
        // up to its first yield, which sets _isVisible; without that, the undelayed ring's while
        // (_isVisible) check would fail and end the ring at once.
        Appear(true);
        StartCoroutine(RendererEffect());
        StartCoroutine(BackgroundEffect(transform.Find("targetBackground00_Sprite").GetComponent<SpriteRenderer>(), false));
        StartCoroutine(BackgroundEffect(transform.Find("targetBackground01_Sprite").GetComponent<SpriteRenderer>(), true));
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.CompareTag("Player"))
        {
            _isTouched = true;
            Appear(false);

            // The scene check guards the indicator, which is never created in the tutorial.
            if (SceneManager.GetActiveScene().buildIndex != Lib.Scn._11TutorialPlay)
            {
                _NGUIIndicator._isActive = false;
            }
        }
    }

    public void Appear(bool isIn)
    {
        StartCoroutine(AppearSequence(isIn));
    }

    /// <summary>
    /// Fading in raises alpha from 0 by deltaTime per step, about one second. Fading out lowers it
    /// from its current value at the same rate and then destroys the target.
    /// </summary>
    private IEnumerator AppearSequence(bool isIn)
    {
        Color _Color = _Sprite.color;

        // The _isVisible checks make a repeated Appear call in the same direction do nothing.
        if (isIn && !_isVisible)
        {
            _isVisible = true;
            _Color.a = 0f;

            while (_Color.a < 1f)
            {
                _Color.a += Time.deltaTime * 1f;
                _Sprite.color = _Color;
                yield return Coroutine.WaitPause;
            }
        }
        else if (!isIn && _isVisible)
        {
            _isVisible = false;

            while (_Color.a > 0f)
            {
                _Color.a -= Time.deltaTime * 1f;
                _Sprite.color = _Color;
                yield return Coroutine.WaitPause;
            }

            DestroyTarget();
        }
    }

    /// <summary>
    /// Pulse: grows at 2.5 per second until x reaches 1.25, then shrinks at 0.5 per second to 1.
    /// Starting from 1, that is about 0.1 s up and 0.5 s down.
    /// </summary>
    private IEnumerator RendererEffect()
    {
        Vector2 v2_Scale = _Sprite.transform.localScale;

        while (true)
        {
            while (v2_Scale.x < 1.25f)
            {
                v2_Scale.x += 2.5f * Time.fixedDeltaTime;
                v2_Scale.y += 2.5f * Time.fixedDeltaTime;
                _Sprite.transform.localScale = v2_Scale;
                yield return Coroutine.FixedUpdate;
            }

            while (v2_Scale.x > 1f)
            {
                v2_Scale.x -= 0.5f * Time.fixedDeltaTime;
                v2_Scale.y -= 0.5f * Time.fixedDeltaTime;
                _Sprite.transform.localScale = v2_Scale;
                yield return Coroutine.FixedUpdate;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Same ring cycle as the item rings: scale goes from 0 to 2 in 2 s, alpha rises at 1.5 per
    /// second below scale 0.75 and falls at 1 per second from scale 1. Once the target stops being
    /// visible, the ring only fades.
    /// </summary>
    private IEnumerator BackgroundEffect(SpriteRenderer background, bool waitDelay)
    {
        Color _Color = background.color;

        _Color.a = 0f;
        background.color = _Color;

        if (waitDelay) yield return Coroutine.OneSecond;

        Vector2 v2_Scale = Vector2.zero;
        background.transform.localScale = v2_Scale;

        while (_isVisible)
        {
            while (v2_Scale.x < 2f)
            {
                v2_Scale.x += 1f * Time.fixedDeltaTime;
                v2_Scale.y += 1f * Time.fixedDeltaTime;
                background.transform.localScale = v2_Scale;

                if (!_isVisible && _Color.a > 0f)
                {
                    _Color.a -= 1f * Time.fixedDeltaTime;
                    background.color = _Color;
                }
                else if (v2_Scale.x < 0.75f && _Color.a < 1f)
                {
                    _Color.a += 1.5f * Time.fixedDeltaTime;
                    background.color = _Color;
                }
                else if (v2_Scale.x >= 1f && _Color.a > 0f)
                {
                    _Color.a -= 1f * Time.fixedDeltaTime;
                    background.color = _Color;
                }
                yield return Coroutine.FixedUpdate;
            }

            v2_Scale = Vector2.zero;
            background.transform.localScale = v2_Scale;
            yield return Coroutine.FixedUpdate;
        }
    }

    /// <summary>
    /// Also called at the end of the fade-out.
    /// </summary>
    public void DestroyTarget()
    {
        Destroy(gameObject);
    }
}
