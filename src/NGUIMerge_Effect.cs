/*
 * Plays the merge overlay. Start places the OK button according to whether a result card exists,
 * fades the overlay in while lowering the music and hiding the status bar, puts the first two
 * entries of _CardArray on the two card widgets and starts a timed sequence. That sequence plays
 * the flick sound and tween group 0 forward, shows the card backs, reverses the tween, plays group
 * 1 and the slide sound, and then hands _ResultCard to the effect container and hides both
 * widgets. ShowOKButton fades the OK button in later; OKButton or CancelEffect fade the overlay
 * out, restore the music and status bar, and destroy the object.
 */
using System.Collections;
using UnityEngine;

public class NGUIMerge_Effect : MonoBehaviour
{
    /// <summary>
    /// Must hold at least two cards by the time Start runs, because Start reads indices 0 and 1.
    /// </summary>
    public Card[] _CardArray;
    public Card _ResultCard;

    private bool _isActive;

    // \ Object References
    private UIWidget _Widget;

    private UIWidget _OkWidget;

    private NGUIMerge_Effect_CardEffectContainer _EffectContainer;

    private NGUIMerge_Effect_ResultInfoContainer _InfoContainer;

    private UIPlayTween ngui_PlayTween;

    private NGUI_Card[] _NGUICardArray = new NGUI_Card[2];


    private void Awake()
    {
        _Widget = GetComponent<UIWidget>();

        _OkWidget = transform.Find("ok_Button").GetComponent<UIWidget>();

        _NGUICardArray[0] = transform.Find("cardPack_Container/card1_Widget").GetComponent<NGUI_Card>();
        _NGUICardArray[1] = transform.Find("cardPack_Container/card2_Widget").GetComponent<NGUI_Card>();

        _EffectContainer = transform.Find("cardPack_Container/cardEffect_Container").GetComponent<NGUIMerge_Effect_CardEffectContainer>();

        _InfoContainer = transform.Find("resultInfo_Container").GetComponent<NGUIMerge_Effect_ResultInfoContainer>();

        ngui_PlayTween = GetComponent<UIPlayTween>();
    }

    private void Start()
    {
        if (_ResultCard != null)
        {
            // With a result card the OK button sits to the right; without one it is centred lower
            // down.
            _OkWidget.transform.localPosition = new Vector2(375f, -150f);
        }

        else
        {
            _OkWidget.transform.localPosition = new Vector2(0f, -260f);
        }

        // The OK button starts invisible, and OKButton ignores clicks until its alpha is above 0.
        _OkWidget.alpha = 0f;

        _Widget.alpha = 0f;
        StartCoroutine(FadeEffect(true));
        
        for (int i = 0; i < _NGUICardArray.Length; i++)
        {
            _NGUICardArray[i].Card = _CardArray[i];
        }

        StartCoroutine(StartCardEffects());
    }


    public void OKButton()
    {
        // _isActive becomes false once the fade-out starts, so a second click does nothing.
        if (_isActive && _OkWidget.alpha > 0f)
        {
            if (TitleManager._firstPlay)
            {
                Util.OtherNGUI.TutorialPopUp(GameObject.Find("popUp_Panel"));
            }

            StartCoroutine(FadeEffect(false));
        }
    }


    public void ShowDescription(Card card)
    {
        _InfoContainer.ShowDescription(card);
    }

    private IEnumerator StartCardEffects()
    {
        yield return Coroutine.HalfSecond;

        AudioManager.Instance.PlayClip(Lib.Aud._mergeCardFlickIndex, Lib.Aud._mergeCardFlick);

        ngui_PlayTween.tweenGroup = 0;
        ngui_PlayTween.Play(true);

        yield return Coroutine.TenthASecond;
        yield return Coroutine.TenthASecond;

        for (int i = 0; i < _NGUICardArray.Length; i++)
        {
            // The backs are swapped in after group 0 has played forward and before it is reversed.
            _NGUICardArray[i].ShowBack();
        }

        ngui_PlayTween.tweenGroup = 0;
        ngui_PlayTween.Play(false);

        yield return Coroutine.TenthASecond;
        yield return Coroutine.TenthASecond;

        ngui_PlayTween.tweenGroup = 1;
        ngui_PlayTween.Play(true);


        for (int i = 0; i < 3; i++)
        {
            yield return Coroutine.TenthASecond;
        }

        AudioManager.Instance.PlayClip(Lib.Aud._mergeCardSlideIndex, Lib.Aud._mergeCardSlide);

        yield return Coroutine.TenthASecond;

        _EffectContainer.Effect(_ResultCard);

        // The two source card widgets are hidden only after the result effect has been started.
        for (int i = 0; i < _NGUICardArray.Length; i++)
        {
            _NGUICardArray[i].Hide();
        }
    }

    private IEnumerator FadeEffect(bool isIn)
    {
        if (isIn)
        {
            _isActive = true;
            // The music stays at 0.1 while the overlay is open, and the fade-out sets it back to
            // Lib.Aud._bgm.
            AudioManager.Instance.ChangeBGMVolume(0.1f);
	        NGUIStatus_StatusBar._isVisible = false;

            while (_Widget.alpha < 1f && _isActive)
            {
                _Widget.alpha += 5f * Time.deltaTime;
                yield return 0;
            }
        }

        else
        {
	        _isActive = false;
	        AudioManager.Instance.ChangeBGMVolume(Lib.Aud._bgm);
			NGUIStatus_StatusBar._isVisible = true;
	        
            // The !_isActive check stops the fade-out if a fade-in starts during it.
            while (_Widget.alpha > 0f && !_isActive)
            {
                _Widget.alpha -= 5f * Time.deltaTime;
                yield return 0;
            }

            Destroy(gameObject);
        }
    }

   
    public void ShowOKButton(float waitTime)
    {
        StartCoroutine(FadeInOKButton(waitTime));
    }

    private IEnumerator FadeInOKButton(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        if (TitleManager._firstPlay)
        {
            // On first play the story text runs alongside the OK fade-in; it does not block it.
            StartCoroutine(TutorialPopUp());
        }

        while (_OkWidget.alpha < 1f)
        {
            // The OK button fades at 1 per second, slower than the overlay's 5; the alpha is then
            // set to exactly 1 to remove any overshoot.
            _OkWidget.alpha += Time.deltaTime;
            yield return 0;
        }

        _OkWidget.alpha = 1f;
    }

    private IEnumerator TutorialPopUp()
    {
        NGUIPopUp_StoryText _StoryText = Util.GameNGUI.StoryText(GameObject.Find("popUp_Panel"), 1.5f);
        _StoryText.SetText(40833);

        yield return 0;

        // The coroutine waits one frame, then checks _isActive on the story text every frame and
        // opens the tutorial popup once it turns false.
        yield return new WaitWhile(() => _StoryText._isActive);

        Util.OtherNGUI.TutorialPopUp(GameObject.Find("popUp_Panel"));
    }

    /// <summary>
    /// Unlike OKButton, this fades out without checking _isActive or the OK alpha, and it opens no
    /// tutorial popup.
    /// </summary>
    public void CancelEffect()
    {
        StartCoroutine(FadeEffect(false));
    }
}
