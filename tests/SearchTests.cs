/*
 * Plays word search through its scenes, as a player would. ChooseSearch boots the game and presses
 * the mode choice's search button. Each scene helper builds its objects inactive, wires the fields
 * and prefabs its controller reads, then activates the scene and runs time so it starts. Between
 * scenes the tests follow the Scene name that Host reports and carry state through SerchData's
 * statics, the GameModel singleton and PlayerPrefs. SaveBestTime plants solved puzzles before a
 * scene opens, and Spot and Drag find a word on the 11 by 11 board and drag across it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Word search, and the search button of the mode choice, played through the scenes.</summary>
public class SearchTests : GameTest
{
    private static GameModel Model { get { return Singleton<GameModel>.Instance; } }

    /// <summary>Boot, then the search button of the mode choice; the scene loads at the frame's end.</summary>
    private static void ChooseSearch()
    {
        Boot();
        Go("SlectGame", null, false).AddComponent<SlectGame>().serch();
        Host.Frame();
    }

    /// <summary>What a won round leaves: the best time saved through GameModel (internal, so by name).</summary>
    private static void SaveBestTime(int group, int child, int time)
    {
        typeof(GameModel).GetMethod("saveBestTime", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .Invoke(Model, new object[] { group, child, time });
    }

    private static string TextAt(Transform t, string path) { return t.Find(path).GetComponent<Text>().text; }

    [Fact]
    public void SearchButtonLoadsThePacksOfTheSavedLanguageAndMain()
    {
        // A saved 1 selects French, so the search button must load French packs rather than
        // English ones.
        PlayerPrefs.SetInt("puzzle_language", 1);
        ChooseSearch();
        Assert.Equal("main", Scene);
        // The search button leaves these for later scenes: transferGameData on, jinbi in search
        // mode, and AD.ad.gameid at 2.
        Assert.True(PlayerPrefsPlus.GetBool("transferGameData"));
        Assert.True(jinbi.isSerch);
        Assert.Equal(2, AD.ad.gameid);
        Assert.Equal(PuzzleLanguage.French, Model.CurrentPuzzleLanguage);
        Assert.Equal(new[] { "Animaux", "Nourriture" }, Model.PuzzlePackList.Select(p => p.Name));
        Assert.Equal(new[] { "Fruits", "Légumes", "Desserts" }, Model.PuzzlePackList[1].Puzzles.Select(p => p.Name));
    }

    // The main screen with its settings dialog.

    private static UIMain MainScene(out UISettingDialog settings)
    {
        PlayerPrefs.SetString("date", DateTime.Now.ToShortDateString()); // today's reward is taken
        // The root stays inactive while every field is set, so UIMain starts only once
        // SetActive(true) runs below.
        var root = Go("main", null, false);
        var main = root.AddComponent<UIMain>();
        main.PackCircleBg = Add<Image>("circleBg", root);
        main.PackCircle = Add<Image>("circle", root);
        main.PackIcon = Add<Image>("packIcon", root);
        // The end star is placed on a circle of this radius.
        main.BigCircleRadius = 100;
        main.StartStar = Go("startStar", root);
        main.EndStar = Go("endStar", root).transform;
        main.PercentText = Add<Text>("percent", root);
        main.ArcProgress = Go("arc", root);
        main.ArcProgressBg = Add<Image>("arcBg", main.ArcProgress);
        main.ArcProgressIcon = Add<Image>("arcIcon", main.ArcProgress);
        main.zhepanl = Go("zhepanl", root, false);
        main.BezierLine = Add<BezierLine>("bezier", root);
        main.BezierLine.MiddlePoint = new Vector3(50, 100);
        main.BezierLine.EndPoint = new Vector3(100, 0);
        main.day = Go("daily", root, false).AddComponent<Dailyreward>();

        var dialog = Go("setting", root, false);
        settings = dialog.AddComponent<UISettingDialog>();
        settings.Close = Go("close", dialog);
        // Entries 0 to 2 are English, French and Korean, each with an inactive select mark that
        // the dialog turns on for the current language.
        var languages = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            languages[i] = Go("language" + i, dialog);
            Go("select", languages[i], false);
        }
        settings.LanguageUK = languages[0];
        settings.LanguageFrance = languages[1];
        settings.LanguageKorean = languages[2];
        settings.SoundItem = Go("sound", dialog);
        settings.SoundImage = Go("soundOn", settings.SoundItem);
        settings.RatingApp = Go("rate", dialog);
        settings.FeedBack = Go("feedback", dialog);
        settings.DialogContent = Go("content", dialog);
        root.SetActive(true);
        Host.Frame();
        return main;
    }

    [Fact]
    public void MainShowsTheLastPlayablePacksShareOnTheRingAndTheOverallShareOnTheArc()
    {
        ChooseSearch();
        var main = MainScene(out _);
        // With nothing solved, both stars stay hidden, and play() leads on to the directory.
        Assert.False(main.StartStar.activeSelf);
        Assert.False(main.EndStar.gameObject.activeSelf);
        main.play();
        Host.Frame();
        Assert.Equal("directory", Scene);

        // Farm solved makes one of six puzzles in all: the shown pack is 1/3 done, so 33%, and the
        // overall share is 1/6.
        SaveBestTime(0, 0, 40);
        main = MainScene(out _);
        Assert.Equal("33%", main.PercentText.text);
        Assert.True(main.StartStar.activeSelf);
        // Overall share 1/6 on the curve (0,0), (50,100), (100,0).
        Assert.Equal(16.667, main.ArcProgress.transform.localPosition.x, 2);
        // At t = 1/6, y = 2·(5/6)·(1/6)·100 = 1000/36 ≈ 27.778, and the x above is
        // 2·(5/6)·(1/6)·50 + (1/36)·100 = 600/36 ≈ 16.667.
        Assert.Equal(27.778, main.ArcProgress.transform.localPosition.y, 2);
        // Running 3.5 seconds lets the ring finish filling before it is read.
        Host.Run(3.5f);
        // The ring fills to the share; the end star sits there, clockwise from the top.
        Assert.Equal(0.3333, main.PackCircle.fillAmount, 4);
        // A third of a turn is 120° clockwise from the top on the radius of 100: x = 100·sin 120°
        // ≈ 86.60 and y = 100·cos 120° = -50.
        Assert.Equal(86.60, main.EndStar.localPosition.x, 1);
        Assert.Equal(-50, main.EndStar.localPosition.y, 1);
        main.backbtn();
        Host.Frame();
        Assert.Equal("SlectGame", Scene);
    }

    [Fact]
    public void MainMovesTheOverallMarkerWhenTheShownPackHasNothingSolved()
    {
        ChooseSearch();
        // All of Animals solved unlocks Food, so the main screen shows Food, the last playable
        // pack, with nothing solved in it.
        for (int i = 0; i < 3; i++) SaveBestTime(0, i, 40);
        var main = MainScene(out _);
        // The start star stays off for Food, while the arc uses 3/6. At t = 1/2, x = 2·0.25·50 +
        // 0.25·100 = 50 and y = 2·0.25·100 = 50.
        Assert.False(main.StartStar.activeSelf);
        // Half of all puzzles solved: the middle of the curve (0,0), (50,100), (100,0).
        Assert.Equal(new Vector3(50, 50), main.ArcProgress.transform.localPosition);
    }

    [Fact]
    public void SettingsSwitchLanguageFlipSoundAndOpenRatingAndFeedback()
    {
        ChooseSearch();
        MainScene(out var settings);
        settings.Show();
        Host.Frame();
        // Show turns on the mask DialogAnimationTool holds; English is selected and sound is on at
        // this point.
        Assert.True(DialogAnimationTool.zhepanl.activeSelf);
        Assert.True(settings.LanguageUK.transform.Find("select").gameObject.activeSelf);
        Assert.True(settings.SoundImage.activeSelf);

        // Choosing French saves 1 and reloads GameModel at once, so the first pack is already
        // Animaux.
        Host.Click(settings.LanguageFrance);
        Assert.False(settings.LanguageUK.transform.Find("select").gameObject.activeSelf);
        Assert.True(settings.LanguageFrance.transform.Find("select").gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("puzzle_language"));
        Assert.Equal("Animaux", Model.PuzzlePackList[0].Name);

        // Each click flips the Sound pref between 0 and 1 and hides or shows the on image.
        Host.Click(settings.SoundItem);
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.False(settings.SoundImage.activeSelf);
        Host.Click(settings.SoundItem);
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));

        // Application.OpenedUrls records what each button opened, in order: the store page, then a
        // support mail.
        Host.Click(settings.RatingApp);
        Host.Click(settings.FeedBack);
        Assert.Equal(new[] { "market://details?id=com.crazy.letter.wordsearch",
            "mailto:support@wordpuzzle.example?subject=WordSearch%20Support&body=Edit%20My%20Suggestion" }, Application.OpenedUrls);
        Host.Click(settings.Close);
        // Closing animates, and after 0.4 seconds both the dialog and the mask are off.
        Host.Run(0.4f);
        Assert.False(settings.gameObject.activeSelf);
        Assert.False(DialogAnimationTool.zhepanl.activeSelf);
    }

    // The directory.

    private static ScrollViewAdapter DirectoryScene()
    {
        // The directory is built inactive like the other scenes, since the list needs its three
        // row prefabs before the directory fills it.
        var root = Go("directory", null, false);
        var directory = root.AddComponent<UIDirectory>();
        directory.zheimage = Go("zheimage", root, false);
        directory.scbtn = Go("scbtn", root);
        directory.spebtn = Go("spebtn", root, false);
        Add<Text>("title", Go("directory_tool", root));
        var list = Add<ScrollViewAdapter>("listview", root);
        list.content = (RectTransform)Go("content", list.gameObject).transform;
        // Pack rows carry progress and lock, puzzle rows a score and three stars, and locked
        // puzzle rows only a number and a name.
        list.primaryItemPrefab = Row("pack", "mask/icon", "mask/bg", "detail/state/progress", "detail/state/lock",
            "detail/info/packName", "detail/info/counts");
        list.secondItemPrefab = Row("puzzle", "mask/number", "mask/bg", "detail/info/score", "detail/info/puzzleName",
            "detail/stars/star1", "detail/stars/star2", "detail/stars/star3");
        list.secondItemLockPrefab = Row("locked", "mask/number", "mask/bg", "detail/puzzleName");
        root.SetActive(true);
        // A short run rather than one frame gives the list time to be filled.
        Host.Run(0.05f);
        return list;
    }

    /// <summary>A row prefab: a button with an Image (icons, backgrounds, lock, stars) or a Text at each path.</summary>
    private static RectTransform Row(string name, params string[] paths)
    {
        var row = Go(name);
        row.AddComponent<Button>();
        row.AddComponent<CanvasGroup>();
        foreach (var path in paths)
        {
            var t = row.transform;
            // Walks the path and reuses parts an earlier path made: "detail/info/packName" makes
            // detail, info and packName, then "detail/info/counts" adds only counts. Only the last
            // part gets a component, so detail and info stay bare.
            foreach (var part in path.Split('/')) t = t.Find(part) ?? Go(part, t.gameObject).transform;
            // icon, bg, lock and star1 to star3 get an Image; every other last part, such as
            // number, score or packName, gets a Text.
            if (new[] { "icon", "bg", "lock" }.Contains(t.name) || t.name.StartsWith("star")) t.gameObject.AddComponent<Image>();
            else t.gameObject.AddComponent<Text>();
        }
        return (RectTransform)Host.Asset(row).transform;
    }

    [Fact]
    public void DirectoryListsPacksThenTheirPuzzlesAndOpensTheChosenOne()
    {
        ChooseSearch();
        // Farm solved in 40 seconds leaves Animals at 1/3 and Food locked, so Food shows the lock
        // and hides its progress.
        SaveBestTime(0, 0, 40);
        var list = DirectoryScene();
        Transform content = list.content, animals = content.GetChild(0), food = content.GetChild(1);
        Assert.Equal(2, content.childCount);
        Assert.Equal("Animals", TextAt(animals, "detail/info/packName"));
        Assert.Equal("3 puzzles", TextAt(animals, "detail/info/counts"));
        Assert.Equal("33%", TextAt(animals, "detail/state/progress"));
        Assert.False(animals.Find("detail/state/lock").gameObject.activeSelf);
        Assert.True(food.Find("detail/state/lock").gameObject.activeSelf);
        Assert.False(food.Find("detail/state/progress").gameObject.activeSelf);

        // Clicking a locked pack does nothing; the two pack rows stay.
        Host.Click(food.gameObject);
        Assert.Equal(2, content.childCount);
        Host.Click(animals.gameObject);
        Assert.Equal("Animals", GameObject.Find("directory_tool/title").GetComponent<Text>().text);
        Assert.Equal(3, content.childCount);
        // Farm is solved and Forest is playable but unsolved. Sea is locked, so it uses the locked
        // prefab and shows its 1-based number.
        Transform farm = content.GetChild(0), forest = content.GetChild(1), sea = content.GetChild(2);
        Assert.Equal("Farm", TextAt(farm, "detail/info/puzzleName"));
        Assert.Equal("Best time:0:40", TextAt(farm, "detail/info/score"));
        // A 40-second time earns three, three and two stars, as the win screen shows for 40.
        Assert.Equal(new[] { "Sprites/star_3", "Sprites/star_3", "Sprites/star_2" },
            new[] { 1, 2, 3 }.Select(i => farm.Find("detail/stars/star" + i).GetComponent<Image>().overrideSprite.name));
        Assert.False(forest.Find("detail/stars").gameObject.activeSelf);
        Assert.Equal("Sea", TextAt(sea, "detail/puzzleName"));
        Assert.Equal("3", TextAt(sea, "mask/number"));

        var directory = GameObject.Find("directory").GetComponent<UIDirectory>();
        // Back from the puzzle list returns to the pack list; back from there goes to main.
        directory.onBackBtnClick();
        Host.Run(0.05f);
        Assert.Equal(2, content.childCount);
        Assert.Equal("Animals", TextAt(content.GetChild(0), "detail/info/packName"));
        directory.onBackBtnClick();
        Host.Frame();
        Assert.Equal("main", Scene);

        // Gameback with a group set is what a finished round leaves: the directory opens straight
        // on that pack's puzzles and clears the flag.
        SerchData.Gameback = true;
        SerchData.GroupIndex = 0;
        list = DirectoryScene();
        Assert.False(SerchData.Gameback);
        // Row 1 is Forest, unlocked by Farm's win; choosing it stores child 1 and loads the round.
        Host.Click(list.content.GetChild(1).gameObject);
        Assert.Equal(1, SerchData.ChildIndex);
        Assert.Equal("WordSearch", Scene);
    }

    // A round, its hints and the win screen.

    private static GameObject MeshLine(string name, GameObject parent)
    {
        // Two points give the line a start and an end; answer lines are checked through points[1].
        var line = Add<UIMeshLine>(name, parent);
        line.points = new List<LinePoint> { new LinePoint(), new LinePoint() };
        return line.gameObject;
    }

    /// <summary>The WordSearch scene for the puzzle in SerchData, with its prefabs; started.</summary>
    private static UIGame GameScene()
    {
        // The scene is wired inactive and started at the end; the puzzle comes from SerchData's
        // group and child.
        var root = Go("game", null, false);
        var game = root.AddComponent<UIGame>();
        game.zhepanl = Go("zhepanl", root, false);
        var view = Go("gameView", root);
        var tool = Go("gameTool", view);
        Go("pauseBtn", tool);
        Go("hintBtn", tool);
        foreach (var info in new[] { "gameToolInfo", "bestTimeInfo", "wordFoundInfo" })
        {
            Add<Text>(info == "wordFoundInfo" ? "wordFound" : "time", Go(info, tool));
        }
        var bottom = Go("gameBottom", view);
        // The game and the helpers below find the answer list, board, line board, moving letters
        // and game container by these tags.
        Add<GridLayoutGroup>("targetWords", bottom).gameObject.tag = "answerWordsContainer";
        Go("sc", bottom);
        var container = Go("gameContainer", view);
        container.tag = "gameContainer";
        Add<Text>("wordUp", container);
        Add<GridLayoutGroup>("board", container).gameObject.tag = "gameBoard";
        var lines = Go("lineBoard", container);
        lines.tag = "lineBoard";
        ((RectTransform)lines.transform).sizeDelta = new Vector2(990, 990);
        // The line board is 990 across for 11 cells, 90 each. Its first child, line, is the drag
        // line, and answer lines are added after it.
        MeshLine("line", lines);
        lines.AddComponent<LineBoard>();
        Add<Text>("chars", Add<UIMovingCharBg>("movingChars", container).gameObject).gameObject.tag = "movingChars";
        var popup = Go("hintPopup", view, false);
        popup.AddComponent<ContentSizeFitter>();
        Add<ContentSizeFitter>("items", popup);
        Go("cancel", popup);
        var pause = Go("pause", root, false);
        pause.AddComponent<UIPause>();
        Go("home", pause);
        Go("play", pause);
        game.sc = Go("shop", root, false).AddComponent<Shangcheng>();
        game.sc.jiage = Add<Text>("price", game.sc.gameObject);
        // The counter's text is what the hint test reads after a coin is spent.
        Add<jinbi>("coins", root).hintsnum = Add<Text>("count", root);

        var cell = Go("char");
        var charView = cell.AddComponent<CharView>();
        charView.text = Add<Text>("text", cell);
        // Cells start black; found or hinted cells turn white, which is how the tests tell them
        // apart.
        charView.text.color = Color.black;
        // Each cell gets a 2D collider, which the pointer press and enter calls can hit.
        cell.AddComponent<BoxCollider2D>();
        game.CharTextPrefab = (RectTransform)Host.Asset(cell).transform;
        game.AnswerWordTextPrefab = (RectTransform)Host.Asset(Go("answer")).transform;
        game.AnswerWordTextPrefab.gameObject.AddComponent<Text>();
        // These prefabs are registered with Host by path rather than set on UIGame.
        Host.RegisterPrefab("Prefabs/answerLine", MeshLine("answerLine", null));
        var item = Go("hint_item");
        Add<Text>("hint_text", item);
        Host.RegisterPrefab("Prefabs/hint_item", item);
        root.SetActive(true);
        Host.Frame();
        return game;
    }

    private static List<Text> AnswerTexts()
    {
        return GameObject.FindGameObjectWithTag("answerWordsContainer").transform.Cast<Transform>().Select(t => t.GetComponent<Text>()).ToList();
    }

    private static CharView[] Cells()
    {
        // Children come in board order with column x outer, so cell (x, y) is at x·11 + y, which
        // Spot relies on.
        return GameObject.FindGameObjectWithTag("gameBoard").transform.Cast<Transform>().Select(t => t.GetComponent<CharView>()).ToArray();
    }

    /// <summary>Where a player sees the word on the board: its cells, first letter to last, in one of eight directions.</summary>
    private static List<CharView> Spot(string word)
    {
        // Tries every cell in all eight directions and compares the letters along each line,
        // returning the first match or null when the word is nowhere.
        var cells = Cells();
        foreach (var start in cells)
        {
            for (int dx = -1; dx <= 1; dx++)
            {
                for (int dy = -1; dy <= 1; dy++)
                {
                    var line = new List<CharView>();
                    // Stops at the board's edge, so a line cut short simply fails the comparison.
                    for (int x = start.PointX, y = start.PointY; line.Count < word.Length && x >= 0 && y >= 0 && x < 11 && y < 11; x += dx, y += dy)
                    {
                        line.Add(cells[x * 11 + y]);
                    }
                    // The zero step is skipped, yet a one-letter word still matches in any
                    // direction, since its line holds one cell.
                    if ((dx != 0 || dy != 0) && string.Concat(line.Select(c => c.text.text)) == word) return line;
                }
            }
        }
        return null;
    }

    /// <summary>Press the first cell, enter the others, release; the board's trigger reports down and up.</summary>
    private static void Drag(List<CharView> cells)
    {
        var board = GameObject.FindGameObjectWithTag("lineBoard").GetComponent<LineBoard>();
        // The board's trigger is told of the touch around the press, enters and release, as in
        // play.
        board.TouchDwon();
        Host.Press(cells[0].gameObject);
        foreach (var c in cells.Skip(1)) Host.Enter(c.gameObject);
        Host.Release();
        board.TouchUp();
    }

    private static string Label(string path) { return GameObject.Find("gameView/gameTool/" + path).GetComponent<Text>().text; }

    private static List<UIMeshLine> AnswerLines()
    {
        // The first child is the drag line, so only later children are answer lines.
        return GameObject.FindGameObjectWithTag("lineBoard").transform.Cast<Transform>().Skip(1).Select(t => t.GetComponent<UIMeshLine>()).ToList();
    }

    [Fact]
    public void RoundFindsWordsByDraggingKeepsTimeAndSavesTheBestTimeOnTheLastWord()
    {
        ChooseSearch();
        GameScene();
        var words = AnswerTexts();
        // 121 cells make the 11 by 11 board; without a saved time the best-time label is empty.
        Assert.Equal(121, Cells().Length);
        Assert.Equal(8, words.Count);
        Assert.All(words, w => Assert.NotNull(Spot(w.text)));
        Assert.Equal("0/8", Label("wordFoundInfo/wordFound"));
        Assert.Equal("", Label("bestTimeInfo/time"));

        var line = GameObject.Find("lineBoard/line");
        // The first two board cells, dragged as a non-answer, hide the drag line and change no
        // count, colour or answer line.
        var wrong = Cells().Take(2).ToList();
        Drag(wrong);
        Assert.False(line.activeSelf);
        Assert.Equal("0/8", Label("wordFoundInfo/wordFound"));
        Assert.Empty(AnswerLines());
        Assert.All(wrong, c => Assert.Equal(Color.black, c.text.color));

        var first = Spot(words[0].text);
        Drag(first);
        Assert.Equal("1/8", Label("wordFoundInfo/wordFound"));
        Assert.Equal(WSUtils.ColorUtil.hexToColor("#6c757e"), words[0].color);
        Assert.All(first, c => Assert.Equal(Color.white, c.text.color));
        CharView a = first[0], b = first[first.Count - 1];
        // The end point is relative to the start: y steps move screen x and x steps move screen y
        // downward, 90 each. A word from (2,3) to (2,6) ends at (270, 0), and one from (2,3) to
        // (5,3) at (0, -270).
        Assert.Equal(new Vector2((b.PointY - a.PointY) * 90, (a.PointX - b.PointX) * 90), Assert.Single(AnswerLines()).points[1].point);

        var clock = GameObject.Find("gameView/gameTool/gameToolInfo/time").GetComponent<Text>();
        string shown = clock.text;
        Host.Run(2);
        // The clock reads mm:ss; Substring(3) takes the seconds, which rise by two after two
        // seconds.
        Assert.Equal(int.Parse(shown.Substring(3)) + 2, int.Parse(clock.text.Substring(3)));
        Host.Click(GameObject.Find("gameView/gameTool/pauseBtn"));
        var pause = GameObject.Find("game/pause");
        // Pausing hides the clock and holds it; play starts it again.
        Assert.False(clock.gameObject.activeInHierarchy);
        shown = clock.text;
        Host.Run(3);
        Assert.Equal(shown, clock.text);
        Host.Click(pause.transform.Find("play").gameObject);
        Assert.False(pause.activeSelf);
        Host.Run(2);
        Assert.NotEqual(shown, clock.text);

        // Dragging the remaining seven ends the round, and the win scene loads on the next frame.
        foreach (var w in words.Skip(1)) Drag(Spot(w.text));
        Host.Frame();
        Assert.Equal("win", Scene);
        int time = SerchData.GameTime;
        Assert.InRange(time, 7, 30);
        Assert.Equal(1, SerchData.TotalWinCount);
        // The time is written to the English save file and read back by a fresh Init, which also
        // unlocks Forest but not Sea.
        Assert.Contains("<Time>" + time + "</Time>", File.ReadAllText(Path.Combine(Application.persistentDataPath, "playerData_puzzle_en.pack")));
        Model.Init(PuzzleLanguage.English);
        var farm = Model.PuzzlePackList[0].Puzzles;
        Assert.Equal(time, farm[0].Time);
        Assert.True(farm[1].CanPlay);
        Assert.False(farm[2].CanPlay);
    }

    [Fact]
    public void ATwoLetterWordIsFoundRightAfterADragThatEndedOnItsLastLetter()
    {
        // Korean is chosen for its puzzle with a two-letter word.
        PlayerPrefs.SetInt("puzzle_language", 2);
        ChooseSearch();
        GameScene();
        var word = AnswerTexts().First(w => w.text.Length == 2);
        var cells = Spot(word.text);
        var end = cells[1];
        // A neighbour of the last letter, other than the first letter, is dragged onto that last
        // letter; the word's own drag right after must still count.
        Drag(new List<CharView> { Cells().First(c => c != cells[0] && c != end && Math.Abs(c.PointX - end.PointX) <= 1 && Math.Abs(c.PointY - end.PointY) <= 1), end });
        Drag(cells);
        Assert.Equal(WSUtils.ColorUtil.hexToColor("#6c757e"), word.color);
    }

    [Fact]
    public void HintMarksTheChosenWordForACoinUntilTheWinAndWithoutCoinsOpensTheShop()
    {
        ChooseSearch();
        // A saved best of one second, shown as 00:01, is one this round cannot beat.
        SaveBestTime(0, 0, 1);
        PlayerPrefs.SetInt("Totalcoin", 8);
        GameScene();
        Assert.Equal("00:01", Label("bestTimeInfo/time"));
        var hint = GameObject.Find("gameView/gameTool/hintBtn");
        var popup = GameObject.Find("gameView").transform.Find("hintPopup").gameObject;
        var items = popup.transform.Find("items");
        Host.Click(hint);
        Assert.True(popup.activeSelf);
        Assert.True(DialogAnimationTool.zhepanl.activeSelf);
        // The popup lists the words in the answer list's order.
        Assert.Equal(AnswerTexts().Select(t => t.text), items.Cast<Transform>().Select(t => TextAt(t, "hint_text")));

        // One hint costs one coin, counts as a found word, turns the word's cells white and draws
        // its answer line.
        string word = TextAt(items.GetChild(2), "hint_text");
        Host.Click(items.GetChild(2).gameObject);
        Assert.False(popup.activeSelf);
        Assert.False(DialogAnimationTool.zhepanl.activeSelf);
        Assert.Equal("1/8", Label("wordFoundInfo/wordFound"));
        Assert.Equal(7, PlayerPrefs.GetInt("Totalcoin"));
        Assert.Equal("7", GameObject.Find("game/count").GetComponent<Text>().text);
        var marked = Cells().Where(c => c.text.color == Color.white).Select(c => c.text.text);
        // White cells come in board order, so the letters are compared sorted.
        Assert.Equal(word.OrderBy(c => c), string.Concat(marked).OrderBy(c => c));
        Assert.Single(AnswerLines());

        Host.Run(2);
        // Each further hint lists only the words still unfound, seven down to one. Eight coins pay
        // for all eight hints and end the round with none left.
        for (int left = 7; left > 0; left--)
        {
            Host.Click(hint);
            Assert.Equal(left, items.childCount);
            Host.Click(items.GetChild(0).gameObject);
        }
        Host.Frame();
        Assert.Equal("win", Scene);
        Assert.Equal(0, PlayerPrefs.GetInt("Totalcoin"));
        Assert.InRange(SerchData.GameTime, 3, 10);
        // BestTime keeps the saved 1 second because this round was slower.
        Assert.Equal(1, SerchData.BestTime);
        Model.Init(PuzzleLanguage.English);
        Assert.Equal(1, Model.PuzzlePackList[0].Puzzles[0].Time); // a slower round keeps the best time

        // With no coins left, the hint button opens the shop behind the mask instead of the popup.
        GameScene();
        Host.Click(GameObject.Find("gameView/gameTool/hintBtn"));
        Assert.True(GameObject.Find("game/shop").activeSelf);
        Assert.True(DialogAnimationTool.zhepanl.activeSelf);
        Assert.False(GameObject.Find("gameView").transform.Find("hintPopup").gameObject.activeSelf);
    }

    [Fact]
    public void HintMarksAOneLetterWord()
    {
        ChooseSearch();
        PlayerPrefs.SetInt("Totalcoin", 1);
        // The loaded packs are cleared so pack P is the only pack, and its puzzle includes the
        // one-letter word A.
        Model.PuzzlePackList.Clear();
        Model.Init(new List<string> { "P,Q,0,A,BEE,COW,DOG,EWE,FOX,GNU,HEN" });
        GameScene();
        Host.Click(GameObject.Find("gameView/gameTool/hintBtn"));
        // Popup items follow the answer list's order, so A's index there picks A's hint.
        Host.Click(GameObject.Find("gameView/hintPopup/items").transform.GetChild(AnswerTexts().FindIndex(t => t.text == "A")).gameObject);
        Assert.Equal("1/8", Label("wordFoundInfo/wordFound"));
        // Exactly one cell turns white, because a one-letter word starts and ends on the same
        // cell.
        Assert.Equal("A", Assert.Single(Cells(), c => c.text.color == Color.white).text.text);
    }

    private static UIWin WinScene()
    {
        var root = Go("win", null, false);
        var win = root.AddComponent<UIWin>();
        win.time = Add<Text>("time", root);
        // These are the three star Images the win screen sets from the time.
        win.xing = new[] { Add<Image>("star1", root), Add<Image>("star2", root), Add<Image>("star3", root) };
        root.SetActive(true);
        Host.Frame();
        return win;
    }

    [Fact]
    public void WinShowsTheTimeAndStarsThenPlaysTheNextPuzzleOrGoesHome()
    {
        ChooseSearch();
        SerchData.GameTime = 40;
        SerchData.ChildIndex = 2;
        var win = WinScene();
        // 40 seconds shows as Time 00:40 and earns three, three and two stars.
        Assert.Equal("Time 00:40", win.time.text);
        Assert.Equal(new[] { "Sprites/star_3", "Sprites/star_3", "Sprites/star_2" }, win.xing.Select(i => i.sprite.name));
        // false plays the next puzzle: child 2 is the last of three, so the next is child 0 of the
        // following group.
        win.onBtnClick(false);
        Host.Frame();
        Assert.Equal("WordSearch", Scene);
        Assert.Equal(1, SerchData.GroupIndex);
        Assert.Equal(0, SerchData.ChildIndex);

        // true returns to the directory with Gameback set, so it reopens on the current group's
        // puzzles.
        WinScene().onBtnClick(true);
        Host.Frame();
        Assert.Equal("directory", Scene);
        Assert.True(SerchData.Gameback);
        Assert.Equal(0, SerchData.ChildIndex);
    }
}
