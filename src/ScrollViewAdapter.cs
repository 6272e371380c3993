/*
 * Fills one scroll content rectangle with either the category list or one category's puzzle list,
 * reusing it for both levels. onReceivePuzzlePacks and onReceivePuzzles destroy the current rows,
 * create one row prefab per entry and wire each playable row's button to a delegate that the owner
 * registers through the two setters. Those setters must run before any row is clicked, because
 * invoking a null delegate throws. selectedIndex, written when a category is clicked, chooses the
 * background for every later puzzle row. playindex, the last playable row, drives the scroll
 * offset set by weizhitiaoz.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Raised only by playable category rows, with the row's pack and index.
/// </summary>
public delegate void onPrimaryItemClick(PrimaryDirectory pack, int itemIndex);

/// <summary>
/// Raised only by unlocked puzzle rows.
/// </summary>
public delegate void onSecondDirectoryItemClick(SecondDirectory secondDirectory, int itemIndex);

public class ScrollViewAdapter : MonoBehaviour {

    public RectTransform content;
    public RectTransform primaryItemPrefab;
    public RectTransform secondItemPrefab;
    public RectTransform secondItemLockPrefab;
	/// <summary>
	/// When assigned, weizhitiaoz adds 184 units of height for it, and each playable category row
	/// moves it to the last sibling position.
	/// </summary>
	public Transform tuiSong;
    private Sprite[] icons;
    private Sprite[] stars;
    private GameScore gameScore;
    /// <summary>
    /// Index of the last clicked category row. Taken modulo the background count, it picks the
    /// puzzle rows' background.
    /// </summary>
    private int selectedIndex = 0;
	/// <summary>
	/// Set for each playable row while a list is built, so it ends at the last playable one. It is
	/// not reset between lists, so a list without playable rows keeps the previous value.
	/// </summary>
	private int playindex;
    private onPrimaryItemClick onPrimaryItemClickDelegate;
    private onSecondDirectoryItemClick onSecondDirectoryDelegate;
    /// <summary>
    /// Cleared and refilled only by onReceivePuzzlePacks.
    /// </summary>
    private readonly List<PuzzlePackView> puzzlePackViews = new List<PuzzlePackView>();
    public RectTransform pretui;
    /// <summary>
    /// Filled from new/g1 through new/g10 into slots 0 to 9.
    /// </summary>
    private Sprite[] bjsprite = new Sprite[10]; 
	
    private void Awake()
    {
        gameScore = new GameScore();
        icons = new Sprite[11];

        // Eleven category icons are loaded, and rows past the eleventh reuse them through the
        // modulo in initPrimaryItemView.
        for (int i = 0; i < 11; i++)
        {
            icons[i] = Resources.Load<Sprite>(string.Format("Sprites/ic_category_{0}", i));
        }
        // i runs from 1 to 10, so each file number is one more than its slot.
        for(int i=1;i<11;i++)
        {
            bjsprite[i -1] = Resources.Load<Sprite>("new/g" + i.ToString());
        }

    }

    /// <summary>
    /// 第一层， 分类(大类)
    /// </summary>
    /// <param name="packs">Packs.</param>
    public void onReceivePuzzlePacks(List<PrimaryDirectory> packs)
    {
        // Destroy is deferred until the end of the frame, so enumerating content while destroying
        // its children does not skip any.
        foreach (Transform t in content)
        {
            Destroy(t.gameObject);
        }
        puzzlePackViews.Clear();
        var index = 0;
        foreach (var p in packs)
        {
            var item = Instantiate<GameObject>(primaryItemPrefab.gameObject);
            // Passing false keeps the prefab's local layout values instead of preserving its world
            // position.
            item.transform.SetParent(content, false);

            var view = initPrimaryItemView(item, p, index);
            puzzlePackViews.Add(view);
            
            index++;
        }
        weizhitiaoz(packs.Count);
    }

    /// <summary>
    /// Counts each row as 160 units in both the content height and the scroll target, and subtracts
    /// 20 for the final row. It then scrolls to playindex's row, clamped to content height minus
    /// viewport height.
    /// </summary>
    void weizhitiaoz(int count)
    {
        Vector2 size = content.sizeDelta;
        // Example: 10 rows give a height of 1580. With a 600-tall viewport the clamp is 980, so
        // playindex 8 (1280) scrolls to 980.
        size.y = count*160-20;
		if(tuiSong!=null)
		{
			size.y += 184;
		}
        content.sizeDelta = size;
        float pos = playindex * 160;
        var offset =  content.rect.height - GetComponent<RectTransform>().rect.height;
        pos = pos < offset ? pos : offset;
         content.anchoredPosition = new Vector2(0, pos);
    }

    /// <summary>
    /// 第二层， 进入某个大类下的小关卡列表
    /// </summary>
    /// <param name="list">List.</param>
    internal void onReceivePuzzles(List<SecondDirectory> list)
    {
        foreach (Transform t in content)
        {
            Destroy(t.gameObject);
        }

        int index = 0;

        foreach (var p in list)
        {
            // Locked puzzles use their own prefab and get no click listener, so clicking them
            // raises nothing.
            var item = Instantiate<GameObject>(p.CanPlay ? secondItemPrefab.gameObject : secondItemLockPrefab.gameObject);
            item.transform.SetParent(content, false);
            if(p.CanPlay)
            {
				playindex = index;
                var view = initSecondItemUnlockView(item, p, index);
            }
            else
            {
                var view = initSecondItemLockView(item, p, index);
            }

            index++;
        }
       weizhitiaoz(list.Count);
    }

    /// <summary>
    /// 创建第1个列表Item，包含该大类的名称、计数信息
    /// </summary>
    /// <returns>The primary item view.</returns>
    /// <param name="item">Item.</param>
    /// <param name="pack">Pack.</param>
    /// <param name="itemIndex">Item index.</param>
    private PuzzlePackView initPrimaryItemView(GameObject item, PrimaryDirectory pack, int itemIndex)
    {
        PuzzlePackView view = new PuzzlePackView(item.transform);
        view.name.text = pack.Name;
        // The size is followed directly by the localized "puzzles" text, with no separator added
        // here.
        view.counts.text = string.Format("{0}{1}", pack.Size, Language.LanguageService.Instance.GetStringByKey("puzzles", string.Empty));
        // The modulo wraps indexes: row 12 uses icons[1] and bjsprite[2].
        view.icon.overrideSprite = icons[itemIndex%icons.Length];
        view.iconBg.sprite = bjsprite[itemIndex % bjsprite.Length];
        // The lock icon shows only on unplayable rows and the progress label only on playable
        // ones.
        view.lockIcon.gameObject.SetActive(!pack.CanPlay);
        view.progress.gameObject.SetActive(pack.CanPlay);
        if (pack.CanPlay)
        {
			playindex = itemIndex;
            view.rootView.GetComponent<CanvasGroup>().alpha = 1f;
            // CompletedRadio is treated as a fraction, so 0.456 shows as "46%".
            view.progress.text = string.Format("{0:F0}%", pack.CompletedRadio * 100);
            var button = view.rootView.GetComponent<Button>();
            // Each lambda captures its own pack and itemIndex. selectedIndex is written before the
            // delegate runs, so onReceivePuzzles, which UIDirectory calls from that delegate,
            // already sees the new category.
            button.onClick.AddListener(() => { 
                selectedIndex = itemIndex;
                onPrimaryItemClickDelegate (pack, itemIndex);
            });

			if(tuiSong != null)
			{
				tuiSong.SetAsLastSibling();
			}
        }

        return view;
    }
    
    /// <summary>
    /// 创建第2个列表Item，包含该小关卡名称、开始时间等信息
    /// </summary>
    /// <returns>The second item lock view.</returns>
    /// <param name="item">Item.</param>
    /// <param name="secondDirecory">Second direcory.</param>
    /// <param name="itemIndex">Item index.</param>
    private PuzzleLockView initSecondItemLockView(GameObject item, SecondDirectory secondDirecory, int itemIndex)
    {
        PuzzleLockView view = new PuzzleLockView(item.transform);
        // The background repeats by category index like the category row's, e.g. category 12
        // uses bjsprite[2].
        view.initBase(secondDirecory, itemIndex, bjsprite[selectedIndex % bjsprite.Length]);

        return view;
    }

    private PuzzleUnLockView initSecondItemUnlockView(GameObject item, SecondDirectory secondDirecory, int itemIndex)
    {
        PuzzleUnLockView view = new PuzzleUnLockView(item.transform);
        view.initBase(secondDirecory, itemIndex, bjsprite[selectedIndex % bjsprite.Length]);
        // A positive Time means a best time exists. Otherwise the score text and star panel are
        // hidden and the name moves to its anchor.
        if (secondDirecory.Time > 0)
        {
            //设置最好成绩
            view.score.text = string.Format("{0}:{1}", Language.LanguageService.Instance.GetStringByKey("best_time_label", string.Empty), getTimeString(secondDirecory.Time));
        }
        else
        {
            view.score.gameObject.SetActive(false);
            view.startpanl.SetActive(false);
            view.name.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        }
        
        // Stars are still assigned when the panel is hidden. For a Time of 0 or less,
        // getScoreStars returns three stars[0] sprites.
        Sprite[] scoreStars = gameScore.getScoreStars(secondDirecory.Time);
        // Relies on getScoreStars returning three sprites, matching the three star images of the
        // row.
        for (int i = 0; i < scoreStars.Length; i++)
        {
            view.stars[i].overrideSprite = scoreStars[i];
        }

        var button = view.rootView.GetComponent<Button>();
        button.onClick.AddListener(() => {
            onSecondDirectoryDelegate(secondDirecory, itemIndex);
        });

        return view;
    }

    /// <summary>
    /// Converts seconds to m:ss, e.g. 125 gives "2:05". Minutes are not capped, so 3725 gives
    /// "62:05".
    /// </summary>
    private string getTimeString(int time)
    {
        int minutes = time / 60;
        int seconds = time % 60;
        return string.Format("{0:d}:{1:d2}", minutes, seconds);
    }

    public void setOnPrimaryItemClick(onPrimaryItemClick onItemClick)
    {
        onPrimaryItemClickDelegate = onItemClick;
    }

    public void setOnSecondDirectoryItemClick(onSecondDirectoryItemClick onItemClick)
    {
        onSecondDirectoryDelegate = onItemClick;
    }

    /// <summary>
    /// Finds a category row's children by fixed paths. Find returns null for a missing path and
    /// GetComponent on it then throws, so the prefab hierarchy must match these strings.
    /// </summary>
    private class PuzzlePackView
    {
        public readonly Text name;
        public readonly Text counts;
        public readonly Text progress;
        public readonly Image icon;
        public readonly Image iconBg;
        public readonly Image lockIcon;
        public readonly Transform rootView;

        public PuzzlePackView(Transform rootView)
        {
            this.rootView = rootView;
            icon = rootView.Find("mask/icon").GetComponent<Image>();
            iconBg = rootView.Find("mask/bg").GetComponent<Image>();
            progress = rootView.Find("detail/state/progress").GetComponent<Text>();
            lockIcon = rootView.Find("detail/state/lock").GetComponent<Image>();
            name = rootView.Find("detail/info/packName").GetComponent<Text>();
            counts = rootView.Find("detail/info/counts").GetComponent<Text>();
        }
    }

    /// <summary>
    /// Shared part of both puzzle row kinds. Each subclass constructor sets name, because its path
    /// differs between the locked and unlocked prefabs. That constructor runs after this one, so
    /// name is set before initBase is called.
    /// </summary>
    private class PuzzleView
    {
        public Transform rootView;
        public Text name;
        public Text number;
        public Image iconBg;
        public PuzzleView(Transform rootView)
        {
            this.rootView = rootView;
            number = rootView.Find("mask/number").GetComponent<Text>();
            iconBg = rootView.Find("mask/bg").GetComponent<Image>();
        }

        public void initBase(SecondDirectory secondDirecory, int itemIndex,Sprite background)
        {
            name.text = secondDirecory.Name;
            // Rows are numbered from 1.
            number.text = (itemIndex + 1).ToString();
            iconBg.sprite =background;
        }
    }

    private class PuzzleLockView : PuzzleView
    {
        public PuzzleLockView(Transform rootView) : base(rootView)
        {
            name = rootView.Find("detail/puzzleName").GetComponent<Text>();
        }
    }

    private class PuzzleUnLockView : PuzzleView
    {
        /// <summary>
        /// 最快通关时间
        /// </summary>
        /// <returns>The score label.</returns>
        public Text score;
        /// <summary>
        /// 星星
        /// </summary>
        /// <returns>The stars.</returns>
        public Image[] stars;
        /// <summary>
        /// 有纪录时存在
        /// </summary>
        public GameObject startpanl;
        
        /// <summary>
        /// Looks up the score, name and three star images by fixed paths. startpanl is the parent
        /// of the stars, so hiding it hides all three.
        /// </summary>
        public PuzzleUnLockView(Transform rootView ) : base(rootView)
        {
            score = rootView.Find("detail/info/score").GetComponent<Text>();
            name = rootView.Find("detail/info/puzzleName").GetComponent<Text>();
            startpanl = rootView.Find("detail/stars").gameObject;
            var star1 = rootView.Find("detail/stars/star1").GetComponent<Image>();
            var star2 = rootView.Find("detail/stars/star2").GetComponent<Image>();
            var star3 = rootView.Find("detail/stars/star3").GetComponent<Image>();
            stars = new Image[] { star1, star2, star3 };
        }
    }
}
