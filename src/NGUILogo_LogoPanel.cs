using System.Collections;
using UnityEngine;

/// <summary>
/// The logo shown after the data warning; once it is in, a touch (reported by LogoManager through
/// _isTouched) loads the title scene.
/// </summary>
public class NGUILogo_LogoPanel : MonoBehaviour
{
    public bool _isActive;
    public bool _isTouched;

    private UIWidget _LogoWidget;

    private void Awake()
    {
        _LogoWidget = transform.Find("logo_Widget").GetComponent<UIWidget>();
        // Hidden while the warning is shown.
        _LogoWidget.alpha = 0f;
    }

    public void StartLogo()
    {
        StartCoroutine(ShowLogo());
    }

    private IEnumerator ShowLogo()
    {
        // Fades in at 2 alpha per second, like the warning.
        while (_LogoWidget.alpha < 1f)
        {
            _LogoWidget.alpha += 2f * Time.deltaTime;
            yield return null;
        }

        // LogoManager reads touches only from here on.
        _isActive = true;
        LogoManager.Instance._isReady = true;

        yield return new WaitUntil(() => _isTouched);

        LogoManager.Instance.LoadTitle();
    }
}
