// Stand-in for the ad network's plug-in. There is no ad network: each call reports its result to
// the callback at once, and that result is "fail" (no ad was shown) unless a test sets it.
using System;
using System.Collections.Generic;

public class AdService
{
    public string result = "fail";
    // Every ad asked for, by kind.
    public List<string> requests = new List<string>();
    Action<string> callback;

    public void updateCallback(Action<string> callback)
    {
        this.callback = callback;
    }

    public void onClickShowRewardAds() => Show("reward");
    public void onClickShowInterstitial() => Show("interstitial");
    public void onClickShowAdsOnce() => Show("once");

    void Show(string kind)
    {
        requests.Add(kind);
        callback?.Invoke(result);
    }
}
