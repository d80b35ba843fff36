/*
 * Shows AdColony interstitial ads through the VideoAd base and caps them at a daily count kept in
 * the local user profile. Awake subscribes to the static Ads request and expiry events, configures
 * the SDK for one zone and restores the show record. RequestAd asks for an ad. The request event
 * stores it in _ad and raises OnAdAvailabilityChange, and the expiry event clears it again. PlayAd
 * shows the ad and saves the raised count.
 */
using static AdColony;
using Dravinix;
using UnityEngine;

public class AdColonyAdImpl : VideoAd
{
    private string _zoonId;
    private string _appId;
    private ViewAdShowRecord _adColonyShowRecord;
    private InterstitialAd _ad;
    private AdColonyParam _adColonyParam;

    private void Awake()
    {
        Ads.OnRequestInterstitial += AdsOnRequestInterstitial;
        Ads.OnExpiring += AdsOnExpiring;
        _adColonyParam = AdParams.GetParams().AdColonyParam;
        _zoonId = _adColonyParam.ZoonId;
        _appId = _adColonyParam.AppID;
        var appOptions = new AppOptions
        {
            DisableLogging = !_adColonyParam.EnableLog,
            AdOrientation = AdOrientationType.AdColonyOrientationLandscape,
            UserId = UserId
        };
        Ads.Configure(_appId, appOptions, new string[] {_zoonId});
        // The record is read from the profile's VungleShowRecord field so the daily count survives
        // restarts; when parsing yields null, a new record is used, dated today on the server
        // clock with a count of zero.
        _adColonyShowRecord = JsonUtility.FromJson<ViewAdShowRecord>(ProfileMgr.LocalUserProfile.VungleShowRecord) ??
                              new ViewAdShowRecord()
                              {
                                  Date = TimeManager.Inst.ServerDateTimeAtServerTimeZoom.ToString("yyyy-MM-dd"),
                                  Count = 0
                              };
    }


    public override void PlayAd()
    {
        if (IsAdAvailable())
        {
            if (_adColonyParam.EnableLog)
            {
                Debug.Log("Show Ad");
            }
            Ads.ShowAd(_ad);
            // The count is raised and saved right after showing, so a restart on the same day
            // still sees this show.
            _adColonyShowRecord.Count++;
            ProfileMgr.LocalUserProfile.VungleShowRecord = JsonUtility.ToJson(_adColonyShowRecord);
            ProfileMgr.LocalUserProfile.Save();
        }
    }

    private bool ShowCountOverflow()
    {
        // For example, with ShowCountPerDay 3 this is true after the third show (3 >= 3), which
        // blocks both RequestAd and IsAdAvailable until the date changes.
        return _adColonyShowRecord.Count >= _adColonyParam.ShowCountPerDay;
    }
    
    public override bool IsAdAvailable()
    {
        var today = TimeManager.Inst.ServerDateTimeAtServerTimeZoom.ToString("yyyy-MM-dd");
        // Dates are compared as yyyy-MM-dd strings of server time, and only this method resets the
        // count; RequestAd sees the reset once IsAdAvailable has run on the new day.
        if (_adColonyShowRecord.Date != today)
        {
            _adColonyShowRecord.Date = today;
            _adColonyShowRecord.Count = 0;
        }

        if (ShowCountOverflow())
        {
            return false;
        }
        
        return _ad != null && !_ad.Expired;
    }

    void AdsOnExpiring(InterstitialAd obj)
    {
        if (_adColonyParam.EnableLog)
        {
            Debug.Log("AdsOnExpiring : "+obj.ZoneId);
        }
        _ad = null;
        if (OnAdAvailabilityChange != null)
        {
            OnAdAvailabilityChange();
        }
    }

    void AdsOnRequestInterstitial(InterstitialAd obj)
    {
        if (_adColonyParam.EnableLog)
        {
            Debug.Log("AdsOnRequestInterstitial : "+obj.ZoneId);
        }
        _ad = obj;
        if (OnAdAvailabilityChange != null)
        {
            OnAdAvailabilityChange();
        }
    }

    public override void RequestAd()
    {
        if (ShowCountOverflow())
        {
            return;
        }
        if (_adColonyParam.EnableLog)
        {
            Debug.Log("Request Ad");
        }
        AdOptions options = new AdOptions
        {
            ShowPrePopup = false,
            ShowPostPopup = false,
        };

        // The loaded ad comes back through the OnRequestInterstitial event handled in
        // AdsOnRequestInterstitial, not as a return value.
        Ads.RequestInterstitialAd(_zoonId, options);
    }

    void OnDestroy()
    {
        // Unsubscribing keeps the static events from calling into this destroyed component.
        Ads.OnRequestInterstitial -= AdsOnRequestInterstitial;
        Ads.OnExpiring -= AdsOnExpiring;
    }
}
