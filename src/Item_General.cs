/*
 * Base behaviour for a pickup that registers itself with the item manager, fades in, stays for a
 * countdown, then fades out and removes itself. Awake adds it to _ActiveItemList and moves it
 * under _ItemContainer. Start then launches four coroutines that run side by side: a pulsing scale
 * on the main sprite, two expanding background rings offset by a delay, and the Appear lifecycle.
 * _enabledTime is the shared countdown, and Update or a wall contact can zero it early. _isVisible
 * is the flag Appear clears to end the ring loops, and subclasses use _isActive so their pickup
 * reaction fires once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Item_General : MonoBehaviour
{
    [HideInInspector]
    public bool _isPulled = false;
    [HideInInspector]
    public Rigidbody2D _Rigidbody;
    [HideInInspector]
    public float _enabledTime = Lib.Bal._itemEnableTime;
    protected bool _isActive = true;

    private SpriteRenderer _Renderer;
    /// <summary>
    /// Cleared by Appear when the countdown ends; after that, each BackgroundEffect loop stops once
    /// its current ring finishes.
    /// </summary>
    private bool _isVisible = true;

    private void Awake()
    {
        _Rigidbody = GetComponent<Rigidbody2D>();
        _Renderer = transform.Find("item2D_Sprite").GetComponent<SpriteRenderer>();

        // Registration pairs with the Remove in ItemDestroy, so removal from the scene should go
        // through that method.
        GameManager.Instance._ItemManager._ActiveItemList.Add(this);
        transform.parent = GameManager.Instance._ItemManager._ItemContainer.transform;
    }

    private void Start()
    {
        StartCoroutine(ItemRendererEffect());
        StartCoroutine(BackgroundEffect(transform.Find("item2DBackground00_Sprite").GetComponent<SpriteRenderer>(), false));
        StartCoroutine(BackgroundEffect(transform.Find("item2DBackground01_Sprite").GetComponent<SpriteRenderer>(), true));
        StartCoroutine(Appear());
    }

    private void Update()
    {
        // In the challenge and tutorial play scenes, being outside a mission ends every item's
        // countdown; other scenes are unaffected.
        switch (SceneManager.GetActiveScene().buildIndex)
        {
            case Lib.Scn._05ChallengePlay:
                if (!ChallengeManager_Mission.InMission) _enabledTime = 0f;
                break;
            case Lib.Scn._11TutorialPlay:
                if (!TutorialManager_Mission.InMission) _enabledTime = 0f;
                break;
        }
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.CompareTag("Wall"))
        {
            // Touching a wall skips the remaining lifetime, so the fade-out starts right away.
            _enabledTime = 0f;
        }
    }

    private IEnumerator Appear()
    {
        Color _Color = _Renderer.color;

        // Fade-in raises alpha by deltaTime per step, so it lasts about one second, e.g. 60 steps
        // at a deltaTime of 1/60.
        _Color.a = 0f;
        while (_Color.a < 1f)
        {
            _Color.a += Time.deltaTime * 1f;
            _Renderer.color = _Color;
            yield return Coroutine.WaitPause;
        }

        while (_enabledTime > 0f)
        {
            _enabledTime -= Time.deltaTime;
            yield return Coroutine.WaitPause;
        }

        _isVisible = false;

        // A pulled item dims to 0.3 and the coroutine ends without calling ItemDestroy, so the
        // item stays registered.
        if (_isPulled)
        {
            while (_Color.a > 0.3f)
            {
                _Color.a -= Time.deltaTime * 1f;
                _Renderer.color = _Color;
                yield return Coroutine.WaitPause;
            }
        }
        else
        {
            while (_Color.a > 0f)
            {
                _Color.a -= Time.deltaTime * 1f;
                _Renderer.color = _Color;

                // Being pulled partway through the fade-out stops it at 0.3 alpha; yield break
                // then skips ItemDestroy.
                if (_isPulled)
                {
                    while (_Color.a > 0.3f)
                    {
                        _Color.a -= Time.deltaTime * 1f;
                        _Renderer.color = _Color;
                        yield return Coroutine.WaitPause;
                    }
                    yield break;
                }

                yield return Coroutine.WaitPause;
            }

            ItemDestroy();
        }
    }

    /// <summary>
    /// Endless pulse starting from the sprite's current scale: it grows at 0.5 per second until x
    /// reaches 0.75, then shrinks at 0.1 per second to 0.7. Starting from 0.7, that is about 0.1 s
    /// up and 0.5 s down.
    /// </summary>
    private IEnumerator ItemRendererEffect()
    {
        Vector2 _Scale = _Renderer.transform.localScale;

        while (true)
        {
            while (_Scale.x < 0.75f)
            {
                _Scale.x += 0.5f * Time.fixedDeltaTime;
                _Scale.y += 0.5f * Time.fixedDeltaTime;
                _Renderer.transform.localScale = _Scale;
                yield return Coroutine.FixedUpdate;
            }

            while (_Scale.x > 0.7f)
            {
                _Scale.x -= 0.1f * Time.fixedDeltaTime;
                _Scale.y -= 0.1f * Time.fixedDeltaTime;
                _Renderer.transform.localScale = _Scale;
                yield return Coroutine.FixedUpdate;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Expanding ring: scale goes from 0 to 2 at 1 per second, so each ring lasts 2 s. Alpha rises
    /// at 1.5 per second while scale is under 0.75, holds between 0.75 and 1, then falls at 1 per
    /// second to reach about 0 as scale reaches 2. Start passes waitDelay for the second ring so
    /// the two rings are staggered.
    /// </summary>
    private IEnumerator BackgroundEffect(SpriteRenderer background, bool waitDelay)
    {
        Color _Color = background.color;

        _Color.a = 0f;
        background.color = _Color;

        if (waitDelay) yield return Coroutine.OneSecond;

        Vector2 _Scale = Vector2.zero;
        background.transform.localScale = _Scale;

        while (_isVisible)
        {
            while (_Scale.x < 2f)
            {
                _Scale.x += 1f * Time.fixedDeltaTime;
                _Scale.y += 1f * Time.fixedDeltaTime;
                background.transform.localScale = _Scale;

                // Once the item is no longer visible, the current ring keeps growing to 2 and
                // fades.
                if (!_isVisible && _Color.a > 0f)
                {
                    _Color.a -= 1f * Time.fixedDeltaTime;
                    background.color = _Color;
                }
                else if (_Scale.x < 0.75f && _Color.a < 1f)
                {
                    _Color.a += 1.5f * Time.fixedDeltaTime;
                    background.color = _Color;
                }
                else if (_Scale.x >= 1f && _Color.a > 0f)
                {
                    _Color.a -= 1f * Time.fixedDeltaTime;
                    background.color = _Color;
                }
                yield return Coroutine.FixedUpdate;
            }

            _Scale = Vector2.zero;
            background.transform.localScale = _Scale;
            yield return Coroutine.FixedUpdate;
        }
    }

    public void ItemDestroy()
    {
        // Removing the item before Destroy keeps _ActiveItemList from holding an object that is
        // being destroyed.
        GameManager.Instance._ItemManager._ActiveItemList.Remove(this);
        Destroy(gameObject);
    }
}
