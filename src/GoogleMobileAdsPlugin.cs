using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// AdMob interstitials: a scene requests one when it starts and shows it later, if it has loaded
/// by then.
/// </summary>
public class GoogleMobileAdsPlugin : MonoBehaviour
{
    #region[Singleton]
    private static GoogleMobileAdsPlugin _Manager;

    public static GoogleMobileAdsPlugin Instance
    {
        get
        {
            if (_Manager == null)
            {
                _Manager = FindObjectOfType(typeof(GoogleMobileAdsPlugin)) as GoogleMobileAdsPlugin;
                if (_Manager == null)
                {
                    GameObject newObject = new GameObject("googleMobileAdsPlugin");
                    _Manager = newObject.AddComponent<GoogleMobileAdsPlugin>();
                }
            }

            return _Manager;
        }
    }
    #endregion[Singleton]

    #region[Interstitial]
    private InterstitialAd _Interstitial;

    /// <summary>
    /// Replaces any earlier interstitial with a new request for the given ad unit.
    /// </summary>
    public void RequestInterstitial(string adUnitID)
    {
        if (_Interstitial != null)
        {
            _Interstitial.Destroy();
        }

        _Interstitial = new InterstitialAd(adUnitID);
        _Interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        _Interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    private void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("Interstitial Failed To Load: " + args.Message);
    }

    /// <summary>
    /// Shows the requested interstitial if it has loaded; otherwise nothing is shown.
    /// </summary>
    public void ShowInterstitial()
    {
        if (_Interstitial != null && _Interstitial.IsLoaded())
        {
            _Interstitial.Show();
        }
        else
        {
            Debug.Log("Interstitial Not Ready");
        }
    }

    private void OnDestroy()
    {
        if (_Interstitial != null)
        {
            _Interstitial.Destroy();
        }
    }
    #endregion[Interstitial]
}
