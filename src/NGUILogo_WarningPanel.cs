/*
 * Fades a warning widget in, runs the LogoManager startup steps while it is fully shown, holds it
 * for a platform-dependent time, fades it out, then may sign in to the platform game service
 * before showing the logo. Start only sets the hold time; the sequence begins when StartWarning is
 * called.
 */
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class NGUILogo_WarningPanel : MonoBehaviour
{
    /// <summary>
    /// Hold time in seconds. It stays 0 on platforms other than Android and iPhone, so there the
    /// widget fades out as soon as the startup steps finish.
    /// </summary>
    private float _warningOnTime;

    private void Start()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            _warningOnTime = 2.5f;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _warningOnTime = 5f;
        }
    }

    public void StartWarning()
    {
        StartCoroutine(ShowWarning());
    }

    private IEnumerator ShowWarning()
    {
        var _WarningWidget = transform.Find("dataWarning_Widget").GetComponent<UIWidget>();

        while (_WarningWidget.alpha < 1f)
        {
            // Alpha rises by 2 per second, so the fade takes about half a second at any frame
            // rate.
            _WarningWidget.alpha += 2f * Time.deltaTime;
            yield return null;
        }

        // These steps run only after the fade-in finishes, so they happen while the warning is on
        // screen.
        LogoManager.Instance.CheckFirstPlay();
        LogoManager.Instance.InitializeAssets();
        LogoManager.Instance.InitializeSetUp();
        LogoManager.Instance.InitializeMobileSetting();
        LogoManager.Instance.InitializeServer();

        LogoManager.Instance.UpdateAnalytics();

        yield return new WaitForSeconds(_warningOnTime);

        while (_WarningWidget.alpha > 0f)
        {
            _WarningWidget.alpha -= 2f * Time.deltaTime;
            yield return null;
        }

        // Sign-in is attempted only when the stored "LoggedIn" flag is true, and it defaults to
        // false.
        if (ObscuredPrefs.GetBool("LoggedIn", false))
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                GooglePlayService.Authenticate();
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                GameCenterService.Authenticate();
            }
        }

        LogoManager.Instance.ShowLogo();
    }
}
