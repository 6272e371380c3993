/*
 * Holds the game's ad setup as a static singleton. Start builds one AdRequest and, unless the
 * stored "hsales" value is 2, creates a bottom banner sized from the screen and starts the
 * interstitial client; only when that value is 0 does it load a rewarded video and subscribe to
 * its reward event. Panels call cache to learn whether a video is ready, which sets hascash, and
 * call jili to play it. The reward callback jiangli then stamps "Freetime", grants coins and
 * reruns the matching panel's countdown, chosen by is_space. guangao and adshow gate interstitials
 * on the same stored value.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DeadMosquito.AndroidGoodies;
using GoogleMobileAds.Api;
using TORVONO;
using DG.Tweening;

public class AD : MonoBehaviour
{
    public int gameid;
    /// <summary>
    /// Set in Start; Freepanl reaches hascash, cache, jili and freePanl through it, so those calls
    /// need a started instance.
    /// </summary>
    public static AD ad;
    public GameControl gam;
    /// <summary>
    /// True only after cache finds a loaded video; jili clears it, so every showing needs a fresh
    /// cache check first.
    /// </summary>
    public bool hascash;
    public Freepanl freePanl;
    public space_Freepanl spce_free;
    public bool is_space;
    /// <summary>
    /// Shared by the banner and the native ad; loadRewardVideo replaces it, and later native loads
    /// use that newer request.
    /// </summary>
    AdRequest request;
    BannerView bannerView;
    /// <summary>
    /// Raised only for the duration of jiangli's reward calls and lowered again before it returns.
    /// </summary>
    public bool jiliflag;
    private readonly string rewardVideoId = "YOUR_ADMOB_REWARDED_VIDEO_UNIT_ID";
    NativeExpressAdView nativeExpressAdView;

    void Start()
    {
        ad = this;
        if (PlayerPrefs.GetInt("hsales") != 2)
        {
            request = new AdRequest.Builder().Build();
            if (!isSony())
            {

                // Converts pixels to density-independent units (160 dpi baseline), e.g. 1080 px at
                // 480 dpi gives a factor of 3 and a width of 360; an unknown dpi reads 0 and counts
                // as the baseline.
                float a = Screen.dpi > 0 ? Screen.dpi / 160 : 1;
                // Widths over 800 dp get a 100 dp tall banner, e.g. 2560 px at 320 dpi gives a
                // factor of 2, width 1280 and height 100.
                int h = 50;
                int w = (int)(Screen.width / a);
                if (w > 800)
                {
                    h = 100;
                }

                AdSize adaptiveSize = new AdSize(w, h);

                bannerView = new BannerView("YOUR_ADMOB_BANNER_UNIT_ID", adaptiveSize, AdPosition.Bottom);
                bannerView.LoadAd(request);
            }
            if (!ShareClass.IfNotAndroid())
            {
                ConfigUtilityClient.initialize();
            }
        }

        if (PlayerPrefs.GetInt("hsales") == 0)
        {
            loadRewardVideo();
            // Subscribed only in the "hsales" 0 case; OnDestroy removes the handler so a destroyed
            // instance is not rewarded.
            RewardBasedVideoAd.Instance.OnAdRewarded += Instance_OnAdRewarded;
        }
    }
    /// <summary>
    /// The video outlives this instance, so a reloaded scene's AD is the only one it rewards.
    /// </summary>
    void OnDestroy()
    {
        RewardBasedVideoAd.Instance.OnAdRewarded -= Instance_OnAdRewarded;
    }
    bool isSony()
    {
        if (ShareClass.IfNotAndroid())
        {
            return false;
        }
        // Asks the game's native activity class for the device brand through JNI; only an exact
        // string match counts.
        AndroidJavaObject js = new AndroidJavaObject("com.renvivex.myfc.MainActivity");

        string brand = js.Call<string>("getDeviceBrand");
        if (brand == "Sony")
        {
            return true;
        }
        return false;
    }
    void loadRewardVideo()
    {
        request = new AdRequest.Builder().Build();
        RewardBasedVideoAd.Instance.LoadAd(request, rewardVideoId);
    }
    private void Instance_OnAdRewarded(object sender, Reward e)
    {
        jiangli();
    }
    public void cache()
    {
        if (PlayerPrefs.GetInt("hsales") == 0)
        {
            // If nothing is loaded yet, this starts a load and leaves hascash false, so only a
            // later call can report a ready video.
            if (!RewardBasedVideoAd.Instance.IsLoaded())
            {
                loadRewardVideo();
            }
            else
            {
                hascash = true;
            }
        }
    }
    public bool guangao()
    {
        bool shown = false;
        // Interstitials run only past level 10 and never on levels 34 or 54, e.g. guan 12 with
        // "hsales" 1 tries one, while guan 34 never does.
        if (PlayerPrefs.GetInt("hsales") < 2 && ShareClass.guan > 10 && ShareClass.guan != 34 && ShareClass.guan != 54)
        {
            shown = adshow(1);
        }
        return shown;
    }

    /// <summary>
    /// Does nothing if the banner was never created, as on Sony devices or when "hsales" is 2.
    /// </summary>
    public void remove()
    {
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
    }
    public bool adshow(int i)
    {
        bool shown = false;
        if (PlayerPrefs.GetInt("hsales") != 2)
        {
            shown = ConfigUtilityClient.showInter(i);
        }
        return shown;
    }
    public void jili()
    {
        // Sets the shared pause flag before the video covers the game.
        ShareClass.Pause = true;
        hascash = false;
        RewardBasedVideoAd.Instance.Show();
    }

    void jiangli()
    {//设置免费奖励交代时间
        // Freepanl.free parses this string with Convert.ToDateTime to start its one-hour
        // countdown, so the format must stay parseable.
        PlayerPrefs.SetString("Freetime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        jiliflag = true;
        if (is_space)
        {
            scjinbi.single.addcoin(25);
            spce_free.free();
        }
        else
        {
            //最开始的界面没有金币管理，需要绕过
            if (jinbi.single == null)
            {
                jinbi.addcoin(1); //初始化创建
            }
            else
            {
                jinbi.single.Setcoin(1);
            }
            freePanl.free();
        }
        jiliflag = false;
        TORVONO.FlurryAnalytics.Instance.LogEvent("[freehint]jilisuccess");
        TORVONO.FlurryAnalytics.Instance.LogEvent("Video[Ads][Admob]YOUR_ADMOB_VIDEO_UNIT_ID");
    }
    public void showNativebaner()
    {
        if (PlayerPrefs.GetInt("hsales") != 2)
        {
            // The previous view is destroyed first, so repeated calls keep at most one native ad
            // alive.
            if (nativeExpressAdView != null)
            {
                nativeExpressAdView.Destroy();
            }
            //mediumrectangle_backgroud
            nativeExpressAdView = new NativeExpressAdView(
                "YOUR_ADMOB_NATIVE_UNIT_ID", AdSize.MediumRectangle,
                AdPosition.Center);
            nativeExpressAdView.LoadAd(request);
        }
    }
    /// <summary>
    /// Does nothing if showNativebaner never created a view.
    /// </summary>
    public void hideNativebaner()
    {
        if (nativeExpressAdView != null)
        {
            nativeExpressAdView.Destroy();
        }
    }
}
