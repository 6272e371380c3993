/*
 * Runs one word-search round between the UIGame view and GameGenerator. init builds the letter
 * grid and answer list for the puzzle chosen in SerchData, shows them, starts the timer and logs
 * an analytics event. A drag goes TouchDown, then any number of TouchMove calls, then TouchUp.
 * TouchMove snaps the finger to a cell on a line from the start cell and reselects the cells along
 * it. TouchUp compares the selected text with the remaining answers. Answers leave AnswerWords
 * when found by dragging or by a hint, and an empty list ends the round through onGameWin.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using WSUtils;

public class GamePrsenter
{

    private UIGame uiGame;

    /// <summary>
    /// Last raw cell under the finger; lets TouchMove ignore repeated events within the same cell.
    /// </summary>
    private Point lastTouchPoint;

    /// <summary>
    /// Last snapped end cell; a new target equal to it causes no redraw.
    /// </summary>
    private Point lastTargetPoint;

    /// <summary>
    /// Cell where the current drag began; every line and target is measured from it, so TouchDown
    /// must run before TouchMove or TouchUp.
    /// </summary>
    private Point startPoint ;

    private GameGenerator gameGenerator;

    /// <summary>
    /// Direction of the current selection line, as returned by Direction.getDirection; reused when
    /// drawing the found-answer line.
    /// </summary>
    private int currentDirection;

    /// <summary>
    /// Text of the current selection, compared against the answers on TouchUp.
    /// </summary>
    private string movingChars;

    /// <summary>
    /// Cells currently highlighted, in walk order; the first and last are the ends of a found
    /// answer's line.
    /// </summary>
    private List<CharView> movingCharViews = new List<CharView>();

    /// <summary>
    /// Collects letters while one line is walked; it is copied into movingChars and then emptied.
    /// </summary>
    private StringBuilder movingCharsBuilder = new StringBuilder();

    private int bestTime;

    private int winCount;

    /// <summary>
    /// Shared by the "serchPlayed" and "serchWin" events, holding one entry keyed "language-group"
    /// with the child index as its value.
    /// </summary>
    private Dictionary<string, string> flurrDic = new Dictionary<string, string>();

    private bool isRefuseRateApp;

    public GamePrsenter(UIGame uiGame)
    {
        this.uiGame = uiGame;
    }

    internal void init()
    {
        // The generator is set up for the current puzzle language before an instance is made and
        // filled with that puzzle's words.
        GameGenerator.init(Singleton<UserSettingModel>.Instance.CurrentPuzzleLanguage);

        gameGenerator = new GameGenerator();
        gameGenerator.GenerateGameWords(Singleton<GameModel>.Instance.GetPuzzles(SerchData.GroupIndex, SerchData.ChildIndex));

        // A stored best time of 0 means no record yet; showBestTime and onGameWin both treat it
        // that way.
        bestTime = Singleton<GameModel>.Instance.GetBestTime(SerchData.GroupIndex, SerchData.ChildIndex);

        uiGame.addWords(gameGenerator.GameChars);
        uiGame.showAnswerWords(gameGenerator.AnswerWords);

        uiGame.showWordFound(0, gameGenerator.AnswerWords.Count);

        uiGame.showBestTime(bestTime);
        uiGame.startGameTiming();
        updateGameData();
        string key = Singleton<UserSettingModel>.Instance.CurrentPuzzleLanguage.ToString() + "-" + SerchData.GroupIndex;
        string value = SerchData.ChildIndex.ToString();
        flurrDic.Add(key, value);
        KHD.SingletonCrossSceneAutoCreate<KHD.FlurryAnalytics>.Instance.LogEventWithParameters("[Game]serchPlayed", flurrDic);
    }

    /// <summary>
    ///update game play info
    /// </summary>
    private void updateGameData()
    {
        // Stores the current time and increments the stored launch count, once per round started.
        SerchData.Lanuch();
    }

    public void TouchDown(Point point)
    {
        // Every drag starts from the touched cell, and all later targets are measured from this
        // point; the last drag's cells and text are forgotten.
        startPoint = point;
        lastTouchPoint = point;
        lastTargetPoint = point;
        Debug.Log("startPoint:" + startPoint);

        CharView touchDownCharView = uiGame.GetCharView(startPoint);
        touchDownCharView.showSelectedState();
        movingCharViews.Add(touchDownCharView);
        movingChars = touchDownCharView.getChar();

        uiGame.UpdateTouchDownChar(touchDownCharView);
        //moving
        uiGame.showMovingChars(touchDownCharView.text.text);
    }

    public void TouchMove(Point point)
    {
        // Moves within the same cell are dropped, so only a change of cell can alter the
        // selection.
        if (point != lastTouchPoint)
        {
            lastTouchPoint = point;

            Point targetPoint = TargetPointModel.GetTargetPoint(startPoint, point);
            Debug.Log("targetPoint:" + targetPoint);
            // Targets outside the 0..10 range of the 11x11 grid, or equal to the previous target,
            // leave the selection unchanged.
            if (invalidPoint(targetPoint) || targetPoint == lastTargetPoint)
            {
                return;
            }
            lastTargetPoint = targetPoint;

            int direction = Direction.getDirection(startPoint, targetPoint);
            // A direction of 0 leaves the previous selection and line as they are.
            if (direction == 0)
            {
                return;
            }
            // Every highlighted cell is reset and the line is walked again from the start, so
            // shortening a drag also removes cells.
            foreach (CharView movingCharView in movingCharViews)
            {
                movingCharView.restoreStillState();
            }
            movingCharViews.Clear();

            currentDirection = direction;
            CharLine charLine = CharLine.newInstance(startPoint, targetPoint, currentDirection);
            while (charLine.MoveNext())
            {
                processSingleView(charLine.Current);
            }
            processCurrentDirection(targetPoint);
        }
    }

    internal void onGameResume()
    {
        uiGame.startGameTiming();
    }

    private bool invalidPoint(Point point)
    {
        return point.x > 10 || point.y > 10 || point.x < 0 || point.y < 0;
    }

    private void processCurrentDirection(Point point)
    {
        // Copies the walked letters into movingChars and shows them, then draws the temporary line
        // from the start cell to the target cell.
        movingChars = movingCharsBuilder.ToString();
        uiGame.showMovingChars(movingChars);

        CharView startView = uiGame.GetCharView(startPoint);
        CharView endView = uiGame.GetCharView(point);
        uiGame.UpdateGameBoardLine(startView, endView, currentDirection);
        // Emptied here so the next walk does not append to this one's letters.
        movingCharsBuilder.Remove(0, movingCharsBuilder.Length);
    }

    private void processSingleView(Point point)
    {
        // Highlights one cell on the walked line, records it and appends its letter.
        CharView charView = uiGame.GetCharView(point);
        charView.showSelectedState();
        movingCharViews.Add(charView);
        movingCharsBuilder.Append(charView.getChar());
    }

    public void TouchUp()
    {

        bool isAnswer = false;
        for (int i = 0; i < gameGenerator.AnswerWords.Count; i++)
        {
            // movingChars is the text of the current selection, which a touch down starts with
            // the touched letter, so text from an earlier drag never matches.
            if (movingCharViews.Count > 0 && gameGenerator.AnswerWords[i].Equals(movingChars, System.StringComparison.OrdinalIgnoreCase))
            {
                gameGenerator.AnswerWords.RemoveAt(i);
                // Runs before UpdateGameBoardAnswer, which moves to the next color. The banner and
                // rising word therefore use the same color as the drag line.
                uiGame.UpdateWordFound(gameGenerator.TotalWordCount, gameGenerator.FoundWordCount, movingChars);
                uiGame.PlayCoin();
                isAnswer = true;
                break;
            }
        }
        if (isAnswer)
        {
            uiGame.UpdateGameBoardAnswer(movingCharViews[0], movingCharViews[movingCharViews.Count - 1], currentDirection);
        }
        else
        {
            uiGame.updateGameBoard();
        }
        uiGame.updateMovingChars(isAnswer);

        // Found cells stay marked as answer letters, and the others go back to their still state.
        foreach (CharView movingCharView in movingCharViews)
        {
            if (isAnswer)
            {
                movingCharView.setAnswerChar();
            }
            else
            {
                movingCharView.restoreStillState();
            }
        }
        movingCharViews.Clear();
        // Checked after every drag; the round is won once no answer words remain.
        if (isWin())
        {
            onGameWin();
        }
        movingCharsBuilder.Remove(0, movingCharsBuilder.Length);
    }

    private void onGameWin()
    {
        int gameTime = uiGame.stopGameTiming();
        // Saves when there is no record (0) or the time beats it. With a record of 95 seconds, a
        // 80-second round is saved, and a 120-second one is not.
        if (bestTime == 0 || gameTime < bestTime)
        {
            Debug.Log("saveTime");
            Singleton<GameModel>.Instance.saveBestTime(SerchData.GroupIndex, SerchData.ChildIndex, gameTime);
        }

        // Receives the best time from before this round, not the one just saved.
        uiGame.showWinView(gameTime, bestTime);
        SerchData.AddWinCount();
        Debug.Log("gameWin");
        KHD.SingletonCrossSceneAutoCreate<KHD.FlurryAnalytics>.Instance.LogEventWithParameters("[Game]serchWin", flurrDic);
    }

    private bool isWin()
    {
        return gameGenerator.AnswerWords.Count == 0;
    }

    internal void OnPauseBtnClick()
    {
        uiGame.stopGameTiming();
        uiGame.ShowPauseView();
    }

    internal void OnHintBtnClick()
    {
        // A stored "Totalcoin" value above 0 opens the hint list; otherwise control goes to
        // onNoHint.
        if (PlayerPrefs.GetInt("Totalcoin") > 0)
            uiGame.showHintPopup(gameGenerator.AnswerWords);
        else onNoHint();
    }

    public void refuseRateApp()
    {
        isRefuseRateApp = true;
    }

    private void onNoHint()
    {
        uiGame.sc.shangcbtn();
    }

    internal void OnHintItemClick(string answer)
    {
        // The array holds the answer's start x, start y, end x and end y. The local startPoint
        // hides the drag field, so a hint leaves the drag state untouched.
        int[] answerPosition = gameGenerator.GetAnswerPosition(answer);
        Point startPoint = new Point(answerPosition[0], answerPosition[1]);
        Point endPoint = new Point(answerPosition[2], answerPosition[3]);
        CharView startView = uiGame.GetCharView(startPoint);
        CharView endView = uiGame.GetCharView(endPoint);
        int direction = Direction.getDirection(startPoint, endPoint);

        // Removed before the win check below, so revealing the last word by hint also ends the
        // round.
        gameGenerator.AnswerWords.Remove(answer);

        // A one-letter answer starts and ends on one cell, which has no direction; any walker
        // yields just that cell.
        CharLine charLine = CharLine.newInstance(startPoint, endPoint, direction == Direction.INVALID ? Direction.EAST : direction);
        while (charLine.MoveNext())
        {
            uiGame.GetCharView(charLine.Current).setAnswerChar();
        }
        uiGame.UpdateWordFound(gameGenerator.TotalWordCount, gameGenerator.FoundWordCount, answer);
        uiGame.UpdateGameBoardAnswer(startView, endView, direction);

        uiGame.updateMovingChars(true);
        uiGame.PlayCoin();
        if (isWin())
        {
            onGameWin();
        }
        // Passes -1 to jinbi.single.Setcoin once per revealed answer.
        jinbi.single.Setcoin(-1);
    }
}
