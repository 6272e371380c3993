/*
 * Drives the free-coins panels and ad components through a shared template. Template builds a
 * Freepanl or space_Freepanl with its video and rate buttons wired to the panel's handlers. Offer
 * activates the mask, calls the template's freeAction and returns the clone placed under the mask,
 * and Close presses back and checks that the mask is left empty. Coin rewards, the hour-long
 * "Freetime" lock, level thresholds for the rate offer and the "hsales" flag are checked through
 * PlayerPrefs, coin counters and opened URLs.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Free coins for a video or a rating, and the ads.</summary>
public class FreeCoinAdTests : SharedTest
{
    /// <summary>The free coins panel template: the video button with its time text, and the rate button.</summary>
    private static T Template<T>() where T : MonoBehaviour
    {
        // The root starts inactive, so every field and listener is in place before activation runs
        // the panel's lifecycle code.
        var root = Go("freepanl", null, false);
        var panel = root.AddComponent<T>();
        var video = Add<Button>("jili", root);
        var text = Txt("time", video.gameObject);
        var rate = Add<Button>("rate", root);
        // Freepanl and space_Freepanl share field names but not a type, so each one is wired in
        // its own branch.
        if (panel is Freepanl f)
        {
            (f.Freebtn, f.freet, f.jiliobj, f.rateobj) = (video.gameObject.AddComponent<Image>(), text, video, rate.gameObject);
            video.onClick.AddListener(f.jili);
            rate.onClick.AddListener(f.ratebtn);
        }
        else if (panel is space_Freepanl s)
        {
            (s.Freebtn, s.freet, s.jiliobj, s.rateobj) = (video.gameObject.AddComponent<Image>(), text, video, rate.gameObject);
            video.onClick.AddListener(s.jili);
            rate.onClick.AddListener(s.ratebtn);
        }
        root.SetActive(true);
        return panel;
    }

    /// <summary>The panel's offer after a shop closes over the mask: the clone shown, or null.</summary>
    private static T Offer<T>(GameObject mask, Action freeAction) where T : MonoBehaviour
    {
        // The mask is activated before freeAction runs. If no panel is offered, the mask is
        // inactive after 0.3 seconds and the helper returns null; otherwise the offered panel is
        // the mask's first child.
        mask.SetActive(true);
        freeAction();
        Host.Run(0.3f);
        return mask.activeSelf ? mask.transform.GetChild(0).GetComponent<T>() : null;
    }

    /// <summary>
    /// Produces a local timestamp in the format used for "Freetime", set the given number of
    /// seconds in the past.
    /// </summary>
    private static string Stamp(int secondsAgo) { return DateTime.Now.AddSeconds(-secondsAgo).ToString("yyyy-MM-dd HH:mm:ss"); }

    private static void Close(GameObject mask, Action back)
    {
        // After back(), the 0.35-second close must have deactivated the mask and removed its
        // child, leaving it empty for the next Offer.
        back();
        Host.Run(0.35f);
        Assert.False(mask.activeSelf);
        Assert.Equal(0, mask.transform.childCount);
    }

    [Fact]
    public void VideoGivesACoinAndLocksTheFreeButtonForAnHour()
    {
        Boot();
        var mask = Mask();
        var counter = SearchCounter();
        var template = Template<Freepanl>();
        // The first freeAction after boot offers nothing; the second shows a video-only panel 700
        // by 300.
        Assert.Null(Offer<Freepanl>(mask, template.freeAction));
        var panel = Offer<Freepanl>(mask, template.freeAction);
        Assert.True(panel.jiliobj.gameObject.activeSelf);
        Assert.False(panel.rateobj.activeSelf);
        Assert.Equal(new Vector2(700, 300), panel.GetComponent<RectTransform>().sizeDelta);
        Assert.Equal(Vector3.one, panel.transform.localScale);
        Assert.Contains("[Freepanl] Freepanlload=jili", TORVONO.FlurryAnalytics.Instance.Events);

        // Clicking the video pays one coin, updates the counter text, stores "Freetime" and locks
        // the button behind a one-hour countdown that ticks down each second.
        Host.Click(panel.jiliobj.gameObject);
        Assert.Equal(1, Coins);
        Assert.Equal("1", counter.hintsnum.text);
        Assert.True(PlayerPrefs.HasKey("Freetime"));
        Assert.Equal("01:00:00", panel.freet.text);
        Assert.False(panel.jiliobj.interactable);
        Host.Run(1);
        Assert.Equal("00:59:59", panel.freet.text);
        Close(mask, panel.backbtn);

        // After the close, the next two freeAction calls offer nothing.
        Assert.Null(Offer<Freepanl>(mask, template.freeAction));
        Assert.Null(Offer<Freepanl>(mask, template.freeAction));
        // Backdating "Freetime" by 3598 seconds leaves 3600 - 3598 = 2 seconds, shown as 00:00:02.
        // Once those pass, the text reads FREE! and the button is usable again.
        PlayerPrefs.SetString("Freetime", Stamp(3598));
        panel = Offer<Freepanl>(mask, template.freeAction);
        Assert.Equal("00:00:02", panel.freet.text);
        Assert.False(panel.jiliobj.interactable);
        Host.Run(2);
        Assert.Equal("FREE!", panel.freet.text);
        Assert.True(panel.jiliobj.interactable);
    }

    [Fact]
    public void RateOfferComesAfter36LevelsFourTimesAtMostAndPaysFiveCoins()
    {
        Boot();
        var mask = Mask();
        SearchCounter();
        var template = Template<Freepanl>();
        // At 36 finished levels no offer appears and the mask is closed. At 37 the rate button
        // joins the video and the panel grows to 700 by 500.
        PlayerPrefs.SetInt("finishnum", 36);
        Assert.Null(Offer<Freepanl>(mask, template.freeAction));
        Assert.False(mask.activeSelf);
        PlayerPrefs.SetInt("finishnum", 37);
        // The combined offer appears four times, after which the panel is video-only again.
        for (int i = 0; i < 4; i++)
        {
            var both = Offer<Freepanl>(mask, template.freeAction);
            Assert.True(both.rateobj.activeSelf && both.jiliobj.gameObject.activeSelf);
            Assert.Equal(new Vector2(700, 500), both.GetComponent<RectTransform>().sizeDelta);
        Assert.Contains("[Freepanl] Freepanlload=all", TORVONO.FlurryAnalytics.Instance.Events);
            Close(mask, both.backbtn);
        }
        var video = Offer<Freepanl>(mask, template.freeAction);
        Assert.False(video.rateobj.activeSelf);
        Close(mask, video.backbtn);

        // Deleting "scted" brings the rate offer back. Clicking it pays 5 coins, sets "rted" to 1,
        // opens the store page and closes the mask, and after that the rate button stays hidden.
        PlayerPrefs.DeleteKey("scted");
        var rate = Offer<Freepanl>(mask, template.freeAction);
        Host.Click(rate.rateobj);
        Assert.Equal(5, Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("rted"));
        Assert.Equal("http://play.google.com/store/apps/details?id=com.crazy.letter.wordsearch", Application.OpenedUrls[0]);
        Host.Run(0.35f);
        Assert.False(mask.activeSelf);
        Assert.False(Offer<Freepanl>(mask, template.freeAction).rateobj.activeSelf);
    }

    [Fact]
    public void SpaceFreeCoinsStartAt60LevelsWith25ForAVideoAnd200ForARating()
    {
        Boot();
        var mask = Mask();
        var counter = SpaceCounter();
        var template = Template<space_Freepanl>();
        // The space panel needs 60 finished levels, so 59 offers nothing. The first offer at 60 is
        // rate-only, sized 900 by 610.
        PlayerPrefs.SetInt("space_finishnum", 59);
        Assert.Null(Offer<space_Freepanl>(mask, template.freeAction));
        PlayerPrefs.SetInt("space_finishnum", 60);
        var rate = Offer<space_Freepanl>(mask, template.freeAction);
        Assert.False(rate.jiliobj.gameObject.activeSelf);
        Assert.Equal(new Vector2(900, 610), rate.GetComponent<RectTransform>().sizeDelta);
        Assert.Contains("[Freepanl] Freepanlload=rate", KHD.FlurryAnalytics.Instance.Events);
        // After rating, the space coin total is 400 and exactly one URL has been opened.
        Host.Click(rate.rateobj);
        Assert.Equal(400, SpaceCoins);
        Assert.Single(Application.OpenedUrls);
        Host.Run(0.35f);

        var video = Offer<space_Freepanl>(mask, template.freeAction);
        Assert.False(video.rateobj.activeSelf);
        // The video then adds 25, so 400 + 25 = 425, which the counter text shows.
        Host.Click(video.jiliobj.gameObject);
        Assert.Equal(425, SpaceCoins);
        Assert.Equal("425", counter.jinbitext.text);
        Assert.Equal("01:00:00", video.freet.text);
        Close(mask, video.backbtn);
        Offer<space_Freepanl>(mask, template.freeAction);
        Offer<space_Freepanl>(mask, template.freeAction);
        // Backdating by 3599 seconds leaves one second, so after Host.Run(1) the text is back to
        // its video prompt and the button is usable.
        PlayerPrefs.SetString("Freetime", Stamp(3599));
        video = Offer<space_Freepanl>(mask, template.freeAction);
        Host.Run(1);
        Assert.Equal("Watch a video", video.freet.text);
        Assert.True(video.jiliobj.interactable);
    }

    [Fact]
    public void AVideoPaysOnceAfterTheSceneWithTheAdsReloads()
    {
        // An AD component is created and the start scene is reloaded before boot; a single video
        // click afterwards still pays exactly one coin.
        Add<AD>("ad");
        Host.Frame();
        UnityEngine.SceneManagement.SceneManager.LoadScene("StartScene");
        Host.Frame();
        Boot();
        var mask = Mask();
        var template = Template<Freepanl>();
        Offer<Freepanl>(mask, template.freeAction);
        Host.Click(Offer<Freepanl>(mask, template.freeAction).jiliobj.gameObject);
        Assert.Equal(1, Coins);
    }

    [Fact]
    public void AdsBuildTheBannerAndVideoAndReplaceTheNativeBanner()
    {
        Boot();
        // At the default screen width the banner is 360 by 50. With Screen.width at 2560, a newly
        // added AD builds a banner 100 high, and the rewarded video is loaded.
        var banner = Banner();
        Assert.True(banner.Loaded);
        Assert.Equal(360, banner.Size.Width);
        Assert.Equal(50, banner.Size.Height);
        Screen.width = 2560;
        Add<AD>("wide");
        Host.Frame();
        Assert.Equal(100, Banner().Size.Height);
        Assert.True(RewardBasedVideoAd.Instance.IsLoaded());
        AD.ad.cache();
        Assert.True(AD.ad.hascash);

        // Each showNativebaner destroys the previous native view before loading a new
        // medium-rectangle one, and hideNativebaner destroys the current view.
        AD.ad.showNativebaner();
        var first = Banner("nativeExpressAdView");
        AD.ad.showNativebaner();
        var second = Banner("nativeExpressAdView");
        Assert.True(first.Destroyed);
        Assert.True(second.Loaded && !second.Destroyed);
        Assert.Equal(AdSize.MediumRectangle, second.Size);
        AD.ad.hideNativebaner();
        Assert.True(second.Destroyed);
    }

    [Fact]
    public void NoAdsAtAllOncePurchasesRemovedThem()
    {
        // With "hsales" at 2 before boot there is no banner, video or native view. cache leaves
        // hascash false, adshow(1) returns false, and no message starting with "initial" is
        // logged.
        PlayerPrefs.SetInt("hsales", 2);
        Boot();
        Assert.Null(Banner());
        Assert.False(RewardBasedVideoAd.Instance.IsLoaded());
        AD.ad.showNativebaner();
        Assert.Null(Banner("nativeExpressAdView"));
        AD.ad.cache();
        Assert.False(AD.ad.hascash);
        Assert.False(AD.ad.adshow(1));
        Assert.DoesNotContain(Debug.Messages, m => m.StartsWith("initial"));
    }

    [Fact]
    public void PauseHomeLeavesTheRoundOnceAdsAreRemoved()
    {
        // With "hsales" at 2, clicking home on the pause menu loads the "directory" scene.
        PlayerPrefs.SetInt("hsales", 2);
        Boot();
        var pause = Go("pause", null, false);
        pause.AddComponent<UIPause>();
        var home = Go("home", pause);
        Go("play", pause);
        pause.SetActive(true);
        Host.Frame();
        Host.Click(home);
        Assert.Equal("directory", Scene);
    }
}
