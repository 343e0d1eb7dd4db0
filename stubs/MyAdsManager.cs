// Stand-in for the ad service: it shows no ad. It logs each request and, after an interstitial, hands
// the callback that was set the ad's type and false (not shown), once.
using System;

public enum eMyAdsTypes { BANNER, INTERSTITIAL }

public class MyAdsManager
{
    public static readonly MyAdsManager Instance = new MyAdsManager();
    Action<eMyAdsTypes, bool> _callback;

    public void SetCallback(Action<eMyAdsTypes, bool> callback)
    {
        _callback = callback;
    }

    public void ShowAdsWithID(eMyAdsTypes type, string id)
    {
        UnityEngine.Debug.Log("ad " + type + " " + id);
        var callback = _callback;
        if (type == eMyAdsTypes.INTERSTITIAL && callback != null)
        {
            _callback = null;
            callback(type, false);
        }
    }
}
