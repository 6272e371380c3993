/*
 * Exercises the game's mesh graphics, timed effects, touch handlers, pooled badges, Android
 * bridges and small utility classes through xUnit facts. Each fact builds GameObjects with shared
 * helpers such as Go and Add, advances simulated time with Host.Run or Host.Frame, and asserts on
 * the resulting vertices, transforms, colours and PlayerPrefs values. Most setups create an object
 * inactive, wire its public fields, then activate it, so the component's lifecycle code sees the
 * wired references. Several facts read and write static state such as ShareClass flags,
 * dailyjibi.jinbi and PlayerPrefs, so the order of calls inside a fact matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using WSUtils;
using Xunit;

/// <summary>Meshes, effects, Android bridges, utilities.</summary>
public class ComponentTests : SharedTest
{
    /// <summary>
    /// Creates a Graphic of type T on an inactive object, sets its rect size, and only then
    /// activates it, so the first mesh build already uses the given width and height that the mesh
    /// tests read straight after.
    /// </summary>
    private static T Sized<T>(float w, float h) where T : Graphic
    {
        var g = Go(typeof(T).Name, null, false).AddComponent<T>();
        g.rectTransform.sizeDelta = new Vector2(w, h);
        g.gameObject.SetActive(true);
        return g;
    }

    /// <summary>
    /// Reduces each vertex to its position, so assertions compare geometry without colour or UV
    /// data getting in the way.
    /// </summary>
    private static IEnumerable<Vector3> Positions(Graphic g) { return g.vertices.Select(v => v.position); }

    [Fact]
    public void MeshesBuildTheVerticesTheirRectsAndPointsCallFor()
    {
        // For a 100 by 50 rect centred on its pivot, the circle's quad runs from -50 to 50 in x
        // and from -25 to 25 in y, in the asserted order bottom-left, top-left, top-right,
        // bottom-right.
        var circle = Sized<Circle>(100, 50);
        circle.color = Color.white;
        Assert.Equal(new[] { new Vector3(-50, -25), new Vector3(-50, 25), new Vector3(50, 25), new Vector3(50, -25) }, Positions(circle));

        var round = Sized<UIRadiusRectangle>(400, 100);
        round.color = Color.white;
        var moving = Sized<UIMovingCharBg>(200, 40);
        moving.color = Color.white;
        // Each tuple pairs a graphic with the largest x, the depth below zero in y and the corner
        // radius its rounded outline is expected to show.
        foreach (var (g, w, h, r) in new (Graphic, float, float, float)[] { (round, 200, 50, 20), (moving, 120, 30, 30) })
        {
            var p = Positions(g).ToList();
            Assert.Equal(140, p.Count);
            Assert.Equal(w, p.Max(v => v.x), 3);
            Assert.Equal(-h, p.Min(v => v.y), 3);
            // The sharp corner point (w, h) must be absent, which shows the corner is rounded
            // rather than squared off.
            Assert.DoesNotContain(new Vector3(w, h), p);
            // Vertices 14 to 43 form one corner arc, and each lies exactly r from the arc centre
            // (w - r, h - r). For the 400 by 100 rectangle, that means 20 units from (180, 30).
            Assert.All(p.Skip(14).Take(30), v => Assert.Equal(r, (v - new Vector3(w - r, h - r)).magnitude, 3));
            // Both shapes are pinned at 140 vertices and 372 indices, which is 124 triangles, so
            // any change to the segment count shows up here.
            Assert.Equal(372, g.triangles.Count);
        }

        // The Bezier line is configured while inactive, so its three control points are in place
        // before activation builds the 400 vertices.
        var bezier = Go("bezier", null, false).AddComponent<BezierLine>();
        (bezier.StartPoint, bezier.MiddlePoint, bezier.EndPoint) = (Vector3.zero, new Vector3(0, 10), new Vector3(10, 0));
        bezier.gameObject.SetActive(true);
        Assert.Equal(400, bezier.vertices.Count);
        // At t = 0.5 the quadratic form (1-t)²P0 + 2t(1-t)P1 + t²P2 gives 0.25·(0,0) + 0.5·(0,10)
        // + 0.25·(10,0) = (2.5, 5).
        Assert.Equal(new Vector3(2.5f, 5), bezier.getPoint(0.5f));
        Assert.Equal(0.5f, (bezier.vertices[399].position - bezier.EndPoint).magnitude, 3);
        // Alpha is sampled at four vertex indices along the line and pinned to exact byte values,
        // so the fade pattern along the curve is checked.
        Assert.Equal(new byte[] { 0x4e, 0x5f, 0x9e, 0xa3 }, new[] { 0, 60, 120, 200 }.Select(i => bezier.vertices[i].color.a));

        var line = Sized<UIMeshLine>(100, 100);
        line.points = new List<LinePoint> { new LinePoint { point = new Vector2(0, 0) }, new LinePoint { point = new Vector2(10, 0) } };
        line.color = Color.white;
        // A straight two-point line from (0,0) to (10,0) becomes one quad that reaches 5 units to
        // either side of the segment.
        Assert.Equal(new[] { new Vector3(0, -5), new Vector3(0, 5), new Vector3(10, 5), new Vector3(10, -5) }, Positions(line));
        // Turning on the curve for the first point with an offset of (0, 20) bends the segment,
        // and the rebuild turns it into 40 vertices.
        line.points[0].isNextCurve = true;
        line.points[0].nextCurveOffset = new Vector2(0, 20);
        // Assigning color again marks the graphic dirty, so the mesh is rebuilt with the edited
        // points before it is read.
        line.color = Color.white;
        Assert.Equal(40, line.vertices.Count);
        // The last vertex still lies 5 units, the same half-thickness as the straight line, from
        // the end point (10, 0).
        Assert.Equal(5, (line.vertices[39].position - new Vector3(10, 0)).magnitude, 3);
    }

    [Fact]
    public void EffectsMoveTheirTargetsAndClearUp()
    {
        var arc = Host.Asset(Go("arc")).AddComponent<ArcMove>();
        (arc.end, arc.size, arc.isbig) = (new Vector3(100, 200), 200, true);
        // The configured ArcMove is cloned with Instantiate; the assertions follow the clone,
        // while arc keeps the end point to compare against.
        var coin = UnityEngine.Object.Instantiate(arc);
        Host.Run(0.25f);
        // Midway through the flight, with size 200 and isbig set, the clone has grown above unit
        // scale.
        Assert.True(coin.transform.localScale.x > 1);
        Host.Run(0.3f);
        // Unity's overloaded equality reports a destroyed object as null, so after 0.55 seconds in
        // total the clone has removed itself.
        Assert.True(coin == null);
        Assert.Equal(arc.end, coin.transform.position);

        var sky = Add<bj>("sky");
        var star = Host.Asset(Go("star")).AddComponent<Bjxing>();
        (star.rt, star.im) = ((RectTransform)star.transform, star.gameObject.AddComponent<Image>());
        sky.bjxing = star.transform;
        // After 20 seconds of simulated time the sky holds 20 clones of the star template, and
        // every clone's speed is at least 2 in x and 5 in y in magnitude.
        Host.Run(20);
        Assert.Equal(20, sky.transform.childCount);
        Assert.All(sky.transform.Cast<Transform>(), t => Assert.True(Math.Abs(t.GetComponent<Bjxing>().speed.x) >= 2 && Math.Abs(t.GetComponent<Bjxing>().speed.y) >= 5));

        var play = Go("play", null, false).AddComponent<playbtn>();
        (play.img1, play.img2) = (Add<Image>("ring1", play.gameObject), Add<Image>("ring2", play.gameObject));
        // The ring starts at the pinned alpha, fades to zero over 2 seconds and is back at the
        // start value 0.3 seconds later, so the pulse repeats.
        play.gameObject.SetActive(true);
        Assert.Equal(0.28627452f, play.img1.color.a, 4);
        Host.Run(2);
        Assert.Equal(0, play.img1.color.a, 4);
        Host.Run(0.3f);
        Assert.Equal(0.28627452f, play.img1.color.a, 4);

        var hint = Go("hint", null, false).AddComponent<hintScal>();
        (hint.lizi1, hint.lizi2, hint.size) = (Go("a", hint.gameObject).transform, Go("b", hint.gameObject).transform, 166);
        hint.gameObject.SetActive(true);
        // One frame after activation the first particle transform is scaled to (2, 1, 2) for size
        // 166, and by 0.6 seconds hintScal has destroyed its own object.
        Host.Frame();
        Assert.Equal(new Vector3(2, 1, 2), hint.lizi1.localScale);
        Host.Run(0.6f);
        Assert.True(hint == null);

        var dash = Add<Hxuxian>("dash");
        dash.mRec = (RectTransform)dash.transform;
        dash.cancao = (RectTransform)Go("target").transform;
        dash.cancao.anchoredPosition = new Vector2(30, 40);
        // The target at (30, 40) is sqrt(30² + 40²) = 50 units away, giving a dash 50 long and 4
        // high, turned by atan2(40, 30) ≈ 53.13 degrees.
        dash.xiuzhen();
        Assert.Equal(new Vector2(50, 4), dash.mRec.sizeDelta);
        Assert.Equal(53.13f, dash.transform.eulerAngles.z, 2);
        // Four segments are listed. After 10 seconds the list has rotated by one, moving the last
        // segment to the front, and the first three sit 700 units apart at -700, 0 and 700.
        dash.rtran = Enumerable.Range(0, 4).Select(i => (RectTransform)Go("seg" + i, dash.gameObject).transform).ToList();
        var segs = dash.rtran.ToList();
        dash.setPoint(new Vector2(5, 5));
        Host.Run(10);
        Assert.Equal(new[] { segs[3], segs[0], segs[1], segs[2] }, dash.rtran);
        Assert.Equal(new[] { -700f, 0, 700 }, dash.rtran.Take(3).Select(r => (float)Math.Round(r.anchoredPosition.x)));

        var reset = Add<Chongzhi>("reset");
        (reset.tishi, reset.guanyun, reset.restbtn) = (Go("tip", null, false).transform, Add<Image>("halo", reset.gameObject), Add<Image>("btn"));
        reset.sp = new[] { new Sprite(), new Sprite() };
        // StartAct shows the tip and swaps the button to the second sprite. After 2 seconds the
        // object has turned a full -360 degrees, and stopAct then hides the halo and tip and
        // restores the first sprite.
        reset.StartAct();
        Assert.True(reset.tishi.gameObject.activeSelf && reset.restbtn.sprite == reset.sp[1]);
        Host.Run(2);
        Assert.Equal(-360, reset.transform.localEulerAngles.z, 2);
        reset.stopAct();
        Assert.False(reset.guanyun.gameObject.activeSelf || reset.tishi.gameObject.activeSelf);
        Assert.Same(reset.sp[0], reset.restbtn.sprite);

        // Both demo components share one inactive object, so activation starts them together.
        // After one second both cubes are at (-2, 2, 0); after two, cubeB is back at the origin
        // while the sequence has moved its target to (4, 2, 0) with a y scale of 0.2.
        var demo = Go("demo", null, false);
        var basics = demo.AddComponent<Basics>();
        (basics.cubeA, basics.cubeB) = (Go("a").transform, Go("b").transform);
        var seq = demo.AddComponent<Sequences>();
        seq.target = Go("t").transform;
        demo.SetActive(true);
        Host.Run(1);
        Assert.Equal(new Vector3(-2, 2, 0), basics.cubeA.position);
        Assert.Equal(new Vector3(-2, 2, 0), basics.cubeB.position);
        Host.Run(1);
        Assert.Equal(Vector3.zero, basics.cubeB.position);
        Assert.Equal(new Vector3(4, 2, 0), seq.target.position);
        Assert.Equal(0.2f, seq.target.localScale.y, 3);
    }

    [Fact]
    public void TouchEffectsFollowThePointerAndTheBadgesComeFromThePool()
    {
        // While this mask is active it keeps Buttonclick from reacting, as checked further down.
        var mask = Mask();
        var finger = Go("finger", null, false).AddComponent<fingermove>();
        (finger.zhepanl, finger.lizi) = (mask, Go("lizi").AddComponent<ParticleSystem>());
        finger.gameObject.SetActive(true);
        // Pressing at screen point (10, 20) moves the finger there with z fixed at 100. The
        // particles start only on the next frame and stop on release.
        Host.Press(null, new Vector2(10, 20));
        Assert.Equal(new Vector3(10, 20, 100), finger.transform.position);
        Host.Frame();
        Assert.True(finger.lizi.isPlaying);
        Host.Release();
        Assert.False(finger.lizi.isPlaying);

        var key = Add<Buttonclick>("key");
        (key.ying, key.normal) = (Go("down", key.gameObject, false), Go("up", key.gameObject));
        Host.Press(key.gameObject);
        Assert.True(key.ying.activeSelf && !key.normal.activeSelf);
        Host.Release();
        Assert.False(key.ying.activeSelf);
        // With the mask active the same press leaves ying hidden. The mask is turned off again
        // afterwards so it does not block later checks.
        mask.SetActive(true);
        Host.Press(key.gameObject);
        Assert.False(key.ying.activeSelf);
        Host.Release();
        mask.SetActive(false);

        Boot();
        var words = Go("epanl", null, false).AddComponent<Epanl>();
        words.valuePanl = Go("value", words.gameObject).transform;
        var inside = Add<Evaluepanl>("bg", words.gameObject);
        inside.e = words;
        // dianji(true) opens the panel, and after 0.3 seconds it is shown and ShareClass.Epanlf is
        // set.
        words.dianji(true);
        Host.Run(0.3f);
        Assert.True(words.gameObject.activeSelf && ShareClass.Epanlf);
        // A press on the Evaluepanl background keeps the panel open, whereas a press on nothing
        // closes it within 0.3 seconds and clears the flag.
        Host.Press(inside.gameObject);
        Host.Release();
        Assert.True(words.gameObject.activeSelf);
        Host.Press(null);
        Host.Release();
        Host.Run(0.3f);
        Assert.False(words.gameObject.activeSelf || ShareClass.Epanlf);

        var help = Add<helpbtn>("help");
        (help.im, help.yin, help.btn) = (new[] { new Sprite(), new Sprite() }, Add<Image>("yin"), Add<Image>("btn"));
        help.yin.color = new Color(1, 1, 1, 0);
        // set() fades yin in to full alpha over 0.4 seconds and out again over the next 0.4. It
        // shows the second sprite until clear() puts back the first.
        help.set();
        Host.Run(0.4f);
        Assert.Equal(1, help.yin.color.a, 3);
        Host.Run(0.4f);
        Assert.Equal(0, help.yin.color.a, 3);
        Assert.Same(help.im[1], help.btn.sprite);
        help.clear();
        Assert.Same(help.im[0], help.btn.sprite);
        var line = Go("line", null, false).AddComponent<helpxian>();
        line.yin = Add<Image>("yin", line.gameObject);
        // helpxian's set() activates its object and clear() deactivates it.
        line.set();
        Assert.True(line.gameObject.activeSelf);
        line.clear();
        Assert.False(line.gameObject.activeSelf);

        var badges = Add<guli>("guli");
        badges.p = Enumerable.Range(0, 6).Select(i => new Sprite()).ToArray();
        badges.praert = Go("badges").transform;
        var badge = Host.Asset(Go("badge")).AddComponent<guliimage>();
        (badge.im, badge.p, badge.p1) = (Add<Image>("im", badge.gameObject), Add<ParticleSystem>("p", badge.gameObject), Add<ParticleSystem>("p1", badge.gameObject));
        badge.gameObject.AddComponent<CanvasGroup>();
        badges.gpro = badge;
        var shown = new List<Sprite>();
        // Six guliAction calls each show a guliimage at (0, 60) with a sprite from p. Once its
        // particles have played and 1.35 seconds have passed, the badge hides with its CanvasGroup
        // alpha back at 1.
        for (int i = 0; i < 6; i++)
        {
            badges.guliAction();
            var b = badges.praert.GetChild(0).GetComponent<guliimage>();
            Assert.Equal(new Vector2(0, 60), ((RectTransform)b.transform).anchoredPosition);
            shown.Add(b.im.sprite);
            Host.Run(0.35f);
            Assert.True(b.p.isPlaying);
            Host.Run(1);
            Assert.False(b.gameObject.activeSelf);
            Assert.Equal(1, b.GetComponent<CanvasGroup>().alpha);
        }
        // Only one child ever exists under praert, so every call reuses the hidden badge rather
        // than adding another, and all six sprites appear once each.
        Assert.Equal(1, badges.praert.childCount);
        Assert.Equal(6, shown.Distinct().Count());
    }

    [Fact]
    public void CoinsHopAndJumpWhenTheSpinPays()
    {
        // Two dailyjibi objects end up in the static dailyjibi.jinbi list in creation order and
        // rise above y = 0; dong() makes each settle at y = 80 within 8 seconds.
        var coins = Enumerable.Range(0, 2).Select(i => Add<dailyjibi>("coin" + i)).ToList();
        Host.Run(1);
        Assert.Equal(coins, dailyjibi.jinbi);
        Assert.All(coins, c => Assert.True(c.transform.localPosition.y > 0));
        dailyjibi.dong();
        Host.Run(8);
        Assert.All(coins, c => Assert.Equal(80, c.transform.localPosition.y, 3));
    }

    [Fact]
    public void RoundRectangleRedrawsWithANewRadioOnInvalid()
    {
        var round = Sized<UIRadiusRectangle>(400, 100);
        round.Radio = 0.25f;
        // After Radio is set to 0.25, Invalid() rebuilds the mesh, and the top edge now has a
        // vertex at x = 150, which is 50 short of the half-width of 200.
        round.Invalid();
        Assert.Contains(new Vector3(150, 50), Positions(round));
    }

    [Fact]
    public void CircleCoversItsWholeRect()
    {
        var circle = Sized<Circle>(120, 60);
        circle.color = Color.white;
        var p = Positions(circle).ToList();
        var t = circle.triangles;
        // Sums each triangle's area as half the absolute 2D cross product of two edges. Triangles
        // that cover the 120 by 60 rect exactly, with no overlap, add up to 120 × 60 = 7200.
        float area = 0;
        for (int i = 0; i < t.Count; i += 3)
        {
            Vector3 a = p[t[i + 1]] - p[t[i]], b = p[t[i + 2]] - p[t[i]];
            area += Math.Abs(a.x * b.y - a.y * b.x) / 2;
        }
        Assert.Equal(7200, area);
    }

    [Fact]
    public void AndroidBridgesRunThroughTheDeviceStandIn()
    {
        var results = new List<DialogResult>();
        var dialog = AndroidDialog.Show("Quit", "Leave?", "Yes", "No", "Later");
        dialog.OnComplete = results.Add;
        // Four callbacks yield three results, so one of the last two arguments adds nothing to the
        // list.
        foreach (var arg in new[] { "1", "0", "-1", "2" }) dialog.OnMessagePopUpCallBack(arg);
        Assert.Equal(new[] { DialogResult.OK, DialogResult.NO, DialogResult.NEUTRAL }, results);

        var boot = Boot();
        // showInter(0) reports false before initialize() has run; after it, every registered
        // listener names the Java interface shown.
        Assert.False(ConfigUtilityClient.showInter(0));
        ConfigUtilityClient.initialize();
        Assert.All(ConfigUtilityClient.interadListener, l => Assert.Equal("com.utility.ad.interstitial.InterstitialAdListener", l.javaInterface));
        // With guan at 12 the ad call returns false and logs its not-loaded message; at 34 it also
        // returns false but logs nothing.
        ShareClass.guan = 12;
        Assert.False(AD.ad.guangao());
        Assert.Equal("initial not loaded", Debug.Messages.Last());
        Debug.Messages.Clear();
        ShareClass.guan = 34;
        Assert.False(AD.ad.guangao());
        Assert.Empty(Debug.Messages);

        Singleton<GameModel>.Instance.transferGameData();
        Assert.True(PlayerPrefsPlus.GetBool("transferGameData"));
        // getOldVersionHintCount is private, so it is reached through reflection on the booted
        // GameData. Afterwards Coins is 8, "hsales" reads 0 and "rted" is absent.
        typeof(GameData).GetMethod("getOldVersionHintCount", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(boot.GetComponent<GameData>(), null);
        Assert.Equal(8, Coins);
        Assert.Equal(0, PlayerPrefs.GetInt("hsales"));
        Assert.False(PlayerPrefs.HasKey("rted"));

        // Adding TapjoyUnityInit installs the Android API binding.
        Add<TapjoyUnity.Internal.TapjoyUnityInit>("tapjoy");
        Assert.True(TapjoyUnity.Internal.ApiBindingAndroid.Installed);
        Assert.Equal("", new TapjoyUnity.TapjoyCallbacksSample().GetFyberUserId());
    }

    [Fact]
    public void UtilitiesConvertColoursPivotsTimesAndCounters()
    {
        // Six digits are read as RRGGBB with alpha 255, so ff8000 gives (255, 128, 0, 255). Eight
        // digits after 0x are read alpha first: 80, then 00, 10, 20, which gives (0, 16, 32, 128).
        Assert.Equal(new Color32(255, 128, 0, 255), (Color32)ColorUtil.hexToColor("#ff8000"));
        Assert.Equal(new Color32(0, 16, 32, 0x80), (Color32)ColorUtil.hexToColor("0x80001020"));

        var rt = (RectTransform)Go("rect").transform;
        (rt.sizeDelta, rt.localPosition) = (new Vector2(100, 50), new Vector3(10, 10));
        // SetPivot keeps the rect in place by moving localPosition. Going from the default centre
        // pivot to (0, 1) on a 100 by 50 rect shifts x by -50 and y by +25, so (10, 10) becomes
        // (-40, 35).
        rt.SetPivot(new Vector2(0, 1));
        Assert.Equal(new Vector3(-40, 35), rt.localPosition);
        var text = Add<Text>("label");
        text.text = "abcd";
        // The Text overload does the same for a label; here a right-edge pivot moves its position
        // to (14, 0).
        text.SetPivot(new Vector2(1, 0.5f));
        Assert.Equal(new Vector3(14, 0), text.transform.localPosition);

        // The utility value is read before UtcNow, so the difference is 0, or -1 if a second
        // boundary passes between the two reads.
        Assert.InRange(CommonUtil.CurrentTimeSeconds() - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -1, 0);
        // A missing key returns the supplied default.
        Assert.True(PlayerPrefsPlus.GetBool("flag", true));
        PlayerPrefsPlus.SetBool("flag", false);
        Assert.False(PlayerPrefsPlus.GetBool("flag", true));
        Assert.Equal(42, PlayerPrefsPlus.GetTimeSeconds("t", 42));
        // 1234567890123 is beyond the int range, so the round trip shows the value is kept as a
        // long.
        PlayerPrefsPlus.SetTimeSeconds("t", 1234567890123);
        Assert.Equal(1234567890123, PlayerPrefsPlus.GetTimeSeconds("t", 0));

        // Two wins and one launch give a total of 2, also stored under "total_win_count", a launch
        // count of 1, and a launch time within a second of now.
        SerchData.AddWinCount();
        SerchData.AddWinCount();
        SerchData.Lanuch();
        Assert.Equal(2, SerchData.TotalWinCount);
        Assert.Equal(2, PlayerPrefs.GetInt("total_win_count"));
        Assert.Equal(1, SerchData.LanuchCount);
        Assert.InRange(CommonUtil.CurrentTimeSeconds() - SerchData.LanuchTimeInSeconds, 0, 1);

        // Entries are stored under "jie" plus the level, separated by semicolons, each made of
        // comma-separated letters. panduan is true for A, C; false for C alone after reloading;
        // and false for level 10, whose key is not set here.
        PlayerPrefs.SetString("jie200", "-1,A,B;A,C;B,A");
        var check = new Canfinish();
        check.jieinit(200);
        Assert.True(check.panduan(new List<string> { "A", "C" }));
        check.jieinit(200);
        Assert.False(check.panduan(new List<string> { "C" }));
        check = new Canfinish();
        check.jieinit(10);
        Assert.False(check.panduan(new List<string> { "A" }));
    }

    [Fact]
    public void CanfinishDropsAStoredWordThatRunsOutOfLetters()
    {
        // The letters C, A, T, S lack the O of the middle stored entry, yet panduan still returns
        // true for them.
        PlayerPrefs.SetString("jie205", "C,A,T;C,O,W;C,A,T,S");
        var check = new Canfinish();
        check.jieinit(205);
        Assert.True(check.panduan(new List<string> { "C", "A", "T", "S" }));
    }
}
