/*
 * Builds the wood mode's game, menu and tutorial objects in code, then drives them through
 * presses, drags, key presses and direct method calls, checking tiles, slots, PlayerPrefs keys and
 * scene changes. WoodTest holds the shared builders. Fill gives a script's unset engine-object
 * fields generated children, and Prefab makes filled templates. WoodBoot seeds progress in
 * PlayerPrefs, and Game wires a whole GameControl before activating it. Tile, Tiles, Slots and
 * SlotText read the built panel back, and Trace plays a word given as column,row pairs. The
 * statics and PlayerPrefs values a scene reads are set before that scene's objects are activated.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The wood mode's scenes, built as the scene files hold them.</summary>
public abstract class WoodTest : GameTest
{
    /// <summary>Gives every unset public engine-object field of c a child named after it (n per array).</summary>
    protected static T Fill<T>(T c, int n = 3) where T : Component
    {
        // Only public instance fields are visited; for an array field, its element type decides
        // whether the field is handled.
        foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            var type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            // Fields whose type is not an engine object, or is a script from App's assembly, are
            // skipped. Plain values and the game's own scripts therefore stay as the caller set
            // them and must be wired by hand, as Game does.
            if (!typeof(Object).IsAssignableFrom(type) || type.Assembly == typeof(App).Assembly) continue;
            if (!f.FieldType.IsArray)
            {
                // The cast to Object makes the null check use UnityEngine.Object's equality, so a
                // destroyed object also counts as unset. A set field is never replaced, which lets
                // callers wire a field themselves before calling Fill.
                if ((Object)f.GetValue(c) == null) f.SetValue(c, Make(type, f.Name, c.gameObject));
                continue;
            }
            // An existing array keeps its length and only its null entries are filled; a null
            // array gets n entries. For example, with n = 2 an array field named sp gets entries
            // made under the names sp0 and sp1.
            var a = (Array)f.GetValue(c) ?? Array.CreateInstance(type, n);
            for (int i = 0; i < a.Length; i++) if (a.GetValue(i) == null) a.SetValue(Make(type, f.Name + i, c.gameObject), i);
            f.SetValue(c, a);
        }
        return c;
    }

    private static Object Make(Type type, string name, GameObject parent)
    {
        // Sprites are loaded from Resources under the field's name rather than created, so a
        // missing resource leaves the field or entry null.
        if (type == typeof(Sprite)) return Resources.Load<Sprite>(name);
        var go = Go(name, parent);
        if (type == typeof(GameObject)) return go;
        // Transform, RectTransform, Component and Object all accept a RectTransform, so fields of
        // those types get the new object's own transform; every other type is added as a
        // component.
        return type.IsAssignableFrom(typeof(RectTransform)) ? go.transform : go.AddComponent(type);
    }

    /// <summary>A prefab holding script T, its fields filled after setup.</summary>
    protected static T Prefab<T>(string name, Action<T> setup = null) where T : Component
    {
        // Setup runs before Fill, so fields it assigns are kept, and both happen before the object
        // is activated.
        var c = Go(name, null, false).AddComponent<T>();
        setup?.Invoke(c);
        Fill(c);
        Host.Asset(c.gameObject).SetActive(true);
        return c;
    }

    /// <summary>
    /// The GameControl built by the latest Game call; Tiles, Slots and the facts all read through
    /// it.
    /// </summary>
    protected GameControl game;

    /// <summary>The boot objects; the tutorial seen unless told.</summary>
    protected static void WoodBoot(int finishnum, bool tutorialSeen = true)
    {
        // Boot runs before the progress keys are written. finishnum grows by one for each finished
        // level in the facts below, and only WoodTutorialTests leaves yingd unset.
        Boot();
        PlayerPrefs.SetInt("finishnum", finishnum);
        if (tutorialSeen) PlayerPrefs.SetInt("yingd", 1);
    }

    /// <summary>GameScene for level guan on a page of the given grid size, started.</summary>
    protected GameControl Game(int guan, int level)
    {
        // Both statics are set before anything is built or activated.
        Guanbtn.Gnum = guan;
        Pagebtn.level = level;
        var root = Go("GameControl", null, false);
        var g = game = root.AddComponent<GameControl>();
        // The tile and slot templates need Rt pointed at their own RectTransform, and the slot
        // template's kuanyun and xingpanl start hidden.
        g.AblockTra = Prefab<Ablock>("block", b => b.Rt = (RectTransform)b.transform).transform;
        g.ValueImage = Prefab<ValueObj>("slot", v =>
        {
            v.Rt = (RectTransform)v.transform;
            Fill(v).kuanyun.gameObject.SetActive(false);
            v.xingpanl.gameObject.SetActive(false);
        }).transform;
        g.yd = Prefab<Yindao>("yindao");
        // The sc and chou objects start hidden because the hint and wheel facts check them
        // becoming active. The Chongzhi arrays get two entries, matching the sp[0] and sp[1] that
        // the stuck fact compares.
        g.sc = Fill(Add<Shangcheng>("shop", root));
        g.sc.gameObject.SetActive(false);
        g.cz = Fill(Add<Chongzhi>("chongzhi", root), 2);
        var chou = g.chou = Add<choujiang>("wheel", root);
        chou.gameObject.SetActive(false);
        chou.yanwei = Add<Text>("yanwei", chou.gameObject).transform;
        // The offer's choujian and game are assigned before Fill(chou.offs), so Fill keeps them.
        chou.offs = Add<Offsales>("offer", root);
        chou.offs.gameObject.SetActive(false);
        chou.offs.choujian = chou.gameObject;
        chou.game = chou.offs.game = g;
        Fill(chou.offs);
        // Fill(g) runs after the scripts above are assigned, so it keeps them. The wheel's zhepanl
        // and gamePanl are then pointed at the game's own mask and panel, which exist only once
        // Fill(g) has run.
        Fill(g);
        Fill(chou, 2);
        chou.zhepanl = g.zhepanl;
        chou.gamePanl = g.GameC;
        // Panels that must not show at start are hidden only after Fill has created them.
        foreach (var off in new[] { g.zhepanl, g.finishPanl, g.SuccessLizi, g.shupanl.gameObject, g.unlock.gameObject, g.lunp.gameObject })
        {
            off.SetActive(false);
        }
        // The coins object reuses the game's hint button as its hintbtn; both it and the button
        // get an Image by hand before Fill.
        var coins = Add<jinbi>("coins", root);
        coins.gameObject.AddComponent<Image>();
        coins.hintbtn = g.hintbtn.gameObject;
        coins.hintbtn.AddComponent<Image>();
        coins.scbtn = Add<Image>("scbtn", root).gameObject;
        Fill(coins);
        // Activation comes only after every reference is wired, followed by one Host.Frame before
        // the game is returned.
        root.SetActive(true);
        Host.Frame();
        return g;
    }

    /// <summary>The tile now at grid column x, row y, not yet cleared.</summary>
    protected GameObject Tile(int x, int y)
    {
        // Single throws unless exactly one unfinished tile sits at that position, so finished
        // tiles never match and a bad lookup fails at once.
        return Tiles().Single(b => !b.finish && b.position == new Vector2(x, y)).gameObject;
    }

    protected Ablock[] Tiles()
    {
        // Finished and unfinished tiles are both returned, in the panel's child order; children
        // without an Ablock, such as slots, are dropped.
        return game.GamePanel.Cast<Transform>().Select(t => t.GetComponent<Ablock>()).Where(b => b != null).ToArray();
    }

    /// <summary>Presses the first tile, enters the rest, releases and lets the found letters land.</summary>
    protected void Trace(params int[] xy)
    {
        // The arguments are column,row pairs: the first pair is pressed and each later pair is
        // entered in order. For example, Trace(0, 1, 1, 1, 2, 0) presses (0,1) and enters (1,1)
        // and then (2,0).
        Host.Press(Tile(xy[0], xy[1]));
        for (int i = 2; i < xy.Length; i += 2) Host.Enter(Tile(xy[i], xy[i + 1]));
        Host.Release();
        // The 0.6 passed to Host.Run gives the found letters time to land before the caller goes
        // on.
        Host.Run(0.6f);
    }

    protected ValueObj[] Slots()
    {
        // Slots come back in child order, so an index here is the slot's position in the answer
        // row, as Slots()[8] is used below.
        return game.GamePanel.Cast<Transform>().Select(t => t.GetComponent<ValueObj>()).Where(v => v != null).ToArray();
    }

    /// <summary>
    /// An empty slot's text counts as a space, so nine empty slots read as nine spaces.
    /// </summary>
    protected string SlotText() { return string.Concat(Slots().Select(v => v.text.text)); }
}

/// <summary>Play a level.</summary>
public class WoodPlayTests : WoodTest
{
    [Fact]
    public void TracedWordFliesToItsSlotsDropsTilesAboveAndTheLastOneLoadsTheNextLevel()
    {
        WoodBoot(10);
        Game(10, 1);
        Host.Run(0.5f);
        Assert.All(Tiles(), b => Assert.Equal(Vector3.one, b.transform.localScale));
        // Nine spaces: the level starts with all nine slots empty.
        Assert.Equal("         ", string.Concat(game.C_Value));
        Host.Press(Tile(0, 1));
        // (2,0) is not next to (0,1), so this entry is ignored and the text stays H.
        Host.Enter(Tile(2, 0));
        Assert.Equal("H", game.xianshiText.text);
        Host.Enter(Tile(1, 1));
        Assert.Equal("HO", game.xianshiText.text);
        // Re-entering the tile before the last one steps the selection back by one letter.
        Host.Enter(Tile(0, 1));
        Assert.Equal("H", game.xianshiText.text);
        Host.Enter(Tile(1, 1));
        Host.Enter(Tile(2, 0));
        Assert.Equal("HOT", game.xianshiText.text);
        Host.Enter(Tile(1, 1));
        Assert.Equal("HO", game.xianshiText.text);
        // Releasing on HO, which is not a word, turns the first tile, clears the text and leaves
        // the slots empty.
        Host.Release();
        Host.Frame();
        Assert.NotEqual(0f, Tile(0, 1).transform.localEulerAngles.z);
        Assert.Equal("", game.xianshiText.text);
        Host.Run(0.6f);
        Assert.Equal("         ", string.Concat(game.C_Value));

        // size is 100 * 20 / 62, about 32.26; a tile that drops one row is expected 1.05 sizes
        // below the top row.
        float size = 100 * 20f / 62, top = Tile(0, 0).transform.localPosition.y;
        Trace(0, 1, 1, 1, 2, 0);
        Host.Run(0.5f);
        // The found word fills the last three slots, and its T tile sits on slot 8.
        Assert.Equal("      HOT", string.Concat(game.C_Value));
        var t = Tiles().Single(b => b.finish && b.value == 'T');
        Assert.Equal(Slots()[8].Rt.position, t.transform.position);
        // After HOT clears, the tile that fell into (0,1) holds A, one row below the top.
        Assert.Equal('A', Tile(0, 1).GetComponent<Ablock>().value);
        Assert.Equal(top - 1.05f * size, Tile(0, 1).transform.localPosition.y, 3);
        Trace(0, 1, 1, 2, 0, 2);
        Trace(2, 1, 2, 2, 1, 2);
        // After the third word the next level loads in the same scene: finishnum goes from 10 to
        // 11, the score to 4, the slots empty again and no scene is requested.
        Host.Run(9f);
        Assert.Equal(11, PlayerPrefs.GetInt("finishnum"));
        Assert.Equal(4, PlayerPrefs.GetInt("fen"));
        Assert.Equal("4", game.precentnum.text);
        Assert.Equal("LEVEL 2", game.GuanTitleobj.text);
        Assert.Equal('A', Tile(0, 0).GetComponent<Ablock>().value);
        Assert.Equal("         ", SlotText());
        Assert.Null(Scene);
    }

    [Fact]
    public void RestartRestoresTheGridAndAnUnfinishedLevelIsKeptAndRestored()
    {
        WoodBoot(10);
        Game(10, 1);
        Host.Run(0.5f);
        Trace(0, 1, 1, 1, 2, 0);
        // Reatset puts all nine tiles back at full scale and T back at (2,0), while the slots keep
        // HOT.
        game.Reatset();
        Host.Run(0.5f);
        Assert.Equal(9, Tiles().Count(b => !b.finish && b.transform.localScale == Vector3.one));
        Assert.Equal('T', Tile(2, 0).GetComponent<Ablock>().value);
        Assert.Equal("      HOT", SlotText());
        // Escape goes to GuanScene and stores the slots in levelbeif as comma-separated cells,
        // with a space for each empty one.
        Host.Key(KeyCode.Escape);
        Assert.Equal("GuanScene", Scene);
        Assert.Equal(" , , , , , ,H,O,T", PlayerPrefs.GetString("levelbeif"));

        // Opening the same level brings the saved slots back, while level 3 on page 0 shows its
        // own word.
        Game(10, 1);
        Host.Run(0.5f);
        Assert.Equal("      HOT", SlotText());
        Assert.Equal("      HOT", string.Concat(game.C_Value));
        Host.Key(KeyCode.Escape);
        Game(3, 0);
        Assert.Equal("ROOT", SlotText());
    }

    [Theory]
    [InlineData(4, "Woodshop unit unlocked!", "GuanScene", 0, 1, 1, 1, 1, 0, 0, 0)]
    [InlineData(9, "Child unit unlocked!", "LevelPageScene", 1, 0, 1, 1, 0, 0, 0, 1)]
    public void FinishingAGroupUnlocksTheNextAndLoadsItsScene(int guan, string unlock, string scene, params int[] path)
    {
        // Level 4 leads to GuanScene, and level 9 leads to LevelPageScene with jiepage set. The
        // unlock text is up after the 7.5 run, and the scene changes only after the further 2.5.
        WoodBoot(guan);
        Game(guan, 0);
        Host.Run(0.5f);
        Trace(path);
        Host.Run(7.5f);
        Assert.Equal(unlock, game.unlock.text);
        Assert.Null(Scene);
        Host.Run(2.5f);
        Assert.Equal(scene, Scene);
        Assert.Equal(guan + 1, PlayerPrefs.GetInt("finishnum"));
        Assert.Equal(2, PlayerPrefs.GetInt("fen"));
        Assert.Equal(guan == 9, GameControl.jiepage);
        // A finished level leaves no saved slots behind.
        Assert.False(PlayerPrefs.HasKey("levelbeif"));
    }

    [Fact]
    public void ATapWhileAFoundWordFliesAwayDoesNotTakeTheWordAgain()
    {
        WoodBoot(10);
        Game(10, 1);
        Host.Run(0.5f);
        Host.Press(Tile(0, 1));
        Host.Enter(Tile(1, 1));
        Host.Enter(Tile(2, 0));
        Host.Release();
        // This tap comes right after the release, before the 0.6 run. It must not count HOT again:
        // (0,1) still holds A from a single drop, and the slots hold one HOT.
        Host.Press(Tile(0, 0));
        Host.Release();
        Host.Run(0.6f);
        Assert.Equal('A', Tile(0, 1).GetComponent<Ablock>().value);
        Assert.Equal("      HOT", string.Concat(game.C_Value));
    }

    /// <summary>The scene's rating panel, made the one RtUtil shows.</summary>
    private static RatePanl RatePanel()
    {
        // Each call replaces the static with a fresh panel and mask, so every check reads the
        // panel built for its own level.
        var rate = RatePanl.single = Go("ratepanl", null, false).AddComponent<RatePanl>();
        rate.zhepanl = Go("mask", null, false);
        return rate;
    }

    [Fact]
    public void TheRatingPromptDueAtAGroupsEndShowsAfterTheNextLevel()
    {
        // Finishing level 9 leaves the prompt hidden with rateSnum 0; the prompt appears only once
        // level 10 on page 1 is finished, and rateSnum becomes 1.
        WoodBoot(9);
        Game(9, 0);
        var rate = RatePanel();
        Host.Run(0.5f);
        Trace(1, 0, 1, 1, 0, 0, 0, 1);
        Host.Run(10f);
        Assert.Equal("LevelPageScene", Scene);
        Assert.False(rate.gameObject.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("rateSnum"));

        Game(10, 1);
        rate = RatePanel();
        Host.Run(0.5f);
        Trace(0, 1, 1, 1, 2, 0);
        Trace(0, 1, 1, 2, 0, 2);
        Trace(2, 1, 2, 2, 1, 2);
        Host.Run(9f);
        Assert.True(rate.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("rateSnum"));
    }
}

/// <summary>Hint and stuck detection.</summary>
public class WoodHintTests : WoodTest
{
    [Fact]
    public void HintFillsTheNextEmptySlotForACoinAndOpensTheShopWithoutCoins()
    {
        WoodBoot(11);
        // choujL is preset to 11, the value that finding the prize word writes in WoodWheelTests,
        // and a single coin pays for exactly one hint.
        PlayerPrefs.SetInt("choujL", 11);
        PlayerPrefs.SetInt("Totalcoin", 1);
        Game(11, 1);
        Host.Run(0.5f);
        Trace(1, 1, 2, 1, 2, 2, 1, 2, 0, 2);
        // The hint puts C in slot 5, the first empty slot after SPARK, and spends the only coin.
        game.Hint();
        Host.Run(0.7f);
        Assert.Equal("C", Slots()[5].text.text);
        Assert.Equal("SPARKC   ", string.Concat(game.C_Value));
        Assert.Equal(0, PlayerPrefs.GetInt("Totalcoin"));
        Assert.Equal("USE HINT (0)", jinbi.single.hintsnum.text);
        Assert.False(game.sc.gameObject.activeSelf);
        // With no coins, the hint activates sc and leaves the slots unchanged.
        game.Hint();
        Assert.True(game.sc.gameObject.activeSelf);
        Assert.Equal("SPARKC   ", string.Concat(game.C_Value));
    }

    [Fact]
    public void AFindThatLeavesNoWordTraceableStartsTheStuckPromptUntilRestart()
    {
        WoodBoot(10);
        Game(10, 1);
        Host.Run(0.5f);
        // This find leaves no word traceable, which shows tishi and switches restbtn to sp[1].
        // Reatset undoes both, and a normal find afterwards does not bring them back.
        Trace(2, 1, 1, 1, 1, 0);
        Assert.True(game.cz.tishi.gameObject.activeSelf);
        Assert.Equal(game.cz.sp[1], game.cz.restbtn.sprite);
        game.Reatset();
        Host.Run(0.5f);
        Assert.False(game.cz.tishi.gameObject.activeSelf);
        Assert.Equal(game.cz.sp[0], game.cz.restbtn.sprite);
        Trace(0, 1, 1, 1, 2, 0);
        Assert.False(game.cz.tishi.gameObject.activeSelf);
    }
}

/// <summary>Prize wheel.</summary>
public class WoodWheelTests : WoodTest
{
    [Theory]
    [InlineData(null, 1, -1)]
    [InlineData(0, 0, 1)]
    [InlineData(2, 1, -2)]
    public void PrizeWordTurnsTheWheelOnWhichGivesHintsOrTheDeclinedOfferThenPlayGoesOn(int? streak, int seed, int after)
    {
        WoodBoot(11);
        if (streak.HasValue) PlayerPrefs.SetInt("choujiang", streak.Value);
        Game(11, 1);
        var chou = game.chou;
        // Scale zero lets the offer case check that the wheel resets _tran[1] to full scale.
        chou._tran[1].localScale = Vector3.zero;
        Host.Run(0.5f);
        // Five slots start marked with kuanyun, and SPARK fills them.
        Assert.Equal(5, Slots().Count(v => v.kuanyun.gameObject.activeSelf));
        Trace(1, 1, 2, 1, 2, 2, 1, 2, 0, 2);
        Assert.Equal(11, PlayerPrefs.GetInt("choujL"));
        Assert.True(game.lunp.gameObject.activeSelf);
        Host.Run(1.1f);
        Assert.True(chou.gameObject.activeSelf);
        // Seeding Unity's random state just before Click fixes where the wheel stops. The after
        // column is the choujiang value that Click stores: -1 from unset, 1 from 0 and -2 from 2.
        UnityEngine.Random.InitState(seed);
        chou.Click();
        Assert.Equal(after, PlayerPrefs.GetInt("choujiang"));
        Host.Run(3.1f);
        // The rest angle is read as 1800 degrees plus 60 per sector, so a z of 1980 gives sector
        // (1980 - 1800) / 60 = 3.
        int slot = (int)Math.Round((chou.lunpan.localEulerAngles.z - 1800) / 60);
        Host.Run(1.5f);
        if (streak == 0)
        {
            // Streak 0 must land on sector 0, which opens the offer; buying without coins leaves
            // Totalcoin at 0.
            Assert.Equal(0, slot);
            Assert.Equal(Vector3.one, chou._tran[1].localScale);
            chou.get();
            Host.Run(0.5f);
            Assert.True(chou.offs.gameObject.activeSelf);
            Assert.StartsWith("Now Only", chou.offs.MoneyNow.text);
            chou.offs.buy();
            Assert.Equal(0, PlayerPrefs.GetInt("Totalcoin"));
        }
        else
        {
            // Sectors 1 to 5 give 1, 2, 3, 5 and 10 hints. Sector 3 gives 3, shown as "+ 3" and
            // credited to Totalcoin after the 2 run.
            int hints = new[] { 1, 2, 3, 5, 10 }[slot - 1];
            Assert.Equal("+ " + hints, chou.yanwei.GetComponent<Text>().text);
            Host.Run(2f);
            Assert.Equal(hints, PlayerPrefs.GetInt("Totalcoin"));
        }
        Host.Run(1f);
        Assert.False(chou.gameObject.activeSelf);
        // Play goes on: the remaining word finishes level 11, and finishnum reaches 12.
        Trace(2, 2, 1, 2, 0, 1, 0, 2);
        Host.Run(10f);
        Assert.Equal(12, PlayerPrefs.GetInt("finishnum"));
    }
}

/// <summary>Tutorial.</summary>
public class WoodTutorialTests : WoodTest
{
    [Fact]
    public void TutorialShowsFirstTurnsPagesByTapAndSwipeAndSkipStartsTheLevel()
    {
        // Without yingd the tutorial shows first under the mask, and the first frame sets yingd to
        // 1.
        WoodBoot(10, false);
        Game(10, 1);
        Assert.True(game.zhepanl.activeSelf);
        var yd = game.zhepanl.transform.GetChild(0).GetComponent<Yindao>();
        Host.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("yingd"));
        // A press and release at the same point is a tap; at x 1000 it turns to explain[1].
        Host.Press(yd.gameObject, new Vector2(1000, 960));
        Host.Release(new Vector2(1000, 960));
        Assert.True(yd.explain[1].activeSelf);
        Assert.False(yd.Game.activeSelf);
        // A swipe from x 900 to 100 moves on to the hint page, where zy[1] is disabled. A swipe
        // back and then a tap at x 100 reach explain[0], where zy[0] is disabled.
        Host.Press(yd.gameObject, new Vector2(900, 960));
        Host.Release(new Vector2(100, 960));
        Assert.True(yd.hint.gameObject.activeSelf);
        Assert.False(yd.zy[1].interactable);
        Host.Press(yd.gameObject, new Vector2(100, 960));
        Host.Release(new Vector2(900, 960));
        Host.Press(yd.gameObject, new Vector2(100, 960));
        Host.Release(new Vector2(100, 960));
        Assert.True(yd.explain[0].activeSelf);
        Assert.False(yd.zy[0].interactable);
        // skin destroys the Yindao within the 0.6 run and hides the mask, and the level then
        // builds its nine tiles and nine slots.
        yd.skin();
        Host.Run(0.6f);
        Assert.True(yd == null);
        Assert.False(game.zhepanl.activeSelf);
        Host.Run(0.5f);
        Assert.Equal(9, Tiles().Length);
        Assert.Equal(9, Slots().Length);
        Assert.Equal(1, PlayerPrefs.GetInt("yingd"));

        // ydbtn reopens the tutorial during play; skipping it again keeps the existing nine slots
        // instead of adding more.
        game.ydbtn();
        Host.Frame();
        game.zhepanl.transform.GetChild(0).GetComponent<Yindao>().skin();
        Host.Run(0.6f);
        Assert.False(game.zhepanl.activeSelf);
        Assert.Equal(9, Slots().Length);
    }
}

/// <summary>Home, pages and groups.</summary>
public class WoodMenuTests : WoodTest
{
    [Fact]
    public void HomeShowsTheTreeAndDailyRewardAndThePagesShowDoneCurrentAndLocked()
    {
        WoodBoot(10);
        // A score of 5 picks the shu03 tree sprite, and the daily reward opens at start.
        PlayerPrefs.SetInt("fen", 5);
        var root = Go("StartControl", null, false);
        var home = root.AddComponent<StartControl>();
        home.day = Fill(Add<Dailyreward>("daily", root), 7);
        home.day.gameObject.SetActive(false);
        // Each of the seven now entries gets an Image by hand.
        foreach (var now in home.day.now) now.AddComponent<Image>();
        Fill(home).zhengPanl.SetActive(false);
        root.SetActive(true);
        Host.Frame();
        Assert.Equal("5", home.fen.text);
        Assert.Equal("new2/shu03", home.shu.sprite.name);
        Assert.True(home.day.gameObject.activeSelf);
        Assert.True(home.zhengPanl.activeSelf);
        home.selectLevel();
        Host.Frame();
        Assert.Equal("LevelPageScene", Scene);

        var pages = Go("LevelPageControl", null, false).AddComponent<LevelPageControl>();
        pages.pagetran = Prefab<Pagebtn>("page", p =>
        {
            p.gameObject.AddComponent<Image>();
            p.gameObject.AddComponent<CanvasGroup>();
            // Each page button gets its Image, CanvasGroup and a Button wired to Pagebtn.button by
            // hand.
            p.gameObject.AddComponent<Button>().onClick.AddListener(p.button);
        }).transform;
        Fill(pages).scroRt.sizeDelta = new Vector2(800, 1000);
        // The page list consumes jiepage: it ends false, and the current page gets a jieobj child.
        GameControl.jiepage = true;
        pages.gameObject.SetActive(true);
        Host.Run(1f);
        // With finishnum 10 there are 25 pages: page 0 done, page 1 current with texts 2, Child
        // and 3X3, page 2 locked and not interactable, and the last at half alpha.
        var page = pages.grid.Cast<Transform>().Select(t => t.GetComponent<Pagebtn>()).ToArray();
        Assert.Equal(25, page.Length);
        Assert.Equal(170, pages.grid.localPosition.y);
        Assert.Equal(page[0].sp[0], page[0].suo.sprite);
        Assert.Equal("new2/dangq", page[1].GetComponent<Image>().sprite.name);
        Assert.Equal(page[1].sp[1], page[1].suo.sprite);
        Assert.Equal(new[] { "2", "Child", "3X3" }, new[] { page[1].neitext.text, page[1].pagetext.text, page[1].leveltext.text });
        Assert.False(GameControl.jiepage);
        Assert.Contains(page[1].transform.Cast<Transform>(), t => t.name == "jieobj");
        Assert.False(page[2].GetComponent<Button>().interactable);
        Assert.Equal(0.5f, page[24].GetComponent<CanvasGroup>().alpha);
        // Clicking the locked page changes nothing; the current page opens GuanScene with pnum and
        // level both 1.
        Host.Click(page[2].gameObject);
        Assert.Equal("LevelPageScene", Scene);
        Host.Click(page[1].gameObject);
        Assert.Equal("GuanScene", Scene);
        Assert.Equal(1, Pagebtn.pnum);
        Assert.Equal(1, Pagebtn.level);
    }

    [Fact]
    public void GroupsShowThemesOpenTheCurrentLevelToggleAndSelectALevel()
    {
        // With finishnum 12 on page 1, the first group is open with three of five reached. Its
        // first two levels show finishpic, the third's lock is hidden and its dangq marker shows.
        WoodBoot(12);
        Pagebtn.pnum = 1;
        var guan = Go("GuanControl", null, false).AddComponent<GuanControl>();
        // Each group template gets five level buttons, each with a dangq child and a Text, plus a
        // zhankgb button that starts non-interactable and calls zhankbtn.
        guan.guanpanl = Prefab<Guanbtn>("group", b =>
        {
            Fill(b, 5).panl.SetActive(false);
            foreach (var level in b.guanbtn)
            {
                Go("dangq", level.gameObject, false);
                Add<Text>("Text", level.gameObject);
            }
            b.zksuo.AddComponent<Image>();
            b.zhankgb.AddComponent<Image>();
            b.zhankgb.AddComponent<CanvasGroup>().alpha = 0.5f;
            var open = b.zhankgb.AddComponent<Button>();
            open.interactable = false;
            open.onClick.AddListener(b.zhankbtn);
        }).transform;
        Fill(guan).scroRt.sizeDelta = new Vector2(800, 1000);
        guan.gameObject.SetActive(true);
        Host.Run(0.5f);
        var group = guan.grid.Cast<Transform>().Select(t => t.GetComponent<Guanbtn>()).ToArray();
        Assert.Equal("Child", guan.title.text);
        Assert.Equal(new[] { "Campfire", "Tree Parts", "Lumber Mill", "Deep Woods" }, group.Select(g => g.numtitle.text));
        var first = group[0];
        Assert.True(first.panl.activeSelf);
        Assert.Equal("<color=#ffd500>3</color>/5", first.numtext.text);
        Assert.Equal(new[] { first.finishpic, first.finishpic }, first.suo.Take(2).Select(i => i.sprite));
        Assert.False(first.suo[2].gameObject.activeSelf);
        Assert.True(first.guanbtn[2].transform.Find("dangq").gameObject.activeSelf);
        Assert.False(group[1].panl.activeSelf);
        // Groups stack from y -20 in steps of 178, plus 425 below an open group. With one group
        // open the grid height is 20 + 712 + 425 = 1157.
        Assert.Equal(-20, first.transform.localPosition.y, 3);
        Assert.Equal(-20 - 178 - 425, group[1].transform.localPosition.y, 3);
        Assert.Equal(20 + 178 * 4 + 425, ((RectTransform)guan.grid).sizeDelta.y);
        // group[1]'s button is not interactable, so clicking it changes nothing; clicking the open
        // group's button closes it, and the layout drops the 425.
        Host.Click(group[1].zhankgb);
        Assert.False(group[1].panl.activeSelf);
        Host.Click(first.zhankgb);
        Host.Run(0.5f);
        Assert.False(first.panl.activeSelf);
        Assert.Equal(-20 - 178 * 3, group[3].transform.localPosition.y, 3);
        Assert.Equal(20 + 178 * 4, ((RectTransform)guan.grid).sizeDelta.y);
        // Guanselect(2) in the first group selects level 12 and requests GameScene.
        first.Guanselect(2);
        Host.Frame();
        Assert.Equal(12, Guanbtn.Gnum);
        Assert.Equal("GameScene", Scene);
    }
}

/// <summary>The rules the wood mode rests on.</summary>
public class WoodRuleTests : WoodTest
{
    /// <summary>
    /// Cells are numbered row * 3 + column, and found lists the cleared cells. In the rows above,
    /// the Y between A and B drops away so A and B meet, and a diagonal counts. Cells 2 and 3, or 5
    /// and 6, are consecutive but are not neighbours across rows. ABA needs a second A, because a
    /// cell is not reused.
    /// </summary>
    [Theory]
    [InlineData("AB", "AXX,YXX,BXX", true, 3)]
    [InlineData("AB", "AXX,XBX,XXX", true, 8)]
    [InlineData("AB", "XXA,BXX,XXX", false, 7)]
    [InlineData("AB", "XXX,XXB,AXX", false, 0)]
    [InlineData("ABA", "ABX,XXX,XXX", false, 8)]
    [InlineData("ASH,LOG", "AGT,HOL,HSO", true, 3, 4, 2)]
    [InlineData("ASH,HOT", "AGT,HOL,HSO", false, 5, 4, 1)]
    public void StuckCheckDropsColumnsAndFollowsTheEightNeighboursWithinTheGrid(string words, string rows, bool traceable, params int[] found)
    {
        // Clearing 3, 4 and 2 (H, O, T) from AGT,HOL,HSO drops the columns to an empty top row,
        // then AGL and HSO, where both ASH and LOG can be traced.
        ReadPuzzle.word = words;
        ReadPuzzle.linec = rows;
        // Both ReadPuzzle statics are set before Isstuck is constructed and init is called.
        var stuck = new Isstuck(1, 3, 3);
        stuck.init();
        Assert.Equal(traceable, stuck.panduan(found.ToList()));
    }

    /// <summary>
    /// In a layout, semicolons separate rows, the number before each colon is that row's positions
    /// and the numbers after it are gaps. For 11:3,7 the positions run from -330 in steps of 66,
    /// and positions 3 and 7 (-132 and 132) stay empty. The step is 66, 55 or 44 for one, two or
    /// three rows.
    /// </summary>
    [Theory]
    [InlineData(1, 3, 3, "11:3,7", "-330 -264 -198 -66 0 66 198 264 330 @104.5")]
    [InlineData(3, 4, 4, "9:4;8:", "-220 -165 -110 -55 55 110 165 220 @142 -192.5 -137.5 -82.5 -27.5 27.5 82.5 137.5 192.5 @67")]
    [InlineData(6, 5, 6, "11:5;11:5;10:", "-220 -176 -132 -88 -44 44 88 132 176 220 @170 -220 -176 -132 -88 -44 44 88 132 176 220 @120 "
        + "-198 -154 -110 -66 -22 22 66 110 154 198 @70")]
    public void SlotsLineUpInOneTwoOrThreeCentredRowsLeavingTheGaps(int level, int columns, int rows, string layout, string slots)
    {
        WoodBoot(10);
        // levelword is private, so reflection replaces entry 10 with a one-word level whose grid
        // is columns by rows of W.
        var levels = (string[])typeof(ReadPuzzle).GetField("levelword", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        levels[10] = "10;WORD;" + string.Join(",", Enumerable.Repeat(new string('W', columns), rows));
        ReadPuzzle.pailie[0] = layout;
        Game(10, level);
        // Slots are grouped by row y and printed as their x values rounded to one decimal,
        // followed by @ and the row's y.
        var shown = Slots().GroupBy(v => v.Rt.anchoredPosition.y)
            .Select(row => string.Concat(row.Select(v => Math.Round(v.Rt.anchoredPosition.x, 1) + " ")) + "@" + row.Key);
        Assert.Equal(slots, string.Join(" ", shown));
    }
}
