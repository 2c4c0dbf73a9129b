/*
 * Plays the merge reveal animation on one card slot and hands the result to the NGUIMerge_Effect
 * two levels up the hierarchy. Effect shows the card back and starts four coroutines at once. Each
 * coroutine sets its own timing with its own waits: the behind light fades in, the sprites shake,
 * the crack appears, and LastEffect floods the slot with the front light before it branches on
 * whether a card came back. All four write to the same sprites, and Shake also uses the
 * _shakeAmount field. In the fail branch LastEffect shows the fail text, and in the success branch
 * it shows the card description and the success text.
 */
using UnityEngine;
using System.Collections;

public class NGUIMerge_Effect_CardEffectContainer : MonoBehaviour
{
    private UISprite _LightBehindSprite;
    private UISprite _CardBackSprite;
    private UISprite _CrackSprite;
    private UISprite _LightFrontSprite;
    private UISprite _ResultSprite;

    private NGUIMerge_Effect _Merge;
    /// <summary>
    /// Radius of the random shake offset, kept between calls; it climbs to at most 20 and then
    /// decays until it is zero or just below.
    /// </summary>
    private float _shakeAmount;

    private void Awake()
    {
        // Children are found by exact name, so a renamed child makes Find return null and the
        // GetComponent call throws.
        _LightBehindSprite = transform.Find("lightBehind_Sprite").GetComponent<UISprite>();
        _CardBackSprite = transform.Find("cardBack_Sprite").GetComponent<UISprite>();
        _CrackSprite = transform.Find("cardCrack_Sprite").GetComponent<UISprite>();
        _LightFrontSprite = transform.Find("lightFront_Sprite").GetComponent<UISprite>();
        _ResultSprite = transform.Find("resultLogo_Sprite").GetComponent<UISprite>();

        // Grandparent lookup: this object must sit exactly two levels below the NGUIMerge_Effect,
        // or _Merge is null when LastEffect calls it.
        _Merge = transform.parent.parent.GetComponent<NGUIMerge_Effect>();
    }

    private void Start()
    {
        // Every layer starts invisible, so nothing shows until Effect raises alphas.
        _LightBehindSprite.alpha = 0f;
        _CardBackSprite.alpha = 0f;
        _CrackSprite.alpha = 0f;
        _LightFrontSprite.alpha = 0f;
        _ResultSprite.alpha = 0f;
    }

    public void Effect(Card card)
    {
        _CardBackSprite.alpha = 1f;

        // These coroutines run in parallel on this object, and their order comes only from their
        // own initial waits.
        StartCoroutine(LightEffect(true));
        StartCoroutine(Shake());
        StartCoroutine(Crack());
        StartCoroutine(LastEffect(card));
    }

    private IEnumerator Shake()
    {
        AudioManager.Instance.PlayClip(Lib.Aud._mergeTrembleIndex);

        for (int i = 0; i < 3; ++i)
            yield return Coroutine.TenthASecond;

        float _time = 3f;
        Vector2 _ShakePos;

        // The first phase lasts 3 seconds of frame time, and the radius grows 7.5 per second up to
        // a cap of 20. Starting from 0, the radius reaches 20 after about 2.67 s (20 / 7.5) and
        // holds there.
        while (_time > 0)
        {
            _ShakePos = Random.insideUnitCircle * _shakeAmount;

            // All four layers get the same offset, so they shake as one card.
            _CardBackSprite.transform.localPosition = _ShakePos;
            _CrackSprite.transform.localPosition = _ShakePos;
            _LightBehindSprite.transform.localPosition = _ShakePos;
            _LightFrontSprite.transform.localPosition = _ShakePos;
            _shakeAmount = Mathf.Clamp(_shakeAmount + 7.5f * Time.deltaTime, 0f, 20f);

            _time -= Time.deltaTime;
            yield return 0;
        }
        // The second phase shrinks the radius at 10 per second, so a full radius of 20 settles in
        // about 2 s.
        while (_shakeAmount > 0)
        {
            _ShakePos = Random.insideUnitCircle * _shakeAmount;

            _CardBackSprite.transform.localPosition = _ShakePos;
            _CrackSprite.transform.localPosition = _ShakePos;
            _LightBehindSprite.transform.localPosition = _ShakePos;
            _LightFrontSprite.transform.localPosition = _ShakePos;
            _shakeAmount -= 10f * Time.deltaTime;

            yield return 0;
        }
        // The loop leaves the last random offset in place, so the layers are snapped back to
        // centre here.
        _CardBackSprite.transform.localPosition = Vector2.zero;
        _CrackSprite.transform.localPosition = Vector2.zero;
        _LightBehindSprite.transform.localPosition = Vector2.zero;
        _LightFrontSprite.transform.localPosition = Vector2.zero;
    }

    private IEnumerator LastEffect(Card card)
    {
        yield return Coroutine.ThreeSeconds;
        yield return Coroutine.HalfSecond;

        Vector2 _Scale = _LightFrontSprite.transform.localScale;

        // Alpha rises 2.5 per second, about 0.4 s from 0, while the scale grows 0.2 per second,
        // about 0.08 over the fade.
        while (_LightFrontSprite.alpha < 1f)
        {
            _LightFrontSprite.alpha += 2.5f * Time.deltaTime;
            _Scale.x += 0.2f * Time.deltaTime;
            _Scale.y += 0.2f * Time.deltaTime;

            _LightFrontSprite.transform.localScale = _Scale;
            yield return 0;
        }
        // The card back and crack are hidden only once the front light is fully opaque over them.
        _CardBackSprite.alpha = 0f;
        _CrackSprite.alpha = 0f;

        yield return Coroutine.HalfSecond;
        yield return Coroutine.QuarterSecond;

        // A null card is the failed-merge case, and any other card is the success case.
        if (card == null)
        {
            _Merge.ShowOKButton(0.5f);
            StartCoroutine(LightEffect(false));
            AudioManager.Instance.PlayClip(Lib.Aud._mergeDissolveIndex);

            transform.Find("failed_Particle").GetComponent<ParticleSystem>().Play();

            // In the fail branch the front light drains at 5 per second, about 0.2 s, while still
            // swelling slowly; the fail text follows.
            while (_LightFrontSprite.alpha > 0f)
            {
                _LightFrontSprite.alpha -= 5f * Time.deltaTime;
                _Scale.x += 0.05f * Time.deltaTime;
                _Scale.y += 0.05f * Time.deltaTime;

                _LightFrontSprite.transform.localScale = _Scale;
                yield return 0;
            }
            StartCoroutine(SuccessMark(false));
        }
        else
        {
            _Merge.ShowDescription(card);
            _Merge.ShowOKButton(2.2f);
            AudioManager.Instance.PlayClip(Lib.Aud._mergeSuccessIndex);

            _LightFrontSprite.alpha = 0f;
            // The success branch restarts the front light from transparent at a fixed scale of
            // 1458 by 820. It flashes in at 10 per second, about 0.1 s, and fades out at 1 per
            // second, about 1 s.
            _Scale.x = 1458f;
            _Scale.y = 820f;
            _LightFrontSprite.transform.localScale = _Scale;

            while (_LightFrontSprite.alpha < 1f)
            {
                _LightFrontSprite.alpha += 10f * Time.deltaTime;
                yield return 0;
            }
            StartCoroutine(LightEffect(false));

            while (_LightFrontSprite.alpha > 0f)
            {
                _LightFrontSprite.alpha -= 1f * Time.deltaTime;
                yield return 0;
            }

            yield return Coroutine.OneSecond;

            StartCoroutine(SuccessMark(true));
        }
    }

    private IEnumerator LightEffect(bool isVisible)
    {
        if (isVisible)
        {
            // The behind light starts at 0.75 scale and grows 0.75 per second while alpha rises 3
            // per second. After about 0.33 s the scale is near 1, then it is snapped to exactly
            // one and alpha to 1 to remove frame overshoot.
            Vector2 _Scale = new Vector2(0.75f, 0.75f);
            _LightBehindSprite.transform.localScale = _Scale;

            while (_LightBehindSprite.alpha < 1f)
            {
                _LightBehindSprite.alpha += 3f * Time.deltaTime;
                _Scale.x += 0.75f * Time.deltaTime;
                _Scale.y += 0.75f * Time.deltaTime;

                _LightBehindSprite.transform.localScale = _Scale;
                yield return 0;
            }
            _LightBehindSprite.transform.localScale = Vector2.one;
            _LightBehindSprite.alpha = 1f;
        }
        else
        {
            // Hiding is instant, with no fade.
            _LightBehindSprite.alpha = 0f;
        }
    }
    private IEnumerator Crack()
    {
        yield return Coroutine.OneSecond;
        yield return Coroutine.OneSecond;

        // The crack fades in at 10 per second. It then swaps to two more crack sprites, each after
        // a wait and with its own sound.
        while (_CrackSprite.alpha < 1f)
        {
            _CrackSprite.alpha += 10f * Time.deltaTime;
            yield return 0;
        }
        AudioManager.Instance.PlayClip(Lib.Aud._mergeCrack00Index, Lib.Aud._mergeCrack00);

        yield return Coroutine.HalfSecond;
        AudioManager.Instance.PlayClip(Lib.Aud._mergeCrack01Index, Lib.Aud._mergeCrack01);
        _CrackSprite.spriteName = "merge_cardCrack_01";

        yield return Coroutine.HalfSecond;
        AudioManager.Instance.PlayClip(Lib.Aud._mergeCrack02Index);
        _CrackSprite.spriteName = "merge_cardCrack_02";
    }
    private IEnumerator SuccessMark(bool isSuccess)
    {
        if (isSuccess)
        {
            // On success the scale and alpha tweens play forward, and after a wait the alpha tween
            // is shortened to 0.3 s and reversed so the text fades out. On failure only the alpha
            // tween plays, over 0.5 s, so the fail text stays on screen.
            _ResultSprite.spriteName = "merge_successText";

            TweenScale _TweenScale = _ResultSprite.GetComponent<TweenScale>();
            TweenAlpha _TweenAlpha = _ResultSprite.GetComponent<TweenAlpha>();

            _TweenScale.PlayForward();
            _TweenAlpha.PlayForward();

            AudioManager.Instance.PlayClip(Lib.Aud._cardGetIndex, Lib.Aud._cardGet);
            yield return Coroutine.OneSecond;

            _TweenAlpha.duration = 0.3f;
            _TweenAlpha.PlayReverse();
        }
        else
        {
            _ResultSprite.spriteName = "merge_failText";

            TweenAlpha _TweenAlpha = _ResultSprite.GetComponent<TweenAlpha>();
            _TweenAlpha.duration = 0.5f;
            _TweenAlpha.PlayForward();

            AudioManager.Instance.PlayClip(Lib.Aud._mergeFailIndex);
        }
    }
}
