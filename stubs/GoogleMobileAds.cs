/*
 * Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds): no ad service is reached. It
 * prints what it is asked; the banner loads and hides, the interstitial is loaded after LoadAd,
 * and Show prints and then raises OnAdClosed as a closed ad would.
 */
using System;

namespace GoogleMobileAds.Common
{
    internal static class AdLog
    {
        public static void Print(string message) { Console.WriteLine("[AdMob] " + message); }
    }
}

namespace GoogleMobileAds
{
    internal static class AdUnit
    {
        public static string Describe(string unitId) { return string.IsNullOrEmpty(unitId) ? "(no unit id)" : unitId; }
    }
}

namespace GoogleMobileAds.Api
{
    using GoogleMobileAds.Common;

    public enum AdPosition { Bottom }

    public sealed class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public sealed class AdRequest
    {
        public sealed class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public sealed class BannerView
    {
        private readonly string _unitId;
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { _unitId = AdUnit.Describe(adUnitId); }
        public void LoadAd(AdRequest request) { AdLog.Print("banner " + _unitId + " loaded"); }
        public void Destroy() { AdLog.Print("banner " + _unitId + " hidden"); }
    }

    public sealed class InterstitialAd
    {
        private readonly string _unitId;
        private bool _loaded;

        public event EventHandler<EventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public InterstitialAd(string adUnitId) { _unitId = AdUnit.Describe(adUnitId); }
        public void LoadAd(AdRequest request) { _loaded = true; }
        public bool IsLoaded() { return _loaded; }

        public void Show()
        {
            AdLog.Print("interstitial " + _unitId + " shown");
            _loaded = false;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy() { _loaded = false; }
    }
}
