/*
 * Checks when the rate prompt appears through RtUtil.popupDialog and RatePanl, the store and mail
 * links opened from the settings, pause and more-games panels, and the seven-slot daily reward
 * shown by StartControl. Home builds that start screen, and NextLaunch reloads the scene and
 * backdates the stored sign-in date, so each Home call after it replays one launch. Results are
 * read from PlayerPrefs keys such as "finishnum", "rted", "signNum" and "date", from the coin
 * total, and from the URLs in Application.OpenedUrls.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Rating, feedback and store links; daily rewards (the space spin is played with its start screen in SpaceTests).</summary>
public class RateDailyTests : SharedTest
{
    /// <summary>
    /// Prefix of the store page URLs compared below.
    /// </summary>
    private const string Store = "http://play.google.com/store/apps/details?id=";

    [Fact]
    public void RatePromptComesEveryTenLevelsOrFiveWinsUntilTheGameIsRated()
    {
        Boot();
        var panel = Go("ratepanl", null, false);
        var rate = panel.AddComponent<RatePanl>();
        rate.zhepanl = Go("zhepanl", null, false);
        var nice = Btn("nice", panel, rate.nice);
        var later = Btn("later", panel, rate.nexttime);
        var mail = Btn("mail", panel, rate.sugggestions);
        // popupDialog is called with no panel argument, so the panel is placed in RatePanl.single
        // first.
        RatePanl.single = rate;
        // At 9 finished levels nothing shows. At 10 the panel, its mask and normalflag are all on;
        // "later" hides them, and an immediate second call shows nothing.
        PlayerPrefs.SetInt("finishnum", 9);
        RtUtil.popupDialog();
        Assert.False(panel.activeSelf);
        PlayerPrefs.SetInt("finishnum", 10);
        RtUtil.popupDialog();
        Assert.True(panel.activeSelf && rate.zhepanl.activeSelf && rate.normalflag);
        Host.Click(later);
        Assert.False(panel.activeSelf || rate.zhepanl.activeSelf);
        RtUtil.popupDialog();
        Assert.False(panel.activeSelf);

        // With jinbi.isSerch set, search wins count instead: 9 show nothing, the 10th shows the
        // prompt, and five more show it again.
        jinbi.isSerch = true;
        for (int i = 0; i < 9; i++) SerchData.AddWinCount();
        RtUtil.popupDialog();
        Assert.False(panel.activeSelf);
        SerchData.AddWinCount();
        RtUtil.popupDialog();
        Host.Click(mail);
        Assert.StartsWith("mailto:support@mail.example?subject=Game%20Support", Application.OpenedUrls[0]);
        for (int i = 0; i < 5; i++) SerchData.AddWinCount();
        RtUtil.popupDialog();
        // "nice" records the rating in "rted", opens the store page, logs the event and closes the
        // panel; after that even 20 more wins bring no prompt.
        Host.Click(nice);
        Assert.Equal(1, PlayerPrefs.GetInt("rted"));
        Assert.Equal(Store + "com.crazy.letter.wordsearch", Application.OpenedUrls[1]);
        Assert.Contains("[RT-2]RatePanl-searchNormal", TORVONO.FlurryAnalytics.Instance.Events);
        Assert.False(panel.activeSelf);
        for (int i = 0; i < 20; i++) SerchData.AddWinCount();
        RtUtil.popupDialog();
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void SettingsPauseMenuAndMoreGamesOpenTheStoreAndMail()
    {
        Boot();
        var set = Add<ShezhiPanl>("set");
        // URLs are recorded in call order: settings Rate and Email, pause rate and Connect, then
        // the direct utility calls. Their rate link uses the market scheme, and their mail link
        // percent-encodes spaces as %20 and the ampersand as %26.
        set.Rate();
        set.Email();
        var pause = Add<PauseAnds>("menu");
        pause.rate();
        pause.Connect();
        CommonUtil.RateApp(Constants.ANDROID_APP_ID, Constants.IOS_APP_ID);
        CommonUtil.EmailTo(Constants.USER_FEEDBACK_EMAIL, "WordSearch Support", "Edit My Suggestion & more");
        Assert.Equal(new[]
        {
            Store + "com.crazy.letter.wordsearch",
            "mailto:support@example.com?subject=Game%20Support&body=Edit%20Your%20Suggestion",
            Store + "com.crazy.letter.wordsearch",
            "mailto:support@mail.example?subject=Game%20Support&body=Edit%20Your%20Suggestion",
            "market://details?id=com.crazy.letter.wordsearch",
            "mailto:support@wordpuzzle.example?subject=WordSearch%20Support&body=Edit%20My%20Suggestion%20%26%20more",
        }, Application.OpenedUrls);
        Assert.Equal(1, PlayerPrefs.GetInt("rted"));

        var more = Add<MoreGame>("more");
        more.zhengPanel = Go("zhepanl");
        ((RectTransform)more.transform).anchoredPosition = new Vector2(0, 30);
        // gamebtn(3) opens the seventh URL of the run, the store page of another app.
        more.gamebtn(3);
        Assert.Equal(Store + "com.bubbleshooter.match.witch.pet.shoot", Application.OpenedUrls[6]);
        // back() slides the panel right, to between 500 and 700 at 0.25 seconds. It then hides the
        // panel and its mask and restores the anchored position to (0, 30).
        more.back();
        Host.Run(0.25f);
        Assert.InRange(more.transform.localPosition.x, 500, 700);
        Host.Run(0.3f);
        Assert.False(more.gameObject.activeSelf || more.zhengPanel.activeSelf);
        Assert.Equal(new Vector2(0, 30), ((RectTransform)more.transform).anchoredPosition);
    }

    /// <summary>The wood home scene, whose StartControl offers the daily reward on start.</summary>
    private static Dailyreward Home()
    {
        // The root stays inactive until StartControl and all seven day slots are wired. One frame
        // after activation the start code has run and may have shown the daily panel.
        var home = Go("home", null, false);
        var start = home.AddComponent<StartControl>();
        start.zhengPanl = Go("zhepanl", home, false);
        start.fen = Txt("fen", home);
        start.shu = Add<Image>("shu", home);
        var panel = Go("daily", home, false);
        var day = start.day = panel.AddComponent<Dailyreward>();
        day.image = new[] { new Sprite(), new Sprite() };
        (day.now, day.ze, day.tian, day.ctext) = (new GameObject[7], new GameObject[7], new GameObject[7], new Text[7]);
        for (int i = 0; i < 7; i++)
        {
            day.now[i] = Add<Image>("now" + i, panel).gameObject;
            day.ze[i] = Go("ze" + i, day.now[i], false);
            day.tian[i] = Go("tian" + i, day.now[i]);
            day.ctext[i] = Txt("num" + i, day.now[i]);
        }
        day.signbtn = Add<Button>("sign", panel);
        day.signbtn.onClick.AddListener(day.sign);
        home.SetActive(true);
        Host.Frame();
        return day;
    }

    private static void NextLaunch(int daysSinceSignIn)
    {
        SceneManager.LoadScene("StartScene");
        Host.Frame();
        // The date is written after the reload with ToShortDateString, so the next Home sees a
        // sign-in that many days back.
        PlayerPrefs.SetString("date", DateTime.Now.AddDays(-daysSinceSignIn).ToShortDateString());
    }

    [Fact]
    public void DailyRewardPaysDayOneThenShowsOncePerDayAndMovesTheStreakOn()
    {
        Boot();
        var day = Home();
        // On first launch slot 0 is current and the last slot reads "x 1". A double click pays
        // only once and marks slot 0 done, and 1.35 seconds later the panel and mask are closed.
        Assert.True(day.gameObject.activeSelf);
        Assert.Same(day.image[1], day.now[0].GetComponent<Image>().sprite);
        Assert.Equal("x 1", day.ctext[6].text);
        Host.Click(day.signbtn.gameObject);
        Host.Click(day.signbtn.gameObject);
        Assert.Equal(1, Coins);
        Assert.True(day.ze[0].activeSelf);
        Assert.False(day.tian[0].activeSelf);
        Host.Run(1.35f);
        Assert.False(day.gameObject.activeSelf || DialogAnimationTool.zhepanl.activeSelf);

        // A same-day launch shows nothing. A launch one day later shows slot 1 as current, pays a
        // second coin and sets "signNum" to 1.
        NextLaunch(0);
        Assert.False(Home().gameObject.activeSelf);
        NextLaunch(1);
        day = Home();
        Assert.True(day.ze[0].activeSelf && !day.ze[1].activeSelf);
        Assert.Same(day.image[1], day.now[1].GetComponent<Image>().sprite);
        Host.Click(day.signbtn.gameObject);
        Assert.Equal(2, Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("signNum"));
    }

    /// <summary>
    /// Each row gives the days since the last sign-in, the stored streak, the expected slot and the
    /// coins paid. One day after slot 2 the streak moves to 3 and pays 2; one day after 6 it wraps
    /// to 0; a two-day gap or a future date restarts it at 0.
    /// </summary>
    [Theory]
    [InlineData(1, 2, 3, 2)]
    [InlineData(1, 6, 0, 1)]
    [InlineData(2, 4, 0, 1)]
    [InlineData(-1, 4, 0, 1)]
    public void StreakMovesOnDayByDayWrapsAfterSevenAndRestartsAfterAGap(int days, int signed, int slot, int coins)
    {
        Boot();
        // With "lbanben" set to 2.15, the last slot reads "x 3" instead of "x 1".
        PlayerPrefs.SetFloat("lbanben", 2.15f);
        NextLaunch(days);
        PlayerPrefs.SetInt("signNum", signed);
        var day = Home();
        Assert.Equal(slot, PlayerPrefs.GetInt("signNum"));
        Assert.Equal(DateTime.Now.ToShortDateString(), PlayerPrefs.GetString("date"));
        Assert.Equal("x 3", day.ctext[6].text);
        Host.Click(day.signbtn.gameObject);
        Assert.Equal(coins, Coins);
    }
}
