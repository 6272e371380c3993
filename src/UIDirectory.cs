/*
 * Runs the two-level puzzle selection screen: it registers click handlers on the
 * ScrollViewAdapter, then shows the category list or, when returning from a game, the saved
 * category's puzzles. A category click stores its index in SerchData and swaps the list to that
 * category's puzzles. A puzzle click stores the puzzle index and loads WordSearch. hasBack decides
 * whether going back returns to the categories or loads the main scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIDirectory : MonoBehaviour {

    public GameObject zheimage;
    public GameObject scbtn;
    public GameObject spebtn;
    private GameObject store;
    private Text titleText;
    private string primaryTitle;

    private ScrollViewAdapter adapter;
    private bool hasBack;
	void Start () {
        // Dialogs animated through DialogAnimationTool toggle this object, so it must be assigned
        // before any of them shows.
        DialogAnimationTool.zhepanl = zheimage;
        ShareClass.scen = "serchSlect";
		initViews();
	}

    void Update()
    {
        //设置返回键
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            onBackBtnClick();
        }
        // Checked every frame: if both buttons are inactive, scbtn is turned back on, so at least
        // one stays visible.
        if(!spebtn.activeSelf&&!scbtn.activeSelf)
        {
            scbtn.SetActive(true);
        }
    }

    void initViews()
    {
        titleText = GameObject.Find("directory_tool/title").GetComponent<Text>();
        // Saved once so that going back can restore the title after a category name replaced it.
        primaryTitle = titleText.text;
        adapter = (ScrollViewAdapter)GameObject.Find("listview").GetComponent(typeof(ScrollViewAdapter));
        adapter.setOnPrimaryItemClick(onItemClick);
        adapter.setOnSecondDirectoryItemClick(onSecondItemClick);
        if (SerchData.Gameback)
        {
            backfromGame();
        }
        else
        {
            getPrimaryDirectoryList();
        }
    }

    private void backfromGame()
    {
        // Builds the same PrimaryDirectory fields as FectchPuzzlePacks for the saved category,
        // then reopens that category without a click.
        var _pack = Singleton<GameModel>.Instance.PuzzlePackList[SerchData.GroupIndex];
        PrimaryDirectory pack = new PrimaryDirectory();
        pack.Name = _pack.Name;
        pack.Size = _pack.GetSize();
        pack.CompletedRadio = _pack.CompletedRadio;
        pack.CanPlay = _pack.CanPlay;
        onItemClick(pack, SerchData.GroupIndex);
    }


    /// <summary>
    /// 具体的分类数据从游戏数据中得到， 
    /// </summary>
    private void getPrimaryDirectoryList()
    {
        StartCoroutine(FectchPuzzlePacks(items => { adapter.onReceivePuzzlePacks(items); }));
    }
    /// <summary>
    /// Builds the pack list from the game data one frame later
    /// and then passes it to the onDone callback.
    /// </summary>
    IEnumerator FectchPuzzlePacks(System.Action<List<PrimaryDirectory>> onDone)
    {
        // Waits one frame before reading the game data.
        yield return null;
        List<PrimaryDirectory> primartDirectoryList = new List<PrimaryDirectory>();
        foreach (var _pack in Singleton<GameModel>.Instance.PuzzlePackList)
        {
           PrimaryDirectory pack = new PrimaryDirectory();
           pack.Name = _pack.Name;
           pack.Size = _pack.GetSize();
           pack.CompletedRadio = _pack.CompletedRadio;
           pack.CanPlay = _pack.CanPlay;
           primartDirectoryList.Add(pack);
        }
        onDone(primartDirectoryList);
    }

    


    List<SecondDirectory> fectchPuzzles(PrimaryDirectory pack)
    {
        List<SecondDirectory> list = new List<SecondDirectory>();
        // Puzzles are looked up by category name. A null result gives an empty list and so an
        // empty puzzle screen.
        List<Puzzle> puzzles = Singleton<GameModel>.Instance.GetPuzzles(pack.Name);
        if (puzzles != null) {
            foreach (var puzzle in puzzles) {

                list.Add(new SecondDirectory(puzzle.Name, puzzle.Time, puzzle.CanPlay));
            }
        }


        return list;
    }

    void onItemClick(PrimaryDirectory pack,int itemIndex)
    {
        //防止返回键 声音
        if (! SerchData.Gameback)
        {
            PlaySound.Psound.playsound(0);
        }
        else
        {
            SerchData.Gameback = false;
        }
        SerchData.GroupIndex = itemIndex;
        
        // Marks that a puzzle list is shown, so the next back action returns to the categories
        // instead of leaving the scene.
        hasBack = true;
        adapter.onReceivePuzzles(fectchPuzzles(pack));
        showTitle(pack.Name);

        Debug.Log(string.Format("pack item click {0}", pack.Name));
    }

    void onSecondItemClick(SecondDirectory secondItem,int itemIndex)
    {
        PlaySound.Psound.playsound(0);
        SerchData.ChildIndex = itemIndex;
        showGame();
        Debug.Log(string.Format("puzzle item click {0}", secondItem.Name));
    }

    void showGame()
    {
        SceneManager.LoadScene("WordSearch");
    }

    void showTitle(string title)
    {
        titleText.text = title;
    }

    void onBtnClick(GameObject go)
    {
        switch (go.name)
        {
            case "back":
                onBackBtnClick();
                break;
        }
    }

    public void onBackBtnClick()
    {
        PlaySound.Psound.playsound(0);
        // From a puzzle list, back rebuilds the categories and restores the saved title. From the
        // categories, it loads the main scene.
        if(hasBack)
        {
            getPrimaryDirectoryList();
            showTitle(primaryTitle);
            hasBack = false;
        }
        else
        {
            SceneManager.LoadScene("main");
        }
    }
}
