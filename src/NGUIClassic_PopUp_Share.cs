/*
 * Runs the screenshot-share popup: a flash sprite, an optional card display, a screen capture
 * handed to the share helper, and a fade-out that destroys the popup. The caller sequences these
 * itself: flash in, flash out, ShareScreen, then FadeEffect(false).
 */
using System;
using System.Collections;
using UnityEngine;
using Lib;

public class NGUIClassic_PopUp_Share : MonoBehaviour
{
    private bool _isActive;
    private UIWidget _Widget;
    private Collider _Collider;
    private UIWidget _ShareWidget;
    private UISprite _FlashSprite;

    //< Awake, Start
    private void Awake()
    {
        _Widget = GetComponent<UIWidget>();
        _Collider = GetComponent<Collider>();
        _ShareWidget = transform.Find("share_Widget").GetComponent<UIWidget>();
        _FlashSprite = transform.Find("flash_Sprite").GetComponent<UISprite>();
    }
    private void Start()
    {
        _FlashSprite.alpha = 0f;
        _ShareWidget.alpha = 0f;
    }

    //< Custom method
    public IEnumerator FlashEffect(bool isIn)
    {
        if (isIn)
        {
            // Fades in at 10 alpha per second, about 0.1 s, and out at 2.5, about 0.4 s, so the
            // flash appears fast and clears slowly.
            while (_FlashSprite.alpha < 1f)
            {
                _FlashSprite.alpha += 10f * Time.deltaTime;
                yield return null;
            }
        }
        else
        {
            while (_FlashSprite.alpha > 0f)
            {
                _FlashSprite.alpha -= 2.5f * Time.deltaTime;
                yield return null;
            }
        }
    }
    public void ShowScreen()
    {
        // Puts SelectManager's current card into the share card view and makes the share widget
        // visible.
        transform.Find("share_Widget/card_Container/card_Container").GetComponent<NGUI_Card>().Card = SelectManager._Card;
        _ShareWidget.alpha = 1f;
    }
    public IEnumerator ShareScreen()
    {
        // Reading screen pixels needs the frame to have finished rendering, so the capture waits
        // for end of frame.
        yield return new WaitForEndOfFrame();
        Texture2D _Texture = CameraRenderMethods.ScreenShotReadPixel();
        yield return Coroutine.HalfSecond;
        Util.Other.ShareTexture(_Texture, String.Empty);
        yield return null;
    }
    public void FadeEffect(bool isIn)
    {
        // Starts the fade on this popup itself, so callers need not start a coroutine; the
        // fade-out ends with Destroy.
        StartCoroutine(FadeEffectSequence(isIn));
    }
    private IEnumerator FadeEffectSequence(bool isIn)
    {
        if (isIn)
        {
            _isActive = true;
            _Collider.enabled = true;
            while (_Widget.alpha < 1f && _isActive)
            {
                _Widget.alpha += 3f * Time.deltaTime;
                yield return null;
            }
        }
        else
        {
            _isActive = false;
            _Collider.enabled = false;
            while (_Widget.alpha > 0f && !_isActive)
            {
                _Widget.alpha -= 3f * Time.deltaTime;
                yield return null;
            }
            Destroy(this.gameObject);
        }
    }
}
