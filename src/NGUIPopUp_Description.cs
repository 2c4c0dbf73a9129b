/*
 * Shows a localized description box that fades in on Start, then fades out and destroys itself on
 * click or, with _isAutoDestruct, after waiting on Coroutine.ThreeSeconds. The creator sets the
 * text by number, moves the container, and decides through SetCollider whether clicks reach the
 * pop-up.
 */
using System.Collections;
using UnityEngine;

public class NGUIPopUp_Description : MonoBehaviour
{
    public bool _isAutoDestruct;

    private NGUILabel_Localization _DescriptionLabel;

    // Widget
    private UIWidget _Widget;
    private Collider _Collider;

    bool _isActive;

    #region [Awake]
    private void Awake()
    {
        _DescriptionLabel = transform.Find("description_Container/description_Label").GetComponent<NGUILabel_Localization>();

        _Widget = GetComponent<UIWidget>();
        _Collider = GetComponent<Collider>();
    }
    #endregion

    #region [Start]
    private void Start()
    {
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

    #region [SetData]
    public void SetText(int textNo)
    {
        _DescriptionLabel.SetTextNo(textNo);
    }

    public void SetPosition(Vector2 position)
    {
        transform.Find("description_Container").localPosition = position;
    }

    public void SetCollider(bool isCollider)
    {
        _Collider.enabled = isCollider;
    }
    #endregion

    #region [FadeEffect]
    public IEnumerator FadeEffect(bool isIn)
    {
        if (isIn)
        {
            // Unlike the other pop-ups, the fade-in leaves the collider as it is, so only
            // SetCollider or the prefab turns it on.
            _isActive = true;

            while (_Widget.alpha < 1 && _isActive)
            {
                _Widget.alpha += 5 * Time.deltaTime;
                yield return 0;
            }
            if (_isAutoDestruct)
            {
                // The fade-out runs as a separate coroutine started here rather than inline.
                yield return Coroutine.ThreeSeconds;
                StartCoroutine(FadeEffect(false));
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

        Destroy(gameObject);
    }
    #endregion
}
