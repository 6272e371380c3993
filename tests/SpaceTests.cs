/*
 * Drives the space mode from the start screen with its daily spin, through the pack pages and the
 * level list, to the level screen with its keys, cells, hints, help, menu, rate prompt and offers.
 * Each screen builder wires every component field first, then calls SetActive(true) and runs one
 * Host frame, so the components wake with their fields assigned. Tests move state through
 * PlayerPrefs keys such as "space_finishnum", "space_coin" and "space_nowL" and through the static
 * ShareClass.Pack and ShareClass.guan. Results are read back from shown text, cell letters, coin
 * counters and the loaded scene name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

/// <summary>The space mode's start, pack pages, level list, level screen, hints, menu and offers.</summary>
public class SpaceTests : GameTest
{
    /// <summary>
    /// Every GameScreen build overwrites this with the hint button's shaker, so the shake test
    /// reads the one from the latest screen.
    /// </summary>
    private static hintBtnshake hintShake;

    private static Text Tx(string name, GameObject parent, bool active = true) { return Go(name, parent, active).AddComponent<Text>(); }

    private static Image Im(string name, GameObject parent) { return Add<Image>(name, parent); }

    private static RectTransform Rt(string name, GameObject parent, bool active = true) { return (RectTransform)Go(name, parent, active).transform; }

    /// <summary>
    /// The sprites are named s0, s1 and so on, so a test can tell which one was assigned.
    /// </summary>
    private static Sprite[] Sp(int n) { return Enumerable.Range(0, n).Select(i => new Sprite { name = "s" + i }).ToArray(); }

    /// <summary>
    /// Adds each given call as a click listener, in order, so one button can run two handlers, as
    /// the guide's yes button does.
    /// </summary>
    private static Button Btn(string name, GameObject parent, params UnityAction[] calls)
    {
        var b = Add<Button>(name, parent);
        foreach (var c in calls) b.onClick.AddListener(c);
        return b;
    }

    private static GameObject Asset(string name) { return Host.Asset(Go(name)); }

    /// <summary>
    /// Supplies the ArcMove transform used by the coin and leaf counters and by the level screen's
    /// hintobj.
    /// </summary>
    private static Transform Arc() { return Asset("arc").AddComponent<ArcMove>().transform; }

    /// <summary>
    /// Enumerating a Transform yields only its direct children; children without a T are skipped.
    /// </summary>
    private static List<T> Kids<T>(Transform t) { return t.Cast<Transform>().Select(c => c.GetComponent<T>()).Where(c => c != null).ToList(); }

    /// <summary>Boot, with help already seen unless asked.</summary>
    private static void SpaceBoot(bool help = true)
    {
        Boot();
        // Setting "help" to 1 keeps the help pages from opening on the first level. The help test
        // passes false to see them.
        if (help) PlayerPrefs.SetInt("help", 1);
    }

    /// <summary>The coin counter and the leaf counter the space screens hold.</summary>
    private static void Counters(GameObject root)
    {
        // Each screen builder calls this first; tests later read these counters through
        // scjinbi.single and suye.single.
        var coins = Add<scjinbi>("coins", root);
        coins.jinbitext = Tx("num", coins.gameObject);
        coins.jibiArc = Arc();
        coins.jinbiyun = Im("yun", coins.gameObject);
        var leaves = Add<suye>("suye", root);
        leaves.suyenum = Tx("num", leaves.gameObject);
        leaves.yeArc = Arc();
        leaves.yeimage = Go("ye", leaves.gameObject).transform;
    }

    private static jindu Jindu(GameObject root)
    {
        var jd = Add<jindu>("jindu", root);
        jd.gameObject.AddComponent<CanvasGroup>();
        jd.su = Rt("tree", root);
        jd.sujdimg = Im("bar", jd.gameObject);
        jd.sujdText = Tx("text", jd.gameObject);
        return jd;
    }

    private static space_Startcontrol StartScreen()
    {
        var root = Go("Space_Start", null, false);
        Counters(root);
        var start = Add<space_Startcontrol>("start", root);
        start.su = Im("su", root);
        start.suying = Im("suying", root);
        start.zhepanl = Go("zhepanl", root, false);
        var panel = Go("daily", root, false);
        var day = start.day = panel.AddComponent<Daily>();
        // Six reels each get one digit Text. The start test reads reels 3 to 5 as the three-digit
        // amount won.
        day.btn = Enumerable.Range(0, 6).Select(i => Rt("reel" + i, panel)).ToArray();
        day.text = day.btn.Select(b => Tx("digit", b.gameObject)).ToArray();
        day.spinbtn = Btn("spin", panel, day.spin);
        day.guanbtn = Btn("close", panel, day.guan).gameObject;
        Add<dailyjibi>("coin", panel);
        // The extra frame lets the screen's first update run before the test reads what it shows.
        root.SetActive(true);
        Host.Frame();
        return start;
    }

    private static pagelevel PackButton(GameObject parent)
    {
        var p = Add<pagelevel>("pack", parent);
        var g = p.gameObject;
        // Every pack starts half transparent and not interactable, so any interactable pack shows
        // a change made by the page screen.
        var group = g.AddComponent<CanvasGroup>();
        group.alpha = 0.5f;
        group.interactable = false;
        p.title = Tx("title", g);
        p.imtitle = Im("im", g);
        p.guige = Tx("size", g);
        p.kuang = Im("frame", g);
        p.finishim = Im("done", g);
        p.Tf = Tx("progress", g, false);
        p.saog = Rt("sweep", g, false);
        p.gou = new Sprite { name = "gou" };
        p.k = new Sprite { name = "k" };
        // A click calls selectPage. The pages test uses this both to open a pack and to see a
        // locked pack ignored.
        g.AddComponent<Button>().onClick.AddListener(p.selectPage);
        return p;
    }

    /// <summary>The pack pages: page 0 with packs 0-1, then four packs a page.</summary>
    private static space_PageControl PageScreen(out List<pagelevel> packs)
    {
        var root = Go("Space_Page", null, false);
        Counters(root);
        var page = Add<space_PageControl>("pages", root);
        page.zhepanl = Go("zhepanl", root, false);
        page.speobj = Go("special", root, false);
        page.rectS = Rt("scroll", root);
        page.rectS.sizeDelta = new Vector2(1080, 1600);
        page.cont = Rt("content", page.rectS.gameObject);
        packs = new List<pagelevel>();
        // Page 0 gets two packs and pages 1 and 2 get four each, appended in order. That makes ten
        // packs, and packs[i] is pack i.
        for (int num = 0; num < 3; num++)
        {
            var panel = Add<pangePanl>("page" + num, page.cont.gameObject);
            panel.gameObject.AddComponent<CanvasGroup>().alpha = 0.5f;
            panel.num = num;
            panel.titleT = Tx("title", panel.gameObject);
            panel.szx = new[] { Im("a", panel.gameObject), Im("b", panel.gameObject), Im("c", panel.gameObject) };
            panel.szxSp = Sp(3);
            panel.pagel = Enumerable.Range(0, num == 0 ? 2 : 4).Select(i => PackButton(panel.gameObject)).ToArray();
            packs.AddRange(panel.pagel);
        }
        root.SetActive(true);
        Host.Frame();
        return page;
    }

    private static space_Guancontrol LevelScreen(out List<Guanlevel> rows)
    {
        var root = Go("Space_Guan", null, false);
        Counters(root);
        var list = Add<space_Guancontrol>("levels", root);
        list.title = Tx("title", root);
        list.zhepanl = Go("zhepanl", root, false);
        list.speobj = Go("special", root, false);
        list.rects = Rt("scroll", root);
        list.rects.sizeDelta = new Vector2(1080, 500);
        list.cont = Rt("content", list.rects.gameObject);
        // The row asset is copied per level. The returned rows are the Guanlevel children of cont
        // after the frame, one per level of ShareClass.Pack, for example five for pack 1.
        var row = Asset("row");
        var lv = row.AddComponent<Guanlevel>();
        var group = row.AddComponent<CanvasGroup>();
        group.alpha = 0.5f;
        group.interactable = false;
        lv.levelT = Tx("level", row);
        lv.levelS = Tx("state", row);
        lv.yuanG = Tx("num", row);
        lv.saog = Rt("sweep", row, false);
        lv.suo = Im("lock", row);
        lv.suos = Sp(2);
        lv.kuang = Im("frame", row);
        lv.k = new Sprite();
        lv.yuan = Im("ball", row);
        lv.T = Enumerable.Range(0, 4).Select(i => Tx("key" + i, row, false)).ToArray();
        row.AddComponent<Button>().onClick.AddListener(lv.guanbtn);
        list.guan = row.transform;
        root.SetActive(true);
        Host.Frame();
        rows = Kids<Guanlevel>(list.cont);
        return list;
    }

    /// <summary>
    /// With five levels finished, the tree shows stage shu03 and ten leaves, and on the first visit
    /// of the day the daily panel and the mask are open.
    /// </summary>
    [Fact]
    public void StartShowsTheTreeAndTheDailySpinOnceADayThenPlaysOrGoesBack()
    {
        SpaceBoot();
        PlayerPrefs.SetInt("space_finishnum", 5);
        var start = StartScreen();
        Assert.Equal(1, PlayerPrefs.GetInt("isspace"));
        Assert.Equal("new2/shu03", start.su.sprite.name);
        Assert.Same(start.su.sprite, start.suying.sprite);
        Assert.Equal("10", suye.single.suyenum.text);
        var day = start.day;
        Assert.True(day.gameObject.activeSelf);
        Assert.True(start.zhepanl.activeSelf);

        Host.Run(0.5f);
        Host.Click(day.spinbtn.gameObject);
        // Space coins start at 200, so the amount won is the excess over 200. A second click pays
        // nothing. After 6.5 seconds reels 3 to 5 spell the win padded to three digits (98 shows
        // as "098"), the counter matches, and the panel and mask have closed.
        int won = scjinbi.coin - 200;
        Assert.InRange(won, 75, 120);
        Assert.Equal(200 + won, PlayerPrefs.GetInt("space_coin"));
        Host.Click(day.spinbtn.gameObject);
        Assert.Equal(200 + won, scjinbi.coin);
        Host.Run(6.5f);
        Assert.Equal(won.ToString("000"), day.text[3].text + day.text[4].text + day.text[5].text);
        Assert.Equal((200 + won).ToString(), scjinbi.single.jinbitext.text);
        Assert.False(day.gameObject.activeSelf);
        Assert.False(start.zhepanl.activeSelf);
        start.play();
        Host.Frame();
        Assert.Equal("Space_Game", Scene);

        // A second visit the same day skips the spin. Escape leaves for SlectGame, and setting
        // "Space_date" to yesterday brings the spin back.
        start = StartScreen();
        Assert.False(start.day.gameObject.activeSelf);
        Host.Key(KeyCode.Escape);
        Assert.Equal("SlectGame", Scene);
        PlayerPrefs.SetString("Space_date", DateTime.Now.AddDays(-1).ToShortDateString());
        Assert.True(StartScreen().day.gameObject.activeSelf);
    }

    /// <summary>
    /// After one visit has played, clearing "Space_date" and spinning again leaves the daily
    /// panel's close button hidden.
    /// </summary>
    [Fact]
    public void ASpinOnASecondVisitPassesTheFirstVisitsCoinsAndHidesItsCloseButton()
    {
        SpaceBoot();
        StartScreen().play();
        Host.Frame();
        PlayerPrefs.DeleteKey("Space_date");
        var day = StartScreen().day;
        Host.Click(day.spinbtn.gameObject);
        Assert.False(day.guanbtn.activeSelf);
    }

    /// <summary>
    /// With seven levels finished, pack 1 is current. Pack 0 shows the gou sprite and is enabled.
    /// Pack 1 shows the title Cell, 2 of 5 done in colour and the k frame. Pack 2 has no progress
    /// text and its click loads nothing. Clicking pack 0 sets Pack to 0 and loads Space_Guan.
    /// </summary>
    [Fact]
    public void PagesMarkDoneCurrentAndLockedPacksAndOpenTheChosenOne()
    {
        SpaceBoot();
        PlayerPrefs.SetInt("space_finishnum", 7);
        var page = PageScreen(out var packs);
        Assert.Equal(1, ShareClass.Pack);
        Assert.Equal(new Vector2(0, 20), page.cont.anchoredPosition);
        Assert.True(scjinbi.single.gameObject.activeSelf);
        Assert.Equal("gou", packs[0].finishim.sprite.name);
        Assert.True(packs[0].GetComponent<CanvasGroup>().interactable);
        Assert.Equal("Cell", packs[1].title.text);
        Assert.Equal("<color=#ffd500>2</color>/5", packs[1].Tf.text);
        Assert.Same(packs[1].k, packs[1].kuang.sprite);
        Assert.False(packs[2].Tf.gameObject.activeSelf);
        Host.Click(packs[2].gameObject);
        Assert.Null(Scene);
        Host.Click(packs[0].gameObject);
        Assert.Equal(0, ShareClass.Pack);
        Assert.Equal("Space_Guan", Scene);
    }

    /// <summary>
    /// Pack 1 holds levels 6 to 10. With seven finished, 6 and 7 read Solved, and 8 is current and
    /// shows B, S and U at radius 55. Levels 9 and 10 are blank and locked. Clicking level 8 stores
    /// its zero-based index, 7, in ShareClass.guan.
    /// </summary>
    [Fact]
    public void LevelListShowsSolvedCurrentWithItsLettersAndLockedLevelsAndOpensOne()
    {
        SpaceBoot();
        PlayerPrefs.SetInt("space_finishnum", 7);
        ShareClass.Pack = 1;
        var list = LevelScreen(out var rows);
        Assert.Equal("Cell", list.title.text);
        Assert.Equal(new[] { "LEVEL 6", "LEVEL 7", "LEVEL 8", "LEVEL 9", "LEVEL 10" }, rows.Select(r => r.levelT.text));
        Assert.Equal(new[] { "Solved", "Solved", "Not Solved", "", "" }, rows.Select(r => r.levelS.text));
        var letters = rows[2].T.Where(t => t.gameObject.activeSelf).ToList();
        Assert.Equal("BSU", string.Concat(letters.Select(t => t.text).OrderBy(s => s)));
        Assert.All(letters, t => Assert.Equal(55, ((Vector3)t.rectTransform.anchoredPosition).magnitude, 3));
        Assert.DoesNotContain(rows[3].T, t => t.gameObject.activeSelf);
        Assert.Equal(new Vector2(0, 460), list.cont.anchoredPosition);
        Host.Click(rows[3].gameObject);
        Assert.Null(Scene);
        Host.Click(rows[2].gameObject);
        Assert.Equal(7, ShareClass.guan);
        Assert.Equal("Space_Game", Scene);
    }

    /// <summary>Pages, the pack's progress, the scroll and the level list agree on which levels a pack holds.</summary>
    [Theory]
    [InlineData(5, 1, 5, 5, 20)]
    [InlineData(19, 2, 10, 10, 630)]
    [InlineData(20, 3, 20, 15, 630)]
    [InlineData(75, 6, 75, 20, 1680)]
    public void PackArithmeticAgreesOnPagesProgressAndLevelList(int finished, int pack, int first, int count, int scroll)
    {
        // Example row: 19 finished puts the current pack at 2, whose levels start after 10 and
        // number 10. Its progress reads 9/10, three packs are interactable, and the list runs from
        // LEVEL 11 to LEVEL 20.
        SpaceBoot();
        PlayerPrefs.SetInt("space_finishnum", finished);
        var page = PageScreen(out var packs);
        Assert.Equal(pack, ShareClass.Pack);
        Assert.Equal(scroll, page.cont.anchoredPosition.y);
        Assert.Equal($"<color=#ffd500>{finished - first}</color>/{count}", packs[pack].Tf.text);
        Assert.Equal(pack + 1, packs.Count(p => p.GetComponent<CanvasGroup>().interactable));

        // The level list follows ShareClass.Pack as the pages left it, so zeroing the finished
        // count still lists the whole pack.
        PlayerPrefs.SetInt("space_finishnum", 0);
        LevelScreen(out var rows);
        Assert.Equal(count, rows.Count);
        Assert.Equal("LEVEL " + (first + 1), rows[0].levelT.text);
        Assert.Equal("LEVEL " + (first + count), rows.Last().levelT.text);
    }

    /// <summary>The level screen: keys, cells, word preview, lines, toasts, bonus list, hint guide, menu, offers, success panel.</summary>
    private static space_GameControl GameScreen()
    {
        var root = Go("Space_Game", null, false);
        Counters(root);
        var zhe = Im("zhepanl", root);
        zhe.gameObject.SetActive(false);
        var toast = Add<tishi>("tishi", root);
        toast.gameObject.AddComponent<CanvasGroup>();
        Tx("Text", toast.gameObject);
        var offer = Add<Special>("special", root);
        offer.timeText = Tx("time", offer.gameObject);
        offer.Imagetran = Rt("im", offer.gameObject);
        offer.lizi = Go("lizi", offer.gameObject);
        var shop = Add<space_shangc>("shop", root);
        shop.sc = Rt("sc", shop.gameObject);
        shop.special = Go("special", shop.gameObject);
        shop.timeText = Tx("time", shop.gameObject);
        shop.zuo = Im("zuo", shop.gameObject);
        shop.you = Im("you", shop.gameObject);
        shop.deng = Sp(2);
        shop.freep = Go("free", root, false).AddComponent<space_Freepanl>();
        Jindu(root);

        var gameC = Go("GameC", root);
        var g = Add<space_GameControl>("control", root);
        var vk = g.gameObject.AddComponent<valueKeyarry>();
        vk.valuePanl = Rt("values", gameC);
        vk.keyPanl = Rt("keys", gameC);
        var key = Asset("key");
        var kb = key.AddComponent<keyBtn>();
        kb.yinimage = Im("yin", key);
        kb.sp = Sp(2);
        kb.keyimage = key.AddComponent<Image>();
        kb.text = Tx("text", key);
        kb.Rect = (RectTransform)key.transform;
        vk.Keybtn = key.transform;
        var cell = Asset("cell");
        var vb = cell.AddComponent<Valuebtn>();
        Tx("Text", cell);
        vb.sp = Sp(2);
        vb.im = cell.AddComponent<Image>();
        vb.xingpanl = Go("star", cell, false);
        vb.xingying = Im("ying", cell);
        vb.liziobj = Add<ParticleSystem>("lizi", cell);
        vk.Valuebtn = cell.transform;
        var xs = g.xText = Add<xsText>("word", gameC);
        xs.rect = Rt("back", xs.gameObject, false);
        xs.text = Tx("text", xs.rect.gameObject);
        xs.textpre = Asset("letter").AddComponent<Text>().transform;
        var ln = Add<lines>("lines", gameC);
        var xl = ln.xline = Add<Xline>("xline", ln.gameObject);
        xl.cancao = Rt("finger", gameC);
        xl.rtran = Enumerable.Range(0, 4).Select(i => Rt("bg" + i, xl.gameObject)).ToList();
        var seg = Asset("sline");
        var sl = seg.AddComponent<sline>();
        sl.yin = Im("yin", seg);
        sl.mRec = (RectTransform)seg.transform;
        ln.sline = seg.transform;

        // ebtn opens the bonus list through dianji(true), and tests close it with dianji(false).
        // g.Ewordtran points at the same button.
        var ep = g.ep = Go("bonus", root, false).AddComponent<Epanl>();
        ep.valuePanl = Rt("list", ep.gameObject);
        var entry = Asset("entry");
        var et = entry.AddComponent<Etextps>();
        et.text = Tx("t", entry);
        et.rect = (RectTransform)entry.transform;
        ep.Etextp = entry.transform;
        ep.Ewordnum = Tx("count", gameC);
        ep.ebtn = Btn("ebtn", gameC, () => ep.dianji(true)).gameObject;
        g.Ewordtran = ep.ebtn.transform;

        var hint = Btn("hint", gameC, g.hintbtn);
        Tx("Text", hint.gameObject);
        // This shaker is kept in hintShake for the shake test.
        hintShake = hint.gameObject.AddComponent<hintBtnshake>();
        hintShake.yim = Im("yim", hint.gameObject);
        var hyd = g.hyd = Go("hintyd", root, false).AddComponent<hintyd>();
        hyd.Gamepanl = gameC.transform;
        hyd.ValuePanl = vk.valuePanl;
        hyd.Hint = hint.transform;
        hyd.jb = Rt("jb", hyd.gameObject);
        var ask = Go("Image", hyd.gameObject);
        // The yes button runs yesbtn and then the level's hintbtn; the guided hint test shows that
        // this hint costs no coins.
        hyd.ybtn = Btn("yes", ask, hyd.yesbtn, g.hintbtn);
        hyd.Nbtn = Btn("no", ask, hyd.backbtn);
        hyd.Gotbtn = Btn("got", Go("Dialog", hyd.gameObject), hyd.Gotit);

        var pause = g.pause = Go("pause", root, false).AddComponent<PauseAnds>();
        pause.soundobj = Go("soundOn", pause.gameObject);
        // The level screen and its pause menu share one help prefab, so the menu can reopen help.
        g.h = pause.h = HelpPrefab();
        var ra = g.ra = Go("rate", root, false).AddComponent<rate>();
        ra.contenttext = Tx("text", ra.gameObject);
        var gl = g.gulisrc = Add<guli>("guli", root);
        gl.p = Sp(6);
        gl.praert = gameC.transform;
        var badge = Asset("badge");
        var gi = gl.gpro = badge.AddComponent<guliimage>();
        gi.im = badge.AddComponent<Image>();
        gi.p = Add<ParticleSystem>("p", badge);
        gi.p1 = Add<ParticleSystem>("p1", badge);
        badge.AddComponent<CanvasGroup>();
        g.hintobj = Arc();
        g.hinttra = gameC.transform;
        var pg = Asset("pg");
        var hs = pg.AddComponent<hintScal>();
        hs.lizi1 = Rt("l1", pg);
        hs.lizi2 = Rt("l2", pg);
        g.pg = pg.transform;
        g.GameC = gameC;
        g.zhepanl = zhe;
        g.title = Tx("title", gameC);
        var fin = g.finishPanl = Go("finish", root, false);
        g.fcave = Rt("cave", fin);
        g.con = Tx("con", fin);
        g.Treeimage = Im("tree", fin);
        g.levelCpanl = Rt("levelC", fin, false);
        g.suyenumText = Tx("n", g.levelCpanl.gameObject);
        g.BonusP = Rt("bonusP", fin, false);
        g.BonusText = Tx("t", g.BonusP.gameObject);
        g.BonusNumtext = Tx("n", g.BonusP.gameObject);
        g.PackC = Rt("packC", fin, false);
        g.packCnum = Tx("n", g.PackC.gameObject);
        // The three add targets reuse the panels that show the leaf, bonus and pack numbers.
        g.suyeaddP = g.levelCpanl;
        g.BonusaddP = g.BonusP;
        g.PackaddP = g.PackC;
        g.successPar = Add<ParticleSystem>("par", fin);
        g.successlizi = Go("lizi", fin, false);
        // The next button starts fully transparent. The win test expects alpha 1 once the rewards
        // have played.
        g.nextbtn = Btn("next", fin, g.next).gameObject.AddComponent<CanvasGroup>();
        g.nextbtn.alpha = 0;
        Btn("shuffle", gameC, g.shuffle);
        Btn("menu", gameC, pause.Opentn);
        root.SetActive(true);
        Host.Frame();
        return g;
    }

    /// <summary>The help prefab: two pages, a hand that draws a sample word over four keys.</summary>
    private static space_Help HelpPrefab()
    {
        // Skip and play both call skip, and only skip is visible at first. Turning to the second
        // page swaps which of the two shows.
        var go = Asset("help");
        var h = go.AddComponent<space_Help>();
        h.rect = Rt("pages", go);
        h.shou = Rt("hand", go);
        h.Hbtn = Enumerable.Range(0, 4).Select(i =>
        {
            var b = Add<helpbtn>("k" + i, go);
            b.im = Sp(2);
            b.yin = Im("yin", b.gameObject);
            b.btn = b.gameObject.AddComponent<Image>();
            return b;
        }).ToArray();
        h.Hsx = Enumerable.Range(0, 3).Select(i =>
        {
            var x = Add<helpxian>("x" + i, go);
            x.yin = Im("yin", x.gameObject);
            return x;
        }).ToArray();
        var hx = h.hx = Add<Hxuxian>("line", go);
        hx.mRec = (RectTransform)hx.transform;
        hx.cancao = h.shou;
        hx.rtran = Enumerable.Range(0, 4).Select(i => Rt("bg" + i, hx.gameObject)).ToList();
        h.btn = new[] { Btn("skip", go, h.skip).gameObject, Btn("play", go, h.skip).gameObject };
        h.btn[1].SetActive(false);
        h.Text = Enumerable.Range(0, 4).Select(i => Go("letter" + i, go, false)).ToArray();
        h.dian = new[] { Im("dot0", go), Im("dot1", go) };
        h.im = Sp(2);
        return h;
    }

    private static List<keyBtn> KeysOf(space_GameControl g)
    {
        // Only active keys count, so the list is empty before the keys slide in.
        return Kids<keyBtn>(g.GetComponent<valueKeyarry>().keyPanl).Where(k => k.gameObject.activeSelf).ToList();
    }

    /// <summary>
    /// Takes the first active key with that letter. A word with a repeated letter would therefore
    /// press the same key again.
    /// </summary>
    private static keyBtn Key(space_GameControl g, char c) { return KeysOf(g).First(k => k.tvalue == c.ToString()); }

    private static void Swipe(space_GameControl g, string word)
    {
        // Presses the first letter, drags through the rest in order and releases, which is how a
        // word is submitted.
        Host.Press(Key(g, word[0]).gameObject);
        foreach (var c in word.Skip(1)) Host.Enter(Key(g, c).gameObject);
        Host.Release();
    }

    /// <summary>The shown cells row by row (a single column of words).</summary>
    private static List<Valuebtn> Cells(space_GameControl g)
    {
        // Higher cells come first, then left to right. On level 1 the eight cells read AT, EAT,
        // then TEA.
        return Kids<Valuebtn>(g.GetComponent<valueKeyarry>().valuePanl).Where(v => v.gameObject.activeSelf)
            .OrderBy(v => -v.transform.localPosition.y).ThenBy(v => v.transform.localPosition.x).ToList();
    }

    /// <summary>The cells' letters in order, '.' for an empty cell.</summary>
    private static string Grid(space_GameControl g)
    {
        // A cell whose Text is empty shows '.', so "AT......" means the first word is placed and
        // six cells are still open.
        return string.Concat(Cells(g).Select(c => c.transform.Find("Text").GetComponent<Text>().text is var t && t != "" ? t : "."));
    }

    /// <summary>
    /// Null while the toast is hidden, so a check can tell a missing toast from an empty one.
    /// </summary>
    private static string Toast { get { return tishi.single.gameObject.activeSelf ? tishi.single.transform.Find("Text").GetComponent<Text>().text : null; } }

    /// <summary>
    /// On level 1 no keys exist until the first second has run. After that, A, E and T sit 280 from
    /// the centre.
    /// </summary>
    [Fact]
    public void KeysSlideInOnTheCircleAndSwipesBuildWordsFillCellsOrAreRejected()
    {
        SpaceBoot();
        PlayerPrefs.SetInt("hintyd", 1);
        var g = GameScreen();
        Assert.Equal("Level 1", g.title.text);
        Assert.Empty(KeysOf(g));
        Host.Run(1);
        var keys = KeysOf(g);
        Assert.Equal("AET", string.Concat(keys.Select(k => k.tvalue).OrderBy(s => s)));
        Assert.All(keys, k => Assert.Equal(280, ((Vector3)k.Rect.anchoredPosition).magnitude, 2));

        Host.Press(Key(g, 'A').gameObject);
        Host.Enter(Key(g, 'T').gameObject);
        Assert.Equal("AT", g.xText.text.text);
        // keyBtn.line holds the drawn segments. The one active segment spans exactly the distance
        // between the A and T keys.
        var segment = Kids<sline>(keyBtn.line.transform).Single(s => s.gameObject.activeSelf);
        Assert.Equal(((Vector3)(Key(g, 'A').Rect.anchoredPosition - Key(g, 'T').Rect.anchoredPosition)).magnitude, segment.mRec.sizeDelta.x, 2);
        // Entering the previous key again backtracks: the preview drops to A and the segment
        // hides. Entering T again redraws it.
        Host.Enter(Key(g, 'A').gameObject);
        Assert.Equal("A", g.xText.text.text);
        Assert.False(segment.gameObject.activeSelf);
        Host.Enter(Key(g, 'T').gameObject);
        Assert.True(segment.gameObject.activeSelf);
        Host.Release();
        Host.Run(1);
        Assert.Equal("AT......", Grid(g));

        // Swiping a word already placed moves its first cell for a moment and puts it back within
        // a second, without changing the grid.
        var first = Cells(g)[0].transform;
        var at = first.localPosition;
        Swipe(g, "AT");
        Host.Frame();
        Assert.NotEqual(at, first.localPosition);
        Host.Run(1);
        Assert.Equal(at, first.localPosition);
        Assert.Equal("AT......", Grid(g));

        // A one-letter swipe is refused with the length toast. TE matches nothing and leaves the
        // grid alone.
        Swipe(g, "E");
        Assert.Equal("Wrong Word Length!", Toast);
        Swipe(g, "TE");
        Assert.Equal("AT......", Grid(g));

        // Shuffle reorders the keys: the positions change, but each new position is one of the old
        // ones.
        var before = keys.Select(k => k.Rect.anchoredPosition).ToList();
        Host.Click(GameObject.Find("GameC/shuffle"));
        Host.Run(1);
        var after = keys.Select(k => k.Rect.anchoredPosition).ToList();
        Assert.NotEqual(before, after);
        Assert.All(after, p => Assert.Contains(p, before));
    }

    /// <summary>
    /// Cells 2 to 4 carry stars. ATE is a bonus word, stored under "Ew0" and counted once. After AT
    /// and EAT the balance is 215 from 200, and "space_spel" is 0.
    /// </summary>
    [Fact]
    public void BonusAndSpecialWordsPayAndTheLastWordWinsRewardsAndNextStartsTheNextLevel()
    {
        SpaceBoot();
        PlayerPrefs.SetInt("hintyd", 1);
        var g = GameScreen();
        Host.Run(1);
        Assert.Equal(new[] { false, false, true, true, true, false, false, false }, Cells(g).Select(c => c.xingpanl.activeSelf));
        Swipe(g, "ATE");
        Assert.Equal("Bonus Word!", Toast);
        Host.Run(1);
        Assert.Equal("1", g.ep.Ewordnum.text);
        Host.Click(g.ep.ebtn);
        Assert.True(g.ep.gameObject.activeSelf);
        Assert.Equal("ATE", Kids<Etextps>(g.ep.valuePanl).Single().text.text);
        // While the bonus list is open, a key press starts no word, and keyBtn.keys stays empty.
        Host.Press(Key(g, 'A').gameObject);
        Assert.Empty(keyBtn.keys);
        Host.Release();
        g.ep.dianji(false);
        Host.Run(0.5f);
        Assert.False(g.ep.gameObject.activeSelf);
        Swipe(g, "ATE");
        Assert.Equal("Duplicate Bonus  Word!", Toast);
        Assert.Equal("ATE", PlayerPrefs.GetString("Ew0"));
        Swipe(g, "AT");
        Swipe(g, "EAT");
        Host.Run(2);
        Assert.Equal(215, scjinbi.coin);
        Assert.Equal(0, PlayerPrefs.GetInt("space_spel"));
        Swipe(g, "TEA");
        Host.Run(2.5f);
        // Winning saves "space_finishnum" and "space_nowL" as 1 and clears "FinishWord". It adds 2
        // leaves and 3 coins for the one bonus word, making 218, and no pack reward, since the
        // pack is not yet complete.
        Assert.True(g.finishPanl.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("space_finishnum"));
        Assert.Equal(1, PlayerPrefs.GetInt("space_nowL"));
        Assert.False(PlayerPrefs.HasKey("FinishWord"));
        Assert.Equal("+2", g.suyenumText.text);
        Assert.Equal("1 Bonus Word", g.BonusText.text);
        Assert.Equal("+3", g.BonusNumtext.text);
        Assert.False(g.PackC.gameObject.activeSelf);
        Assert.Equal(218, PlayerPrefs.GetInt("space_coin"));
        // After eight seconds the counters have caught up: 218 coins, 2 leaves, tree stage shu02,
        // progress 0/6 and the next button fully shown.
        Host.Run(8);
        Assert.Equal("218", scjinbi.single.jinbitext.text);
        Assert.Equal("2", suye.single.suyenum.text);
        Assert.Equal("new2/shu02", g.Treeimage.sprite.name);
        Assert.Equal("0/6", jindu.single.sujdText.text);
        Assert.Equal(1, g.nextbtn.alpha);

        // Next opens level 2 with keys N, O and W, an empty grid and a star on cell 5. Finishing
        // it brings coins to 223, with no bonus panel, because no bonus word was found.
        Host.Click(GameObject.Find("finish/next"));
        Host.Run(1);
        Assert.False(g.finishPanl.activeSelf);
        Assert.False(g.zhepanl.gameObject.activeSelf);
        Assert.Equal("Level 2", g.title.text);
        Assert.Equal("NOW", string.Concat(KeysOf(g).Select(k => k.tvalue).OrderBy(c => c)));
        Assert.Equal("........", Grid(g));
        Assert.Equal(new[] { false, false, false, false, false, true, false, false }, Cells(g).Select(c => c.xingpanl.activeSelf));
        Swipe(g, "ON");
        Swipe(g, "NOW");
        Swipe(g, "OWN");
        Host.Run(5);
        Assert.Equal(223, scjinbi.coin);
        Assert.Equal(2, PlayerPrefs.GetInt("space_finishnum"));
        Assert.False(g.BonusP.gameObject.activeSelf);
    }

    [Fact]
    public void EveryWordsFlyingLettersStartCentredOnThePreview()
    {
        SpaceBoot();
        PlayerPrefs.SetInt("hintyd", 1);
        var g = GameScreen();
        Host.Run(1);
        // Each flying letter starts at 53 times its distance from the word's middle index,
        // measured from the preview's x. For AT that is -26.5 and 26.5; for EAT it is -53, 0 and
        // 53.
        float centre = g.xText.rect.position.x;
        foreach (var word in new[] { "AT", "EAT" })
        {
            Swipe(g, word);
            var xs = Kids<Text>(g.GameC.transform).Where(t => t.name.StartsWith("letter") && t.gameObject.activeSelf).Select(t => t.transform.localPosition.x - centre);
            Assert.Equal(Enumerable.Range(0, word.Length).Select(i => (i - (word.Length - 1) / 2f) * 53), xs);
            Host.Run(1);
        }
    }

    /// <summary>
    /// EAT, bonus ATE and one hint cost 120 and earn 15, so 400 becomes 295. Quitting saves
    /// "EAT;A,,," under "FinishWord", with "space_nowL" still 0.
    /// </summary>
    [Fact]
    public void LeavingMidLevelSavesFoundWordsHintsAndBonusWordsAndComingBackRestoresThem()
    {
        SpaceBoot();
        PlayerPrefs.SetInt("hintyd", 1);
        PlayerPrefs.SetInt("space_coin", 400);
        var g = GameScreen();
        Host.Run(1);
        Swipe(g, "EAT");
        Swipe(g, "ATE");
        Host.Run(3);
        Host.Click(GameObject.Find("GameC/hint"));
        Host.Run(1);
        Assert.Equal("A.EAT...", Grid(g));
        Assert.Equal(295, scjinbi.coin);
        g.pause.quit();
        Host.Frame();
        Assert.Equal("EAT;A,,,", PlayerPrefs.GetString("FinishWord"));
        Assert.Equal(0, PlayerPrefs.GetInt("space_nowL"));

        // A guan of -1 makes the screen open the level held in "space_nowL", here level 1, with
        // the saved grid restored.
        ShareClass.guan = -1;
        g = GameScreen();
        Host.Run(1);
        Assert.Equal("A.EAT...", Grid(g));
        // Vtype reads 1 for the hinted A, 2 for the found EAT cells and 0 for empty cells. Found
        // words lose their stars, and the bonus count of 1 comes back.
        Assert.Equal(new[] { 1, 0, 2, 2, 2, 0, 0, 0 }, Cells(g).Select(c => c.Vtype));
        Assert.DoesNotContain(Cells(g), c => c.xingpanl.activeSelf);
        Assert.Equal("1", g.ep.Ewordnum.text);
        Swipe(g, "AT");
        Swipe(g, "TEA");
        Host.Run(3);
        Assert.True(g.finishPanl.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("space_finishnum"));
        Assert.Equal("1 Bonus Word", g.BonusText.text);
        // Finishing adds 3 for the restored bonus word, making 298.
        Assert.Equal(298, scjinbi.coin);

        Host.Click(GameObject.Find("finish/next"));
        Host.Run(1);
        Swipe(g, "ON");
        Host.Run(1);
        g.pause.quit();
        Host.Frame();
        // Quitting level 2 after ON saves "ON;,,," with "space_nowL" at 1. Opening guan 0, which
        // is level 1, then shows an empty grid, because the saved words belong to level 2.
        Assert.Equal("ON;,,,", PlayerPrefs.GetString("FinishWord"));
        Assert.Equal(1, PlayerPrefs.GetInt("space_nowL"));
        ShareClass.guan = 0;
        g = GameScreen();
        Host.Run(1);
        Assert.Equal("........", Grid(g));

        // With "space_nowL" at 5 and guan at -1, the sixth level opens, the first of pack 1.
        PlayerPrefs.SetInt("space_nowL", 5);
        ShareClass.guan = -1;
        g = GameScreen();
        Assert.Equal(1, ShareClass.Pack);
        Assert.Equal("Level 6", g.title.text);
    }

    /// <summary>
    /// Level 5 is the last of pack 0. Replayed with seven levels finished, it hides the bonus
    /// button, and its win gives no leaves, no pack reward and no coins, leaving "space_finishnum"
    /// at 7. Next still moves on to pack 1, Level 6.
    /// </summary>
    [Fact]
    public void ReplayingAPackEndLevelGivesNoFirstClearRewardsAndTracksNoBonusWords()
    {
        SpaceBoot();
        PlayerPrefs.SetInt("hintyd", 1);
        PlayerPrefs.SetInt("space_finishnum", 7);
        ShareClass.Pack = 0;
        ShareClass.guan = 4;
        var g = GameScreen();
        Host.Run(1);
        Assert.False(g.ep.ebtn.activeSelf);
        Swipe(g, "US");
        Swipe(g, "SUN");
        Host.Run(3);
        Assert.True(g.finishPanl.activeSelf);
        Assert.False(g.levelCpanl.gameObject.activeSelf);
        Assert.False(g.PackC.gameObject.activeSelf);
        Assert.Equal(7, PlayerPrefs.GetInt("space_finishnum"));
        Assert.Equal(200, scjinbi.coin);
        Host.Click(GameObject.Find("finish/next"));
        Host.Run(1);
        Assert.Equal(1, ShareClass.Pack);
        Assert.Equal("Level 6", g.title.text);
    }

    /// <summary>
    /// Each hint costs 120: 400 becomes 280, then 40 after three. The first hint flies an ArcMove
    /// to cell 0. The three hints fill the first empty cell of each word in turn, A, E and T, at
    /// half alpha. With 40 coins a fourth hint charges nothing and opens the space shop with the
    /// mask.
    /// </summary>
    [Fact]
    public void HintTakes120CoinsAndFliesInTheNextEmptyCellColumnByColumnElseOpensTheShop()
    {
        SpaceBoot();
        PlayerPrefs.SetInt("space_coin", 400);
        var g = GameScreen();
        Host.Run(1);
        var hint = GameObject.Find("GameC/hint");
        Host.Click(hint);
        Assert.Equal(280, scjinbi.coin);
        var flying = Kids<ArcMove>(g.hinttra).Single();
        Assert.Equal(Cells(g)[0].transform.position, flying.end);
        Host.Click(hint);
        Host.Click(hint);
        Assert.Equal(40, scjinbi.coin);
        Host.Run(1);
        Assert.Equal("A.E..T..", Grid(g));
        Assert.Equal(0.5f, Cells(g)[0].transform.Find("Text").GetComponent<Text>().color.a);
        Assert.Empty(Kids<ArcMove>(g.hinttra));
        Assert.False(space_shangc.single.gameObject.activeSelf);
        Host.Click(hint);
        Assert.Equal(40, scjinbi.coin);
        Assert.True(space_shangc.single.gameObject.activeSelf);
        Assert.True(g.zhepanl.gameObject.activeSelf);
        Host.Run(1);
        Assert.Equal("A.E..T..", Grid(g));
    }

    /// <summary>
    /// Without "hintyd" set, the first failed two-letter swipe opens the guide. The mask shows, the
    /// hint button is disabled, and the cell panel moves under the guide, which keeps AT from being
    /// placed.
    /// </summary>
    [Fact]
    public void FirstFailedTwoLetterSwipeStartsTheFreeGuidedHintAndGotItPays25()
    {
        SpaceBoot();
        var g = GameScreen();
        Host.Run(1);
        var hint = GameObject.Find("GameC/hint").GetComponent<Button>();
        Swipe(g, "TE");
        var guide = g.hyd;
        Assert.True(guide.gameObject.activeSelf);
        Assert.True(g.zhepanl.gameObject.activeSelf);
        Assert.False(hint.interactable);
        Assert.Same(guide.transform, g.GetComponent<valueKeyarry>().valuePanl.parent);
        Swipe(g, "AT");
        Assert.Equal("........", Grid(g));

        // Yes disables No. After 2.1 seconds A is placed for free with the 200 coins kept, the
        // hint button is back under GameC, and the dialog shows. Got it pays 25 only once, though
        // it is clicked twice.
        Host.Click(guide.ybtn.gameObject);
        Assert.False(guide.Nbtn.interactable);
        Host.Run(2.1f);
        Assert.Equal(200, scjinbi.coin);
        Assert.Equal("A.......", Grid(g));
        Assert.True(hint.interactable);
        Assert.True(guide.transform.Find("Dialog").gameObject.activeSelf);
        Assert.Same(g.GameC.transform, hint.transform.parent);
        Host.Click(guide.Gotbtn.gameObject);
        Host.Click(guide.Gotbtn.gameObject);
        Assert.Equal(225, scjinbi.coin);
        Host.Run(1.6f);
        Assert.False(guide.gameObject.activeSelf);
        Assert.False(g.zhepanl.gameObject.activeSelf);

        // Once closed, the guide does not reopen for a later failed swipe.
        Swipe(g, "TE");
        Assert.False(guide.gameObject.activeSelf);
    }

    /// <summary>Runs the given seconds; true when the object's local x left where it was.</summary>
    private static bool Moves(Transform t, float seconds)
    {
        // Steps frame by frame through the given seconds, so a shake that starts and settles
        // inside the window still counts.
        float x = t.localPosition.x;
        bool moved = false;
        for (float s = 0; s < seconds; s += Host.FrameTime)
        {
            Host.Frame();
            moved |= Math.Abs(t.localPosition.x - x) > 0.01f;
        }
        return moved;
    }

    /// <summary>
    /// Four misses leave the button still, and the fifth makes it shake within a second. It then
    /// rests for 10 seconds and shakes again within the next 2.5. After another miss it stays still
    /// for 11 seconds, and an open menu keeps it still for 13.
    /// </summary>
    [Fact]
    public void HintButtonShakesAfterFiveMissesOrTwelveIdleSeconds()
    {
        SpaceBoot();
        PlayerPrefs.SetInt("hintyd", 1);
        var g = GameScreen();
        Host.Run(1);
        var button = hintShake.transform;
        for (int i = 0; i < 4; i++) Swipe(g, "E");
        Assert.False(Moves(button, 1));
        Swipe(g, "E");
        Assert.True(Moves(button, 1));
        Assert.False(Moves(button, 10));
        Assert.True(Moves(button, 2.5f));
        Swipe(g, "E");
        Assert.False(Moves(button, 11));
        g.pause.Opentn();
        Assert.False(Moves(button, 13));
    }

    [Fact]
    public void HelpShowsOnTheFirstLevelPagesBySwipesAndSkipCloses()
    {
        // On a fresh first level, help opens under the mask and "help" is set to 1.
        SpaceBoot(help: false);
        var g = GameScreen();
        var zhe = g.zhepanl.transform;
        var help = Kids<space_Help>(zhe).Single();
        Assert.True(zhe.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("help"));
        Host.Run(1);
        // Dragging from x 800 to 200 turns to page two, with the pages at -800. This swaps skip
        // for play and gives dot 1 the sprite im[1]; dragging back returns the pages to 0.
        Host.Press(null, new Vector2(800, 900));
        Host.Release(new Vector2(200, 900));
        Host.Run(0.5f);
        Assert.Equal(-800, help.rect.anchoredPosition.x);
        Assert.True(help.btn[1].activeSelf);
        Assert.False(help.btn[0].activeSelf);
        Assert.Same(help.im[1], help.dian[1].sprite);
        Host.Press(null, new Vector2(200, 900));
        Host.Release(new Vector2(800, 900));
        Host.Run(0.5f);
        Assert.Equal(0, help.rect.anchoredPosition.x);
        Assert.True(help.btn[0].activeSelf);
        // Skip destroys the help, which Unity's == then reports as null, and hides the mask. The
        // next screen builds no help.
        Host.Click(help.btn[0]);
        Host.Run(0.5f);
        Assert.True(help == null);
        Assert.False(zhe.gameObject.activeSelf);

        g = GameScreen();
        Assert.Empty(Kids<space_Help>(g.zhepanl.transform));
    }

    /// <summary>
    /// Escape while the guide is open closes it and opens the menu with the mask. Closing the menu
    /// with guan means the guide's free hint never pays, so the coins stay at 200.
    /// </summary>
    [Fact]
    public void MenuOpensByButtonOrBackClosesTogglesSoundReopensHelpAndQuitsToTheLevelList()
    {
        SpaceBoot();
        var g = GameScreen();
        var menu = g.pause;
        Host.Run(1);
        Swipe(g, "TE");
        Host.Key(KeyCode.Escape);
        Host.Run(0.5f);
        Assert.False(g.hyd.gameObject.activeSelf);
        Assert.True(menu.gameObject.activeSelf);
        Assert.True(g.zhepanl.gameObject.activeSelf);
        menu.guan();
        Host.Run(0.5f);
        Assert.Equal(200, scjinbi.coin);
        Host.Click(GameObject.Find("GameC/menu"));
        Host.Run(0.5f);
        Assert.True(menu.gameObject.activeSelf);
        Assert.True(g.zhepanl.gameObject.activeSelf);
        Assert.True(menu.soundobj.activeSelf);
        // The sound toggle writes "Sound". Turning sound back on plays nothing, and the click that
        // closes the menu plays exactly one sound.
        menu.sound();
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.False(menu.soundobj.activeSelf);
        int played = PlaySound.Psound.AS.Played.Count;
        menu.sound();
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Equal(played, PlaySound.Psound.AS.Played.Count);
        menu.guan();
        Assert.Equal(played + 1, PlaySound.Psound.AS.Played.Count);
        Host.Run(0.5f);
        Assert.False(menu.gameObject.activeSelf);
        Assert.False(g.zhepanl.gameObject.activeSelf);

        Host.Key(KeyCode.Escape);
        Host.Run(0.5f);
        Assert.True(menu.gameObject.activeSelf);
        Assert.True(g.zhepanl.gameObject.activeSelf);
        // Help closes the menu and puts one help under the mask, and quit loads Space_Guan.
        menu.Help();
        Host.Run(0.5f);
        Assert.False(menu.gameObject.activeSelf);
        Assert.Single(Kids<space_Help>(g.zhepanl.transform));
        Assert.True(g.zhepanl.gameObject.activeSelf);
        menu.quit();
        Host.Frame();
        Assert.Equal("Space_Guan", Scene);
    }

    /// <summary>
    /// Finishing level 20 completes pack 2: Pack moves to 3 and the pack reward adds 20 coins,
    /// making 220. The prompt then shows on Level 21 with the plain message.
    /// </summary>
    [Fact]
    public void RatePromptsOnceAtLevels20_35_55_75AndPays200ForRatingTheCoinOffer()
    {
        SpaceBoot();
        PlayerPrefs.SetInt("hintyd", 1);
        PlayerPrefs.SetInt("space_finishnum", 19);
        PlayerPrefs.SetInt("space_nowL", 19);
        var g = GameScreen();
        Host.Run(1);
        foreach (var w in new[] { "ORE", "ROE", "ROSE", "SORE" }) Swipe(g, w);
        Host.Run(10);
        Assert.Equal(3, ShareClass.Pack);
        Assert.Equal("+20", g.packCnum.text);
        Assert.Equal(220, scjinbi.coin);
        Host.Click(GameObject.Find("finish/next"));
        Host.Run(1);
        Assert.Equal("Level 21", g.title.text);
        Assert.True(g.ra.gameObject.activeSelf);
        Assert.Equal("Your rate helps us to improve\nour game !", g.ra.contenttext.text);
        g.ra.guanbtn();
        Host.Run(0.5f);
        Assert.False(g.ra.gameObject.activeSelf);
        Assert.False(g.zhepanl.gameObject.activeSelf);

        // Of levels 20, 21, 34 and 35, isRate shows the prompt only at 35, now offering 200 coins.
        // Rating adds them, making 420, and opens one URL; after that, level 55 shows nothing.
        foreach (var (level, shown) in new[] { (20, false), (21, false), (34, false), (35, true) })
        {
            ShareClass.guan = level;
            g.ra.isRate();
            Host.Run(0.6f);
            Assert.Equal(shown, g.ra.gameObject.activeSelf);
        }
        Assert.Equal("Like our game?\nGive us a 5 stars to get 200 Coins.", g.ra.contenttext.text);
        g.ra.ratebtn();
        Assert.Equal(420, scjinbi.coin);
        Assert.Single(Application.OpenedUrls);
        Host.Run(0.5f);
        ShareClass.guan = 55;
        g.ra.isRate();
        Host.Run(0.6f);
        Assert.False(g.ra.gameObject.activeSelf);
    }

    [Fact]
    public void SpecialCountsDownAFifteenMinuteOfferUnder120CoinsAndItsBuyIsDeclinedByBilling()
    {
        SpaceBoot();
        PlayerPrefs.SetInt("hintyd", 1);
        PlayerPrefs.SetInt("space_coin", 150);
        // The shop special is set to have expired five hours ago, and the special dates to two
        // days back.
        PlayerPrefs.SetString("sctime", DateTime.Now.AddHours(-5).ToString("yyyy-MM-dd HH:mm:ss"));
        PlayerPrefs.SetString("speDate", DateTime.Now.AddDays(-2).ToShortDateString());
        PlayerPrefs.SetString("spetime", DateTime.Now.AddDays(-2).ToString("yyyy-MM-dd HH:mm:ss"));
        var g = GameScreen();
        var offer = Special.single;
        Assert.False(offer.gameObject.activeSelf);
        Host.Run(1);
        // One hint takes 150 down to 30, below the 120 a hint costs, and the 15-minute offer
        // appears. It shows 0:15:00, then 0:14:59 a second later.
        Host.Click(GameObject.Find("GameC/hint"));
        Assert.Equal(30, scjinbi.coin);
        Assert.True(offer.gameObject.activeSelf);
        Assert.Equal("0:15:00", offer.timeText.text);
        Host.Run(1.01f);
        Assert.Equal("0:14:59", offer.timeText.text);

        var sale = Go("sale", g.transform.parent.gameObject, false).AddComponent<Spesale>();
        sale.open();
        Assert.True(g.zhepanl.gameObject.activeSelf);
        // Until purchases are approved, the sale's buy is declined: the sale and the mask close,
        // and the 30 coins are kept. Once approved, the same buy adds 1000.
        sale.buy();
        Host.Run(0.5f);
        Assert.Equal(30, scjinbi.coin);
        Assert.Equal(30, PlayerPrefs.GetInt("space_coin"));
        Assert.False(sale.gameObject.activeSelf);
        Assert.False(g.zhepanl.gameObject.activeSelf);
        UnityEngine.Purchasing.UnityPurchasing.ApprovePurchasesForTest(true);
        sale.open();
        sale.buy();
        Assert.Equal(1030, scjinbi.coin);
    }

    [Fact]
    public void KeyPositionSpreadsKeysEvenlyOnTheCircleAndOnlyReshufflesForTheSameCount()
    {
        // Keys sit at equal angles on a circle of the given radius, with one at the top. Four at
        // 280 give the axis points. Three at 60 give (0,60) and (±52,-30), since 60 times cos 30°
        // is about 51.96.
        var k = new keyPosition();
        // Adding 0.0 turns a rounded -0 into 0, so the strings do not depend on the sign of zero.
        Func<string> points = () => string.Join(" ", k.position.Select(p => $"{Math.Round(p.x) + 0.0},{Math.Round(p.y) + 0.0}").OrderBy(p => p));
        k.InitPosition(4, 280);
        Assert.Equal("-280,0 0,-280 0,280 280,0", points());
        k.InitPosition(3, 60);
        Assert.Equal("-52,-30 0,60 52,-30", points());
        var orders = new HashSet<string>();
        for (int i = 0; i < 10; i++)
        {
            k.InitPosition(3, 60);
            Assert.Equal("-52,-30 0,60 52,-30", points());
            orders.Add(string.Join(" ", k.position));
        }
        // Repeating the same count keeps the points but reorders them, so ten layouts of three
        // keys give more than one order. Changing the count back to four still gives the axis
        // points.
        Assert.True(orders.Count > 1);
        k.InitPosition(4, 280);
        Assert.Equal("-280,0 0,-280 0,280 280,0", points());
    }

    [Fact]
    public void ProgressShownByAWinHidesTwoSecondsAfterATap()
    {
        SpaceBoot();
        var root = Go("bar", null, false);
        Counters(root);
        var jd = Jindu(root);
        root.SetActive(true);
        Host.Frame();
        // add(2) shows the bar. A tap through jindubtn a second later hides it within the next
        // three seconds.
        jd.add(2);
        Host.Run(1);
        jd.jindubtn();
        Host.Run(3);
        Assert.False(jd.gameObject.activeSelf);
    }

    /// <summary>Leaves grow with finished levels (2, then 3, 4, 6, 8 a level) through tree stages.</summary>
    [Theory]
    [InlineData(0, 0, "new2/shu01", "0/2")]
    [InlineData(4, 8, "new2/shu03", "0/22")]
    [InlineData(11, 23, "new2/shu03", "15/22")]
    [InlineData(35, 95, "new2/shu05", "5/150")]
    [InlineData(200, 765, "new2/shu07", "195/390")]
    [InlineData(400, 1965, "new2/shu10", "285/360")]
    [InlineData(500, 2695, "new2/shu12", "295/360")]
    public void LeafCountAndTreeStageFollowFinishedLevels(int finished, int leaves, string tree, string progress)
    {
        // Example rows: 35 finished levels give 95 leaves, tree stage shu05 and progress 5/150.
        // 500 give 2695 leaves, stage shu12 and progress 295/360.
        SpaceBoot();
        PlayerPrefs.SetInt("space_finishnum", finished);
        var start = StartScreen();
        Assert.Equal(leaves.ToString(), suye.single.suyenum.text);
        Assert.Equal(tree, start.su.sprite.name);
        var root = Go("bar", null, false);
        var jd = Jindu(root);
        root.SetActive(true);
        Host.Frame();
        Assert.Equal(progress, jd.sujdText.text);
    }
}
