/*
 * Exercises the sound toggle on three settings screens and the coin and space-coin purchase flows.
 * Components are driven through the shared Boot, Mask and Host helpers, and results are checked
 * through PlayerPrefs keys, coin balances and which objects are active. Purchases are declined
 * until UnityPurchasing.ApprovePurchasesForTest(true) is called, so each shop test checks the
 * declined path first and the credited path after. Within a test, PlayerPrefs keys such as
 * "Sound", "hsales" and the special-offer timestamps carry state from one step to the next.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The sound setting, the coin shops and purchases.</summary>
public class SoundShopTests : SharedTest
{
    [Fact]
    public void SoundButtonsFlipTheSettingAndSoundPlaysOnlyWhileItIsOn()
    {
        var boot = Boot();
        // The counts checked below are running totals of this list: two after the first toggle,
        // unchanged by the toggle back on, and three after the dialog turns sound on.
        var played = boot.GetComponent<AudioSource>().Played;
        Mask();
        var panel = Go("setpanl", null, false);
        var set = panel.AddComponent<ShezhiPanl>();
        set.soundbtnImage = Go("on", panel);
        var sound = Btn("sound", panel, set.sound);
        // The panel is opened with setbtn before any click. From the default on state, the first
        // click stores 0 under "Sound" and hides the on image, and the second click stores 1 and
        // shows it again.
        set.setbtn();
        Host.Click(sound);
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.False(set.soundbtnImage.activeSelf);
        Assert.Equal(2, played.Count);
        Host.Click(sound);
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.True(set.soundbtnImage.activeSelf);
        Assert.Equal(2, played.Count);

        // The pause menu writes the same "Sound" key, so its toggle starts from the on state left
        // above and turns sound off.
        var menu = Go("menu", null, false);
        var pause = menu.AddComponent<PauseAnds>();
        pause.soundobj = Go("on", menu);
        var psound = Btn("sound", menu, pause.sound);
        menu.SetActive(true);
        Host.Click(psound);
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.False(pause.soundobj.activeSelf);

        var box = Go("setting", null, false);
        var dialog = box.AddComponent<UISettingDialog>();
        // Reflection gives every public GameObject field of the dialog its own item, each with an
        // inactive "select" child, so no such field is null when Show runs.
        foreach (var f in typeof(UISettingDialog).GetFields().Where(f => f.FieldType == typeof(GameObject)))
        {
            var item = Go(f.Name, box);
            Go("select", item, false);
            f.SetValue(dialog, item);
        }
        dialog.Show();
        Host.Frame();
        // Sound is still off from the pause menu, so the dialog opens with its sound image hidden.
        // Clicking the item turns sound on, and a third sound is recorded.
        Assert.False(dialog.SoundImage.activeSelf);
        Host.Click(dialog.SoundItem);
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.True(dialog.SoundImage.activeSelf);
        Assert.Equal(3, played.Count);

        // After a scene load, a second PlaySound on a fresh object destroys itself and the boot
        // object's component stays PlaySound.Psound. Unity's == treats a destroyed component as
        // null.
        SceneManager.LoadScene("main");
        Host.Frame();
        var again = Go("boot", null, false).AddComponent<PlaySound>();
        again.gameObject.SetActive(true);
        Assert.True(again == null);
        Assert.True(boot.GetComponent<PlaySound>() == PlaySound.Psound);
    }

    /// <summary>
    /// Walks the shop from a declined purchase to an approved one, then through the special sale
    /// and the offer panel, each adding to the Coins left by the step before.
    /// </summary>
    [Fact]
    public void ShopPurchasesAreDeclinedByTheStoreUnlessApprovedThenCreditTheCoins()
    {
        Boot();
        var mask = Mask();
        var home = Go("shangc", null, false);
        var shop = home.AddComponent<Shangcheng>();
        shop.jiage = Txt("price", home);
        shop.Adobject = Go("ad", home);
        shop.freep = Add<Freepanl>("free");
        shop.shangcbtn();
        Assert.True(home.activeSelf && mask.activeSelf);
        // Without approval the purchase is declined. After 0.35 seconds the shop and mask are
        // closed, and neither Coins nor "hsales" has changed.
        shop.buyAction(1);
        Host.Run(0.35f);
        Assert.False(home.activeSelf || mask.activeSelf);
        Assert.Equal(0, Coins);
        Assert.Equal(0, PlayerPrefs.GetInt("hsales"));

        // Once purchases are approved, product 1 credits 45 coins, sets "hsales" to 2 and destroys
        // the banner. Reopening the shop afterwards hides its ad object.
        UnityPurchasing.ApprovePurchasesForTest(true);
        shop.shangcbtn();
        shop.buyAction(1);
        Assert.Equal(45, Coins);
        Assert.Equal(2, PlayerPrefs.GetInt("hsales"));
        Assert.True(Banner().Destroyed);
        Host.Run(0.35f);
        shop.shangcbtn();
        Host.Frame();
        Assert.False(shop.Adobject.activeSelf);
        shop.back();
        Host.Run(0.35f);
        Assert.False(home.activeSelf || mask.activeSelf);
        UnityInAppsIntegration.THIS.RestorePurchases();
        Assert.EndsWith("Current = LinuxPlayer", Debug.Messages.Last());

        var special = Go("special", null, false);
        var sp = special.AddComponent<SpecialPanl>();
        sp.Imagetran = Go("image", special).transform;
        sp.timeText = Txt("time", special);
        var salesGo = Go("sales", null, false);
        sp._sales = salesGo.AddComponent<Sales>();
        // Every public Text field of Sales gets a Text named after the field, so hints exists
        // before Salesbtn writes it.
        foreach (var f in typeof(Sales).GetFields().Where(f => f.FieldType == typeof(Text))) f.SetValue(sp._sales, Txt(f.Name, salesGo));
        special.SetActive(true);
        sp.Salesbtn();
        Host.Frame();
        // The test does not fix the tier in "sales"; it only lies between 1 and 4. The expected
        // coins are therefore looked up from it: tier 2, for example, expects "x 125", a balance
        // of 45 + 125 and the event Totalbuysuccess-1.
        int tier = PlayerPrefs.GetInt("sales");
        int coins = new[] { 45, 125, 200, 550 }[tier - 1];
        Assert.Equal("x " + coins, sp._sales.hints.text);
        sp._sales.buy();
        Assert.Equal(45 + coins, Coins);
        Assert.Contains("[SpecialSale]Totalbuysuccess-" + (tier - 1), TORVONO.FlurryAnalytics.Instance.Events);

        var offer = Go("offer").AddComponent<Offsales>();
        foreach (var f in typeof(Offsales).GetFields().Where(f => f.FieldType == typeof(Text))) f.SetValue(offer, Txt(f.Name, offer.gameObject));
        offer.action();
        int before = Coins;
        offer.buy();
        // The amount is read back from hint after its first two characters, so the check holds for
        // whatever amount action chose.
        Assert.Equal(before + int.Parse(offer.hint.text.Substring(2)), Coins);
    }

    /// <summary>
    /// With "hsales" already at 2 before boot, an approved product 3 still credits its 200 coins.
    /// </summary>
    [Fact]
    public void APurchaseCreditsItsCoinsWhenAnEarlierOneRemovedTheAds()
    {
        PlayerPrefs.SetInt("hsales", 2);
        Boot();
        Mask();
        var shop = Go("shangc", null, false).AddComponent<Shangcheng>();
        UnityPurchasing.ApprovePurchasesForTest(true);
        shop.buyAction(3);
        Assert.Equal(200, Coins);
    }

    /// <summary>The space shop, built as the space scenes hold it; it hides itself on waking.</summary>
    private static space_shangc SpaceShop()
    {
        // The root stays inactive until every field is set. Activating it at the end runs its
        // waking code, after which the shop has hidden itself.
        var root = Go("shop", null, false);
        var shop = root.AddComponent<space_shangc>();
        shop.sc = (RectTransform)Go("sc", root).transform;
        shop.special = Go("special", root);
        shop.timeText = Txt("time", root);
        shop.zuo = Add<Image>("zuo", root);
        shop.you = Add<Image>("you", root);
        shop.deng = new[] { new Sprite(), new Sprite() };
        shop.freep = Add<space_Freepanl>("free");
        root.SetActive(true);
        return shop;
    }

    /// <summary>
    /// Space coins start at 200. A declined product 1 leaves them there. An approved one adds 250
    /// and sets "hsales" to 1 without touching ordinary Coins, and an approved special sale adds
    /// another 1000.
    /// </summary>
    [Fact]
    public void SpaceShopShowsTheFourHourSpecialAndSpaceOffersCreditSpaceCoins()
    {
        Boot();
        var mask = Mask();
        var counter = SpaceCounter();
        var shop = SpaceShop();
        Assert.False(shop.gameObject.activeSelf);
        shop.shangcbtn();
        Assert.True(shop.special.activeSelf);
        // With the special shown, the scroll area is 960 by 1680; when the special has expired,
        // the height is 1370.
        Assert.Equal(new Vector2(960, 1680), shop.sc.sizeDelta);
        Assert.Equal("4:00:00", shop.timeText.text);
        Host.Run(1);
        Assert.Equal("3:59:59", shop.timeText.text);

        shop.buyAction(1);
        Assert.Equal(200, SpaceCoins);
        UnityPurchasing.ApprovePurchasesForTest(true);
        Host.Run(0.35f);
        shop.shangcbtn();
        shop.buyAction(1);
        Assert.Equal(450, SpaceCoins);
        Assert.Equal("450", counter.jinbitext.text);
        Assert.Equal(1, PlayerPrefs.GetInt("hsales"));
        Assert.Equal(0, Coins);

        var sale = Go("spesale").AddComponent<Spesale>();
        sale.open();
        sale.buy();
        Assert.Equal(1450, SpaceCoins);
        Host.Run(0.35f);
        Assert.False(sale.gameObject.activeSelf || mask.activeSelf);
    }

    /// <summary>
    /// Products 0, 10 and 11 raise "hsales" only to 1 and keep the banner. Product 5 raises it to 2
    /// and destroys the banner. A later product 0 leaves it at 2, so the value never drops here.
    /// </summary>
    [Fact]
    public void PurchasesSetHsalesByProductAndOnlyLargerOnesRemoveTheBanner()
    {
        Boot();
        SpaceCounter();
        UnityPurchasing.ApprovePurchasesForTest(true);
        var iap = UnityInAppsIntegration.THIS;
        foreach (int product in new[] { 0, 10, 11 }) iap.BuyProductID(product);
        Assert.Equal(1, PlayerPrefs.GetInt("hsales"));
        Assert.False(Banner().Destroyed);
        iap.BuyProductID(5);
        Assert.Equal(2, PlayerPrefs.GetInt("hsales"));
        Assert.True(Banner().Destroyed);
        iap.BuyProductID(0);
        Assert.Equal(2, PlayerPrefs.GetInt("hsales"));
    }

    /// <summary>
    /// timeSecond counts down from "sctime". A fresh start gives 14400 and sets the next "speDate"
    /// 3 to 6 days ahead. A start 1000 seconds back gives 13400, one five hours back gives 0, and
    /// once "speDate" is today a full 14400 is given again.
    /// </summary>
    [Fact]
    public void SpecialTimerRunsFourHoursThenWaitsForItsNextDate()
    {
        Assert.Equal(4 * 3600, space_shangc.timeSecond());
        var next = Convert.ToDateTime(PlayerPrefs.GetString("speDate")) - DateTime.Now.Date;
        Assert.InRange(next.TotalDays, 3, 6);
        PlayerPrefs.SetString("sctime", DateTime.Now.AddSeconds(-1000).ToString("yyyy-MM-dd HH:mm:ss"));
        Assert.Equal(4 * 3600 - 1000, space_shangc.timeSecond());
        PlayerPrefs.SetString("sctime", DateTime.Now.AddHours(-5).ToString("yyyy-MM-dd HH:mm:ss"));
        Assert.Equal(0, space_shangc.timeSecond());
        PlayerPrefs.SetString("speDate", DateTime.Now.ToShortDateString());
        Assert.Equal(4 * 3600, space_shangc.timeSecond());

        Boot();
        Mask();
        PlayerPrefs.SetString("sctime", DateTime.Now.AddHours(-5).ToString("yyyy-MM-dd HH:mm:ss"));
        var shop = SpaceShop();
        // An expired special stays hidden when the shop opens, and the scroll height drops to
        // 1370.
        shop.shangcbtn();
        Assert.False(shop.special.activeSelf);
        Assert.Equal(new Vector2(960, 1370), shop.sc.sizeDelta);
    }

    /// <summary>
    /// The sale runs 600 seconds from "Salestime". At 590 seconds in it shows "00:10", and at 601
    /// the panel turns itself off on activation. A "Salesdate" two days back starts a new sale at
    /// "10:00".
    /// </summary>
    [Fact]
    public void SpecialSaleOffersTenMinutesThenNothingUntilTwoDaysLater()
    {
        var special = Go("special", null, false);
        var sp = special.AddComponent<SpecialPanl>();
        sp.Imagetran = Go("image", special).transform;
        sp.timeText = Txt("time", special);
        special.SetActive(true);
        Assert.True(special.activeSelf);
        Assert.Equal("10:00", sp.timeText.text);
        Assert.InRange(PlayerPrefs.GetInt("sales"), 1, 4);

        special.SetActive(false);
        PlayerPrefs.SetString("Salestime", DateTime.Now.AddSeconds(-590).ToString("yyyy-MM-dd HH:mm:ss"));
        special.SetActive(true);
        Assert.Equal("00:10", sp.timeText.text);
        special.SetActive(false);
        PlayerPrefs.SetString("Salestime", DateTime.Now.AddSeconds(-601).ToString("yyyy-MM-dd HH:mm:ss"));
        special.SetActive(true);
        Assert.False(special.activeSelf);

        PlayerPrefs.SetString("Salesdate", DateTime.Now.AddDays(-2).ToShortDateString());
        special.SetActive(true);
        Assert.True(special.activeSelf);
        Assert.Equal("10:00", sp.timeText.text);
    }
}
