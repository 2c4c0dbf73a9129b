/*
 * Shows the assigned card in a child container and fades the pop-up in; a click fades it out and
 * destroys it.
 */
using System.Collections;
using UnityEngine;

public class NGUIPopUp_CardInfo : MonoBehaviour
{
    /// <summary>
    /// Must be assigned before Start, which passes it to the info container.
    /// </summary>
    public Card _Card;
    private NGUI_CardInfoContainer _CardInfo;

    // Widget
    private UIWidget _Widget;
    private Collider _Collider;

    /// <summary>
    /// Shared by both fade directions, so starting one makes a running loop of the other stop on
    /// its next frame.
    /// </summary>
    bool _isActive;
    #region [Awake]
    private void Awake()
    {
        _CardInfo = transform.Find("cardInfo_Container").GetComponent<NGUI_CardInfoContainer>();

        _Widget = GetComponent<UIWidget>();
        _Collider = GetComponent<Collider>();
    }
    #endregion

    #region [Start]
    private void Start()
    {
        _CardInfo.ShowCardInfo(_Card);

        _Widget.alpha = 0;
        StartCoroutine(FadeEffect(true));
    }
    #endregion

    #region [OnClick]
    public void OnClick()
    {
        StartCoroutine(FadeEffect(false));
    }
    #endregion

    #region [FadeEffect]
    public IEnumerator FadeEffect(bool isIn)
    {
        if (isIn)
        {
            _isActive = true;
            _Collider.enabled = true;

            while (_Widget.alpha < 1 && _isActive)
            {
                _Widget.alpha += 5 * Time.deltaTime;
                yield return 0;
            }
            yield break;
        }

        _isActive = false;
        _Collider.enabled = false;
        while (_Widget.alpha > 0 && _isActive == false)
        {
            _Widget.alpha -= 5 * Time.deltaTime;
            yield return 0;
        }

        // Reached either when alpha hits zero or when a fade-in sets the flag again; the object is
        // destroyed in both cases.
        Destroy(gameObject);
    }
    #endregion
}
