// Helpers for the tests of the shared panels and components.
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public abstract class SharedTest : GameTest
{
    /// <summary>The scene's dim mask, as the scene's controller hands it to both panel helpers.</summary>
    protected static GameObject Mask()
    {
        var mask = Go("zhepanl", null, false);
        DialogAnimationTool.zhepanl = ShareClass.zhepanl = mask;
        return mask;
    }

    /// <summary>A button under parent whose onClick calls action, as the scene wires it.</summary>
    protected static GameObject Btn(string name, GameObject parent, UnityAction action)
    {
        var button = Add<Button>(name, parent);
        button.onClick.AddListener(action);
        return button.gameObject;
    }

    protected static Text Txt(string name, GameObject parent) { return Add<Text>(name, parent); }

    protected static int Coins { get { return PlayerPrefs.GetInt("Totalcoin"); } }

    protected static int SpaceCoins { get { return PlayerPrefs.GetInt("space_coin"); } }

    /// <summary>The banner AD.Start built (the ad plug-in shows it; the game keeps it private).</summary>
    protected static BannerView Banner(string field = "bannerView")
    {
        return (BannerView)typeof(AD).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AD.ad);
    }

    /// <summary>The space coin counter of the space scenes.</summary>
    protected static scjinbi SpaceCounter()
    {
        var go = Go("jinbi", null, false);
        var counter = go.AddComponent<scjinbi>();
        counter.jinbitext = Txt("text", go);
        counter.jinbiyun = Add<Image>("yun", go);
        go.SetActive(true);
        return counter;
    }

    /// <summary>The word-search coin counter (search mode shows the bare number).</summary>
    protected static jinbi SearchCounter()
    {
        jinbi.isSerch = true;
        var go = Go("jinbi", null, false);
        go.AddComponent<jinbi>().hintsnum = Txt("num", go);
        go.SetActive(true);
        Host.Frame();
        return go.GetComponent<jinbi>();
    }
}
