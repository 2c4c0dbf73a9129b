/*
 * Covers scene changes with a full-screen widget: a Load method fades the widget in, starts an
 * asynchronous load of the scene by build index, and lets the scene activate once loading nears
 * completion. The static _isLoading and _isWhite flags outlive the scene, so the instance in the
 * new scene reads them in Start, clears the loading flag and fades out from the colour the last
 * load used. Only one load runs at a time, since every sequence does nothing while _isLoading is
 * set.
 */
using System.Collections;
using UnityEngine;

public class NGUILoad_SceneLoad : MonoBehaviour
{
    /// <summary>
    /// Static so a second instance or a second call cannot start another load until Start in the
    /// next scene clears it.
    /// </summary>
    private static bool _isLoading = false;
    /// <summary>
    /// Remembers the last background colour across the scene change; the bar load leaves it as it
    /// was.
    /// </summary>
    private static bool _isWhite = true;

    // Async
    private AsyncOperation _Async;

    // Background
    private UIWidget _Widget;
    private UISprite _BackgroundSprite;

    // Loading Bar
    private UISprite _OuterSprite;
    private UISprite _InnerSprite;

    // LoadLabel
    private NGUILabel_Localization _LoadLabel;

    #region [Awake]
    private void Awake()
    {
        _Widget = GetComponent<UIWidget>();
        _BackgroundSprite = transform.Find("sceneLoad_Background").GetComponent<UISprite>();

        _OuterSprite = transform.Find("loading_Container/outerPart_Sprite").GetComponent<UISprite>();
        _InnerSprite = transform.Find("loading_Container/innerPart_Sprite").GetComponent<UISprite>();

        _LoadLabel = transform.Find("loading_Container/tip_Label").GetComponent<NGUILabel_Localization>();
    }
    #endregion

    #region [Start]
    IEnumerator Start()
    {
        _isLoading = false;

        if (_isWhite)
        {
            _BackgroundSprite.color = Color.white;
        }
        else
        {
            _BackgroundSprite.color = new Color(0.2f, 0.2f, 0.2f);
        }

        _OuterSprite.alpha = 0;
        _InnerSprite.alpha = 0;
        _LoadLabel.alpha = 0;

        _Widget.alpha = 1;

        // A dark cover clears at 10 alpha per second, about 0.1 s; a white one at 1 per second,
        // about 1 s. The loop stops if a new load begins.
        while (_Widget.alpha > 0 && !_isLoading)
        {
            if (!_isWhite)
            {
                _Widget.alpha -= 10f * Time.deltaTime;
            }
            else
            {
                _Widget.alpha -= 1f * Time.deltaTime;
            }
            yield return 0;
        }
        // Snaps to zero because the last frame step can overshoot below it.
        _Widget.alpha = 0;
    }
    #endregion

    #region [Load]
    public void LoadWithBlack(int nextSceneIndex)
    {
        _isWhite = false;
        _BackgroundSprite.color = new Color(0.2f, 0.2f, 0.2f);

        StartCoroutine(LoadWithBlackSequence(nextSceneIndex));
    }

    IEnumerator LoadWithBlackSequence(int nextSceneIndex)
    {
        if (!_isLoading)
        {
            _isLoading = true;

            _Async = Util.Other.AsyncScene(nextSceneIndex);

            while (_Widget.alpha < 1)
            {
                _Widget.alpha += 10f * Time.deltaTime;
                yield return 0;
            }

            // Unity holds a load whose activation is disallowed at progress 0.9, so this waits for
            // that point and then allows the scene to switch.
            while (_Async.progress < 0.9f)
            {
                yield return 0;
            }
            _Async.allowSceneActivation = true;
        }
    }

    public void LoadWithWhite(int nextSceneIndex)
    {
        _isWhite = true;
        _BackgroundSprite.color = Color.white;

        StartCoroutine(LoadWithWhiteSequence(nextSceneIndex));
    }

    IEnumerator LoadWithWhiteSequence(int nextSceneIndex)
    {
        if (!_isLoading)
        {
            _isLoading = true;

            _Async = Util.Other.AsyncScene(nextSceneIndex);

            while (_Widget.alpha < 1)
            {
                _Widget.alpha += 10f * Time.deltaTime;
                yield return 0;
            }

            while (_Async.progress < 0.9f)
            {
                yield return 0;
            }
            _Async.allowSceneActivation = true;
        }
    }

    public void LoadWithBar(int nextSceneIndex)
    {
        StartCoroutine(LoadWithBarSequence(nextSceneIndex, 2f));
    }

    public void LoadWithBar(int nextSceneIndex, float delay)
    {
        StartCoroutine(LoadWithBarSequence(nextSceneIndex, delay));
    }

    IEnumerator LoadWithBarSequence(int nextSceneIndex, float delay)
    {
        if (!_isLoading)
        {
            _isLoading = true;

            _Async = Util.Other.AsyncScene(nextSceneIndex);

            _OuterSprite.alpha = 1;
            _InnerSprite.alpha = 1;

            _InnerSprite.fillAmount = 0;

            _LoadLabel.alpha = 1;
            // Random.Range with int bounds excludes the maximum, so one of 46 tip entries from
            // 50500 to 50545 is shown.
            _LoadLabel.SetTextNo(Random.Range(50500, 50546));

            while (_Widget.alpha < 1)
            {
                _Widget.alpha += 10f * Time.deltaTime;
                yield return 0;
            }

            MemoryAllocation();

            while (_InnerSprite.fillAmount < 1)
            {
                // The bar fills at 1/delay per second, so it takes delay seconds: 2 s for the
                // one-argument overload.
                _InnerSprite.fillAmount += 1 / delay * Time.deltaTime;
                yield return 0;
            }

            while (_Async.progress < 0.9f)
            {
                yield return 0;
            }
            _Async.allowSceneActivation = true;
        }
    }

    /// <summary>
    /// Allocates 1024 arrays of 1024 bytes, about 1 MiB, and then drops every reference to them.
    /// </summary>
    private void MemoryAllocation()
    {
        object[] array = new object[1024];

        for (int i = 0; i < 1024; i++)
        {
            array[i] = new byte[1024];
        }
        array = null;
    }
    #endregion
}
