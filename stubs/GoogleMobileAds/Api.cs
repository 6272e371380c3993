// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): no ad network; views load and
// destroy, and the rewarded video loads on LoadAd and, on Show, rewards as a watched video would.
using System;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Bottom, Center }

    public class AdSize
    {
        public static readonly AdSize MediumRectangle = new AdSize(300, 250);

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    /// <summary>A banner or native view: it records whether it was loaded and destroyed.</summary>
    public class BannerView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { Size = adSize; }

        public AdSize Size { get; private set; }
        public bool Loaded { get; private set; }
        public bool Destroyed { get; private set; }

        public void LoadAd(AdRequest request) { Loaded = true; }

        public void Destroy() { Destroyed = true; }
    }

    public class NativeExpressAdView : BannerView
    {
        public NativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId, adSize, position) { }
    }

    public class RewardBasedVideoAd
    {
        private bool loaded;

        public static RewardBasedVideoAd Instance { get; private set; } = new RewardBasedVideoAd();

        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) { loaded = true; }

        public bool IsLoaded() { return loaded; }

        /// <summary>Plays the loaded video to its end, which rewards; the video is used up.</summary>
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            OnAdRewarded?.Invoke(this, new Reward { Type = "coin", Amount = 1 });
        }

        internal static void Reset() { Instance = new RewardBasedVideoAd(); }
    }
}
