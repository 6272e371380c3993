/*
 * Checks the word search rules without any scene. GameGenerator places eight distinct answers on a
 * grid of one language's letters. TargetPointModel snaps a drag onto one of eight directions, and
 * Direction and CharLine turn two points into a run of cells. GameModel keeps best times and
 * unlocks for each language. Walk joins the generator to the line code by spelling each answer
 * back from its stored end points, and GameGenerator.init must run for a language before a
 * generator is built.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

/// <summary>The word search rules the rounds rest on: the grid, drag snapping, lines, and the saved game.</summary>
public class SearchRulesTests : GameTest
{
    /// <summary>
    /// Collects the letters from start to end, both ends included, stepping in the direction
    /// getDirection gives; x is the grid's first index. The two points must lie on one straight or
    /// diagonal line, since an INVALID direction gives no CharLine to walk.
    /// </summary>
    private static string Walk(char[,] grid, Point start, Point end)
    {
        var line = CharLine.newInstance(start, end, Direction.getDirection(start, end));
        var letters = "";
        while (line.MoveNext()) letters += grid[line.Current.x, line.Current.y];
        return letters;
    }

    [Fact]
    public void GeneratorLaysEightWordsAlongTheirPositionsAndFillsTheRestFromTheLanguagesLetters()
    {
        var packs = new[]
        {
            (PuzzleLanguage.English, CharacterStore.en, "COW,HORSE,PIG,SHEEP,GOAT,DUCK,HEN,ROOSTER,DONKEY,TURKEY,GOOSE"),
            (PuzzleLanguage.Korean, CharacterStore.kr, "상어,돌고래,물개,문어,오징어,거북,불가사리,해파리,조개,새우,펭귄,갈매기"),
        };
        foreach (var (language, store, words) in packs)
        {
            GameGenerator.init(language);
            var generator = new GameGenerator();
            generator.GenerateGameWords(words.Split(',').ToList());
            var answers = generator.AnswerWords.ToList();
            // Each list holds more than eight words, yet exactly eight distinct answers come out.
            Assert.Equal(8, answers.Distinct().Count());
            Assert.Equal(8, generator.TotalWordCount);
            foreach (var word in answers)
            {
                Assert.Contains(word, words.Split(','));
                var p = generator.GetAnswerPosition(word);
                Assert.Equal(word, Walk(generator.GameChars, new Point(p[0], p[1]), new Point(p[2], p[3])));
            }
            // Every cell, filler included, must come from the language's CharacterStore.
            Assert.All(generator.GameChars.Cast<char>(), c => Assert.Contains(c, store));
            // FoundWordCount follows AnswerWords: with one of the eight removed it reads 1, the
            // total minus the seven left.
            generator.AnswerWords.Remove(answers[3]);
            Assert.Equal(1, generator.FoundWordCount);
        }
    }

    [Theory]
    [InlineData("OX")] // one usable word
    [InlineData("CAT,DOG,CAT")] // fewer than eight words, one of them twice
    [InlineData("A,BEE,COW,DOG,EWE,FOX,GNU,HEN")] // a one-letter word
    public void GeneratorMakesEachDistinctWordOneAnswerOnEveryCall(string list)
    {
        GameGenerator.init(PuzzleLanguage.English);
        var words = list.Split(',').ToList();
        var generator = new GameGenerator();
        // Two calls on one generator show that a second GenerateGameWords replaces the first
        // answer set. The Wait fails the assert after ten seconds if placement never returns.
        for (int call = 0; call < 2; call++)
        {
            Assert.True(Task.Run(() => generator.GenerateGameWords(words)).Wait(10000)); // no hang
            // Answers match the distinct words as a set: "CAT,DOG,CAT" gives CAT and DOG, and "OX"
            // alone gives one answer, so short lists are not padded to eight.
            Assert.Equal(words.Distinct().OrderBy(w => w), generator.AnswerWords.OrderBy(w => w));
            foreach (var word in words)
            {
                // For the one-letter word A, start and end are the same cell.
                var p = generator.GetAnswerPosition(word);
                Assert.Equal(word[0], generator.GameChars[p[0], p[1]]);
                Assert.Equal(word[word.Length - 1], generator.GameChars[p[2], p[3]]);
            }
        }
    }

    [Fact]
    public void GeneratorTakesItsWordsFromAListOverTwoHundred()
    {
        GameGenerator.init(PuzzleLanguage.English);
        var generator = new GameGenerator();
        // Two-letter names run from AA up to i = 200, which gives 'A'+7 and 'A'+18, HS. Still only
        // eight of the 201 are placed.
        generator.GenerateGameWords(Enumerable.Range(0, 201).Select(i => "" + (char)('A' + i / 26) + (char)('A' + i % 26)).ToList());
        Assert.Equal(8, generator.TotalWordCount);
    }

    [Theory]
    [InlineData(3, 2, 3, 3)] // a shallow drag keeps x and snaps onto the diagonal
    [InlineData(2, 3, 3, 3)] // a steep one keeps y
    [InlineData(-1, 5, 0, 5)] // near vertical goes straight up or down
    public void DragTargetSnapsToTheNearestOfEightDirections(int x, int y, int tx, int ty)
    {
        var start = new Point(4, 4);
        // For offset (3,2), |3| > |2|, so x keeps 3 and y becomes 3. For (-1,5), the point lies
        // nearer the vertical, so the x offset drops to 0.
        Assert.Equal(new Point(4 + tx, 4 + ty), TargetPointModel.GetTargetPoint(start, new Point(4 + x, 4 + y)));
    }

    [Fact]
    public void DirectionsAreStraightOrExactDiagonalsAndLinesWalkEveryCellBetween()
    {
        var o = new Point(5, 5);
        var ends = new[] { (6, 5), (5, 7), (2, 5), (5, 4), (8, 8), (7, 3), (3, 7), (4, 4), (7, 6), (5, 5) };
        // From (5,5), x grows east and y grows south, so (7,3) is NORTH_EAST. The off-line step to
        // (7,6) and the start itself both give INVALID.
        Assert.Equal(new[] { Direction.EAST, Direction.SOUTH, Direction.WEST, Direction.NORTH, Direction.SOUTH_EAST,
            Direction.NORTH_EAST, Direction.SOUTH_WEST, Direction.NORTH_WEST, Direction.INVALID, Direction.INVALID },
            ends.Select(e => Direction.getDirection(o, new Point(e.Item1, e.Item2))));

        var grid = new char[11, 11];
        // Cell (i, j) holds 'a' + (i + 2j) mod 26. From (1,3) to (5,3) this reads h to l. Going up
        // from (1,4) drops two letters a step: j, h, f, d. The diagonal (1,5) to (4,2) gives l, k,
        // j, i.
        for (int i = 0; i < 11; i++) for (int j = 0; j < 11; j++) grid[i, j] = (char)('a' + (i + 2 * j) % 26);
        Assert.Equal("hijkl", Walk(grid, new Point(1, 3), new Point(5, 3)));
        Assert.Equal("jhfd", Walk(grid, new Point(1, 4), new Point(1, 1)));
        Assert.Equal("lkji", Walk(grid, new Point(1, 5), new Point(4, 2)));
        Assert.Null(CharLine.newInstance(o, o, Direction.INVALID));
    }

    [Fact]
    public void ModelKeepsEveryPackSavesBestTimesPerLanguageAndUnlocksInOrder()
    {
        Boot();
        var model = Singleton<GameModel>.Instance;
        // Entries sharing the pack name Solo merge into one pack of two puzzles, and only the
        // first starts playable.
        model.Init(new List<string> { "Solo,One,0,AB,CD", "Solo,Two,0,EF" });
        var solo = Assert.Single(model.PuzzlePackList);
        Assert.Equal(new[] { true, false }, solo.Puzzles.Select(p => p.CanPlay));
        Assert.True(solo.CanPlay);

        model.Init(PuzzleLanguage.English);
        var save = typeof(GameModel).GetMethod("saveBestTime", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        // saveBestTime(group, child, seconds) is non-public, so it is called by reflection; this
        // times all three puzzles of pack 0.
        for (int i = 0; i < 3; i++) save.Invoke(model, new object[] { 0, i, 30 + i });
        // French saves are separate: no time, and its second pack stays locked.
        model.Init(PuzzleLanguage.French);
        Assert.Equal(0, model.PuzzlePackList[0].Puzzles[0].Time);
        Assert.False(model.PuzzlePackList[1].CanPlay);
        model.Init(PuzzleLanguage.English);
        Assert.Equal(new[] { 30, 31, 32 }, model.PuzzlePackList[0].Puzzles.Select(p => p.Time));
        // A completed ratio of 1 unlocks pack 1, but only its first puzzle.
        Assert.Equal(1f, model.PuzzlePackList[0].CompletedRadio);
        Assert.True(model.PuzzlePackList[1].CanPlay);
        Assert.Equal(new[] { true, false, false }, model.PuzzlePackList[1].Puzzles.Select(p => p.CanPlay));
        Assert.Equal(new[] { "COW", "HORSE" }, model.PuzzlePackList[0].Puzzles[0].Words.Take(2));

        // GetNextPuzzle takes group and child by reference, and Invoke writes the new values back
        // into args. The Select is lazy, so the calls run when Assert.Equal enumerates it: (0,1)
        // moves to (0,2), and (1,2) wraps to (0,0).
        var next = new[] { (0, 1), (1, 2) }.Select(gc =>
        {
            object[] args = { gc.Item1, gc.Item2 };
            typeof(GameModel).GetMethod("GetNextPuzzle", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(model, args);
            return ((int)args[0], (int)args[1]);
        });
        Assert.Equal(new[] { (0, 2), (0, 0) }, next);
    }
}
