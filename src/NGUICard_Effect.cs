/*
 * Runs the full-screen card opening effect. It fades itself in on Start, then, on a pack click or
 * a retry, gives one drawn card to each pack container in order, pausing after each. When the last
 * container finishes, it calls FadeButtons and Description. Those reveal the OK and retry buttons
 * and clear _isEffectActive, which re-enables clicks and card popups. _isEffectActive stops two
 * runs from overlapping, while _isActive marks the overlay as shown. Fading out restores the music
 * and status bar, then destroys the whole object.
 */
using System.Collections;
using UnityEngine;

public class NGUICard_Effect : MonoBehaviour
{
    /// <summary>
    /// Card i goes to pack container i, so this array must not be longer than the number of
    /// containers.
    /// </summary>
    public Card[] _CardArray;

    public bool _isActive;
    /// <summary>
    /// Set by a pack click or a retry, and cleared only once the buttons have fully faded in.
    /// </summary>
    public bool _isEffectActive;

    private UIWidget _Widget;
    private UIWidget _OkWidget;
    private UIWidget _RetryWidget;
    private TweenAlpha _StartTweenAlpha;

    private NGUICard_Effect_CardPackContainer[] _CardPackArray;
    private NGUICard_Effect_ResultContainer _Result;

    private void Awake()
    {
        _Widget = GetComponent<UIWidget>();
        _StartTweenAlpha = transform.Find("effectStart_Label").GetComponent<TweenAlpha>();
        _OkWidget = transform.Find("ok_Button").GetComponent<UIWidget>();
        _RetryWidget = transform.Find("retry_Button").GetComponent<UIWidget>();

        GameObject _CardPacks = transform.Find("cardPacks_Button").gameObject;
        
        _CardPackArray = new NGUICard_Effect_CardPackContainer[_CardPacks.transform.childCount];

        // Containers are taken in child order under cardPacks_Button, so the first and last
        // children get the first and last flags.
        for (int i = 0; i < _CardPackArray.Length; i++)
        {
            _CardPackArray[i] = _CardPacks.transform.GetChild(i).GetComponent<NGUICard_Effect_CardPackContainer>();

            if (i == 0)
            {
                _CardPackArray[i]._isFirst = true;
            }
            if (i == _CardPackArray.Length - 1)
            {
                _CardPackArray[i]._isLast = true;
            }
        }
        // With a single child, that one container is first, last and single all at once.
        if (_CardPackArray.Length == 1)
        {
            _CardPackArray[0]._isSingle = true;
        }
    }

    private void Start()
    {
        // The buttons and the overlay start invisible, so the fade-in begins from zero.
        _OkWidget.alpha = 0f;
        _RetryWidget.alpha = 0f;

        _Widget.alpha = 0f;

        StartCoroutine(FadeEffect(true));
    }

    #region # 카드팩 이펙트 #
    public void CardPacksButton()
    {
        if (!_isEffectActive)
        {
            _isEffectActive = true;

            _StartTweenAlpha.PlayForward();

            StartCoroutine(StartCardEffects());
        }
    }
    #endregion

    #region # 카드 다시 뽑기 이펙트 #
    public void Retry()
    {
        if (!_isEffectActive)
        {
            _isEffectActive = true;
            StartCoroutine(AnotherCardEffects());
        }
    }
    #endregion

    #region # 코루틴들 #
    private IEnumerator StartCardEffects()
    {
        // Container i receives card i and starts its pack tweens, with a pause after each so the
        // packs open one after another.
        for (int i = 0; i < _CardArray.Length; i++)
        {
            _CardPackArray[i]._Card = _CardArray[i];
            _CardPackArray[i].PackEffect();

            yield return Coroutine.TenthASecond;
        }
    }

    private IEnumerator AnotherCardEffects()
    {
        // A retry hides the single-card description and fades the buttons out. It then calls
        // ShowResult directly, skipping the pack-opening tweens.
        Description(null);
        FadeButtons(false);

        for (int i = 0; i < _CardArray.Length; i++)
        {
            _CardPackArray[i]._Card = _CardArray[i];
            _CardPackArray[i].ShowResult();

            yield return Coroutine.TenthASecond;
        }
    }
    #endregion

    #region # 확인 버튼 클릭 #
    public void OKButton()
    {
        if (_isActive)
        {
            // OK works only once the button has begun fading in, so it cannot close the overlay
            // while cards are still being revealed.
            if (_OkWidget.alpha > 0f)
            {
                StartCoroutine(FadeEffect(false));
            }
        }
    }
    #endregion

    #region # 다시 뽑기 버튼 클릭 #
    public void RetryButton()
    {
        CardManager.Instance.Repick();
    }
    #endregion

    #region # 화면 어둡게 하기 #
    private IEnumerator FadeEffect(bool isIn)
    {
        // Alpha changes by 5 per second, so a full fade takes about 0.2 seconds. Each loop also
        // checks _isActive, so a fade in the opposite direction stops the running one.
        if (isIn)
        {
            _isActive = true;
            // Music is lowered to 0.1 while the overlay is shown, and restored to the stored
            // volume on the way out.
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

            while (_Widget.alpha > 0f && !_isActive)
            {
                _Widget.alpha -= 5f * Time.deltaTime;
                yield return 0;
            }
            // Fading out always ends by destroying this object, so any later reopening needs a new
            // instance.
            Destroy(gameObject);
        }
    }
    #endregion

    #region # 버튼 보이기 & 숨기기 #
    public void FadeButtons(bool isIn)
    {
        StartCoroutine(FadeButtonsSequence(isIn));
    }
    private IEnumerator FadeButtonsSequence(bool isIn)
    {
        if (isIn)
        {
            // On a first play, the tutorial story runs alongside the button fade.
            if (TitleManager._firstPlay)
            {
                StartCoroutine(TutorialStart());
            }
            while (_OkWidget.alpha < 1f || _RetryWidget.alpha < 1f)
            {
                _OkWidget.alpha += 5f * Time.deltaTime;
                _RetryWidget.alpha += 5f * Time.deltaTime;

                yield return 0;
            }
            // Both alphas are snapped to exactly 1 because the last step can overshoot. Only then
            // are clicks allowed again.
            _OkWidget.alpha = 1f;
            _RetryWidget.alpha = 1f;

            _isEffectActive = false;
        }
        else
        {
            while (_OkWidget.alpha > 0f || _RetryWidget.alpha > 0f)
            {
                _OkWidget.alpha -= 5f * Time.deltaTime;
                _RetryWidget.alpha -= 5f * Time.deltaTime;

                yield return 0;
            }
            _OkWidget.alpha = 0f;
            _RetryWidget.alpha = 0f;
        }
    }
    #endregion

    public void Description(Card card)
    {
        // Only acts when exactly one card was drawn. A null card hides the result panel, which is
        // found on first use.
        if (_CardArray.Length == 1)
        {
            if (!_Result)
            {
                _Result = transform.Find("result_Container").GetComponent<NGUICard_Effect_ResultContainer>();
            }
            if (card != null)
            {
                _Result.ShowDescription(card);
            }
            else
            {
                _Result.HideResult();
            }
        }
    }

    private IEnumerator TutorialStart()
    {
        NGUIPopUp_StoryText _StoryText = Util.GameNGUI.StoryText(GameObject.Find("popUp_Panel"), 0.8f);
        _StoryText.SetText(40831);

        // Yields one frame before polling the story popup's _isActive, then shows the tutorial
        // popup once the story closes.
        yield return 0;
        yield return new WaitWhile(() => _StoryText._isActive);

        Util.OtherNGUI.TutorialPopUp(GameObject.Find("popUp_Panel"));
    }

    /// <summary>
    /// Fades out and destroys the overlay whatever state the effect is in.
    /// </summary>
    public void CancelEffect()
    {
        StartCoroutine(FadeEffect(false));
    }
}
