/*
 * Unity view for the word-search scene. Start creates the GamePrsenter, gives it to CharView,
 * finds the scene objects and then lets the presenter fill the 11x11 grid of CharViews and the
 * answer list. The presenter calls back to run the second timer, show the banner of selected
 * letters, update the found counter and draw lines through LineBoard. fillColorIndex is shared by
 * the drag line, the banner and the rising word, and it moves on after each found answer. Ads can
 * show at start, on pause and on refocus, limited by adtime, Adt and ShareClass.Pause.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WSUtils;
using static AD;

public class UIGame : MonoBehaviour
{
    public GameObject zhepanl;
    public Shangcheng sc;

    public RectTransform CharTextPrefab;
    public RectTransform AnswerWordTextPrefab;
    private GameObject gameBoardGo;
    private GameObject gameView;
    private Text bestTimeText;
    private Text wordUpGameText;
    private Text wordFoundText;
    private Text gameTimeText;
    private Text movingCharsText;
    private Transform movingCharsContainer;
    private LineBoard lineBoard;
    private UIPause uiPause;
    private UIMovingCharBg uiMovingCharBg;

    private readonly Color foundTextColor = WSUtils.ColorUtil.hexToColor("#6c757e");


    private GameObject targerWords;

    private List<Text> answerWordsTextList = new List<Text>();

    public RatePanl rate;

    private GamePrsenter gamePrsenter;

    /// <summary>
    /// Indexed [row, column], matching the order addWords fills it in.
    /// </summary>
    private CharView[,] charViewArray = new CharView[11, 11];

    private StringBuilder movingCharsBuilder = new StringBuilder();

    /// <summary>
    /// Seconds elapsed, increased once per tick of the repeating invoke.
    /// </summary>
    private int gameTime = 0;
    /// <summary>
    /// Ads still allowed from this scene; Start, ShowPauseView and OnApplicationFocus each use one.
    /// </summary>
    public int adtime = 2;

    /// <summary>
    /// Index into UIColor.AnswerColors for the current selection; wraps to 0 past the last color.
    /// </summary>
    private int fillColorIndex = 0;
    void Start()
    {
        ShareClass.scen = "serchGame";
        RatePanl.single = this.rate;
        DialogAnimationTool.zhepanl = zhepanl;
        // The presenter must exist before initViews, which registers its TouchUp with LineBoard.
        // initData runs after initViews because presenter init fills gameBoardGo.
        gamePrsenter = new GamePrsenter(this);
        CharView.Gamp = gamePrsenter;
        initViews();
        initData();
        RtUtil.popupDialog();
        // Adt starts at the default DateTime, so the first check passes. After an ad, the next one
        // here needs 30 seconds to pass. adshow is only called when the time check passes. Setting
        // ShareClass.Pause lets the focus handler skip the refocus that follows an ad.
        if ((DateTime.Now-Adt).TotalSeconds > 30&&ad.adshow(2))
        {
			Debug.Log ("search ADshow");
            ShareClass.Pause= true;
            Adt = DateTime.Now;
            adtime--;
        }
    }

    /// <summary>
    /// Time of the last start or win ad; static so that UIWin can reset it as well.
    /// </summary>
    public static DateTime Adt = new DateTime();


    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SerchData.Gameback = true;
            SceneManager.LoadScene("directory");
        }
    }

    private void initViews()
    {
        gameView = GameObject.Find("gameView");
        gameBoardGo = GameObject.FindGameObjectWithTag("gameBoard");
        lineBoard = GameObject.FindGameObjectWithTag("lineBoard").GetComponent<LineBoard>();
        lineBoard.setTouchListener(gamePrsenter.TouchUp);

        EventTriggerListener.Get(GameObject.Find("gameView/gameTool/pauseBtn")).onClick = onBtnClick;
        EventTriggerListener.Get(GameObject.Find("gameView/gameTool/hintBtn")).onClick = onBtnClick;


        gameTimeText = GameObject.Find("gameView/gameTool/gameToolInfo/time").GetComponent<Text>();
        bestTimeText = GameObject.Find("gameView/gameTool/bestTimeInfo/time").GetComponent<Text>();
        movingCharsText = GameObject.FindGameObjectWithTag("movingChars").GetComponent<Text>();
        movingCharsContainer = movingCharsText.transform.parent.transform;
        uiMovingCharBg = movingCharsContainer.GetComponent<UIMovingCharBg>();
        movingCharsContainer.gameObject.SetActive(false);
        wordFoundText = GameObject.Find("gameView/gameTool/wordFoundInfo/wordFound").GetComponent<Text>();
        targerWords = GameObject.Find("gameView/gameBottom/targetWords");

        uiPause = gameObject.transform.Find("pause").GetComponent<UIPause>();
        uiPause.PlayerClick += (sender, args) =>
        {
            uiPause.hide();
            ShowGame();
            gamePrsenter.onGameResume();
        };

        wordUpGameText = GameObject.FindGameObjectWithTag("gameContainer").transform.Find("wordUp").gameObject.GetComponent<Text>();

        // Uses the size LineBoard computed in its Awake, so grid cells and line lengths share one
        // unit.
        gameBoardGo.GetComponent<GridLayoutGroup>().cellSize = new Vector2(CharView.size, CharView.size);


        // The target-word area is split into three rows; the shop button sits 100 plus half a row
        // above its anchor.
        float targetWordsItemHegiht = targerWords.GetComponent<RectTransform>().rect.height / 3;
        targerWords.GetComponent<GridLayoutGroup>().cellSize = new Vector2(249, targetWordsItemHegiht);


        GameObject shop = GameObject.Find("gameView/gameBottom/sc");
        shop.GetComponent<RectTransform>().anchoredPosition = new Vector2(-127, 100 + targetWordsItemHegiht / 2);
    }

    internal void startGameTiming()
    {
        // The first tick runs at once, so every start or resume adds one second right away.
        InvokeRepeating("updateGameTime", 0, 1);
    }

    internal void UpdateTouchDownChar(CharView charView)
    {
        lineBoard.setTouchDownView(charView, UIColor.AnswerColors[fillColorIndex]);
    }

    internal CharView GetCharView(Point point)
    {
        // No range check; callers must pass 0..10 on both axes.
        return charViewArray[point.x, point.y];
    }


    private void updateGameTime()
    {
        gameTime++;
        // Shows elapsed time as mm:ss, for example 125 seconds as "02:05".
        gameTimeText.text = getTimeString(gameTime);
    }

    internal int stopGameTiming()
    {
        // Cancels every pending invoke on this behaviour, which stops the clock; the elapsed
        // seconds are kept, so a later start carries on from them.
        CancelInvoke();
        return gameTime;
    }

    internal void UpdateGameBoardLine(CharView startView, CharView endView, int currentDirection)
    {
        lineBoard.setTempLine(startView, endView, currentDirection, UIColor.AnswerColors[fillColorIndex]);
    }

    private void initData()
    {
        gamePrsenter.init();
    }

    internal void showBestTime(int time)
    {
        // A time of 0 means no record and shows an empty label.
        if (time > 0)
        {
            bestTimeText.text = getTimeString(time);
        }
        else
        {
            bestTimeText.text = string.Empty;
        }
    }

    internal void showMovingChars(string chars)
    {
        uiMovingCharBg.color = UIColor.AnswerColors[fillColorIndex];
        movingCharsContainer.gameObject.SetActive(true);
        movingCharsText.text = chars;
    }

    /// <summary>
    /// Note that the argument order is (total, found), while showWordFound takes (found, total).
    /// </summary>
    internal void UpdateWordFound(int count, int found, string word)
    {
        showMovingChars(word);
        showWordFound(found, count);
        showWordFoundAnimation(word);

        // Grays only the first list entry whose text equals the word exactly, with a
        // case-sensitive comparison.
        foreach (Text text in answerWordsTextList)
        {
            if (text.text.Equals(word))
            {
                text.color = foundTextColor;
                break;
            }
        }
    }

    private void showWordFoundAnimation(string word)
    {
        wordUpGameText.text = word;
        wordUpGameText.color = UIColor.AnswerColors[fillColorIndex];
        wordUpGameText.gameObject.SetActive(true);
        Vector3 originalPosition = wordUpGameText.transform.position;
        // Rises to local y 300 over one second, then hides and goes back to its starting world
        // position for the next word.
        wordUpGameText.transform.DOLocalMoveY(300, 1).OnComplete(() =>
        {
            wordUpGameText.gameObject.SetActive(false);
            wordUpGameText.transform.position = originalPosition;
        });
    }

    internal void updateGameBoard()
    {
        lineBoard.hideLine();
    }

    internal void PlayCoin()
    {
        PlaySound.Psound.playsound(1);
    }

    internal void UpdateGameBoardAnswer(CharView startCharView, CharView endCharView, int currentDirection)
    {
        // Draws with the current color, then moves on. If AnswerColors held five colors, index 4
        // would be used and then wrap from 5 to 0.
        lineBoard.addAnswer(startCharView, endCharView, currentDirection, UIColor.AnswerColors[fillColorIndex++]);
        if (fillColorIndex >= UIColor.AnswerColors.Length)
        {
            fillColorIndex = 0;
        }
    }

    internal void showWordFound(int found, int total)
    {
        wordFoundText.text = string.Format("{0}/{1}", found, total);
    }

    internal void updateMovingChars(bool isAnswer)
    {

        if (isAnswer)
        {
            // A found word makes the banner grow to 1.1 over one second and then reset. A miss
            // shakes the banner and then hides it.
            showMovingCharSuccessfulAnimation();
        }
        else
        {
            StartCoroutine(showShakeAnimation());
        }
    }

    private void showMovingCharSuccessfulAnimation()
    {
        RectTransform rt = movingCharsContainer.GetComponent<RectTransform>();
        Vector3 previous = rt.localPosition;
        rt.transform.DOScale(new Vector3(1.1f, 1.1f), 1).OnComplete(() =>
        {
            rt.localScale = new Vector2(1, 1);
            rt.localPosition = previous;
        });
    }

    private IEnumerator showShakeAnimation()
    {
        Vector3 strength = new Vector3(90, 0);
        RectTransform rectran = movingCharsContainer.GetComponent<RectTransform>();
        Vector2 orgin = rectran.anchoredPosition;

        Tween myTween = movingCharsContainer.DOShakePosition(0.45f, strength, 25, 90, false, true);
        yield return myTween.WaitForCompletion();
        // The banner returns to x = 0 rather than the saved x, and it is then hidden.
        orgin.x = 0;
        rectran.anchoredPosition = orgin;
        movingCharsContainer.gameObject.SetActive(false);
    }


    private string getTimeString(int time)
    {
        // Whole minutes and leftover seconds, each padded to two digits.
        int minute = time / 60;
        int second = time % 60;
        return string.Format("{0:d2}:{1:d2}", minute, second);
    }

    internal void showAnswerWords(List<string> answerWords)
    {
        GameObject answerWordContainer = GameObject.FindGameObjectWithTag("answerWordsContainer");
        foreach (var answerWord in answerWords)
        {
            // Each answer gets a Text from the prefab, and it is also kept in answerWordsTextList
            // so UpdateWordFound can gray it later.
            GameObject answerText = Instantiate(AnswerWordTextPrefab.gameObject);
            answerWordsTextList.Add(answerText.GetComponent<Text>());
            answerText.transform.SetParent(answerWordContainer.transform, false);
            answerText.GetComponent<Text>().text = answerWord + "";
        }
    }

    internal void addWords(char[,] charList)
    {
        // Row i and column j go to both charViewArray and the CharView's own coordinates, so touch
        // points and GetCharView agree.
        for (int i = 0; i < charList.GetLength(0); i++)
        {
            for (int j = 0; j < charList.GetLength(1); j++)
            {
                GameObject charObject = Instantiate(CharTextPrefab.gameObject);
                CharView charView = charObject.GetComponent<CharView>();
                charViewArray[i, j] = charView;
                charObject.transform.SetParent(gameBoardGo.transform, false);
                charView.text.text = charList[i, j].ToString();
                charView.init(i, j);
            }
        }
    }

    internal void ShowPauseView()
    {
        gameView.SetActive(false);
        uiPause.show();
        // The ad here needs adtime above 0 and does not reset Adt.
        if (adtime>0 && ad.adshow(2))
        {
			Debug.Log ("Pause ADshow");
            ShareClass.Pause = true;

            adtime--;
        }
    }

    void OnApplicationFocus(bool isFocus)
    {
        if (isFocus)
        {
            // The first regain of focus after an ad only clears the flag. Otherwise returning from
            // an ad could open another ad straight away.
            if (ShareClass.Pause)
            {
                ShareClass.Pause = false;
                return;
            }

            if (adtime>0 && ad.adshow(2))
            {
                ShareClass.Pause = true;
				Debug.Log ("Focus ADshow");
                adtime--;
            }
        }

    }

    internal void ShowGame()
    {
        uiPause.hide();
        gameView.SetActive(true);
    }

    internal void showWinView(int gameTime, int bestTime)
    {
        // Passes the times to the win scene through SerchData, because loading a scene replaces
        // this view.
        SerchData.BestTime = bestTime;
        SerchData.GameTime = gameTime;
        SceneManager.LoadScene("win");
    }

    internal void showHintPopup(List<string> answerWords)
    {
        GameObject hintPopup = transform.Find("gameView/hintPopup").gameObject;
        GameObject items = hintPopup.transform.Find("items").gameObject;
        zhepanl.SetActive(true);


        // Items are built only on the first open. Later opens only destroy items whose word is no
        // longer among the remaining answers.
        if (items.transform.childCount == 0)
        {
            foreach (string answer in answerWords)
            {
                GameObject answerItem = Instantiate(Resources.Load<GameObject>("Prefabs/hint_item"));
                GameObject hintTextObject = answerItem.transform.Find("hint_text").gameObject;
                hintTextObject.GetComponent<Text>().text = answer;

                EventTriggerListener.Get(answerItem).onClick = (go) =>
                {
                    // Removes the chosen item, reveals its answer through the presenter and closes
                    // the popup along with its backdrop.
                    Destroy(go);
                    items.GetComponent<ContentSizeFitter>().SetLayoutVertical();
                    gamePrsenter.OnHintItemClick(answer);
                    hintPopup.SetActive(false);
                    zhepanl.SetActive(false);
                };
                answerItem.transform.SetParent(items.transform, false);
            }

            GameObject cancel = hintPopup.transform.Find("cancel").gameObject;
            EventTriggerListener.Get(cancel).onClick = (go) =>
            {
                hintPopup.SetActive(false);
                zhepanl.SetActive(false);
            };
            // Moves the cancel button after the popup's other children, so it is drawn above them.
            cancel.transform.SetAsLastSibling();
        }
        else
        {
            foreach (Transform child in items.transform)
            {
                GameObject hintTextObject = child.transform.Find("hint_text").gameObject;
                string hintText = hintTextObject.GetComponent<Text>().text;
                if (!answerWords.Contains(hintText))
                {
                    Destroy(child.gameObject);
                }
            }

        }
        // Recomputes the popup's size now, so it fits the current set of items before being shown.
        hintPopup.GetComponent<ContentSizeFitter>().SetLayoutVertical();
        hintPopup.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();

        hintPopup.SetActive(true);
    }

    private void onBtnClick(GameObject go)
    {
        PlaySound.Psound.playsound(0);
        // Buttons are told apart by GameObject name; any other name only plays the click sound.
        switch (go.name)
        {
            case "pauseBtn":
                gamePrsenter.OnPauseBtnClick();
                break;
            case "hintBtn":
                gamePrsenter.OnHintBtnClick();
                break;
        }
    }
}
