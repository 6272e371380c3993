/*
 * Runs one level of a word-finding puzzle: it resolves the level and pack numbers and reads the
 * puzzle through space_ReadPuzzle. It lays out a grid of letter cells (valuearr, one row per
 * target word in vstr) and spawns the letter keys. Each mouse release hands the traced string in
 * xText to panduan, which fills a found word, flags a bonus word or rejects the input. setValue
 * animates the fill and calls success once every word has finished animating. jiluJINdu saves
 * found words and hinted letters to PlayerPrefs, and initvf restores them. next advances the level
 * and reruns initGame with cells taken from vkarry again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using DG.Tweening;
using TORVONO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class space_GameControl : MonoBehaviour
{
	public rate ra;
	/// <summary>
	/// Width and height of the answer panel; initValue sizes and places every cell inside these
	/// bounds.
	/// </summary>
	public const float KPANX = 954f;

	public const float KPANY = 730f;

	public PauseAnds pause;

	public Transform hintobj;

	public Transform pg;

	public Transform hinttra;

	public GameObject finishPanl;

	public GameObject GameC;

	public Transform Ewordtran;

	private keyPosition kPos;

	private valueKeyarry vkarry;

	public xsText xText;

	/// <summary>
	/// Target words of the level, one per grid row; index i matches valuearr[i] and the per-row
	/// hint entries saved by jiluJINdu.
	/// </summary>
	private string[] vstr;

	/// <summary>
	/// Indexed [row][letter]; each row has exactly as many cells as its word has letters.
	/// </summary>
	private Valuebtn[][] valuearr;

	public Epanl ep;

	public Text con;

	public Image Treeimage;

	public Text BonusText;

	public Text BonusNumtext;

	public Text suyenumText;

	public Text packCnum;

	public Transform suyeaddP;

	public Transform BonusaddP;

	public Transform PackaddP;

	public RectTransform levelCpanl;

	public RectTransform BonusP;

	public RectTransform PackC;

	public ParticleSystem successPar;

	public GameObject successlizi;

	public CanvasGroup nextbtn;

	public RectTransform fcave;

	private List<keyBtn> keylist = new List<keyBtn>();

	private string[] ConArr = new string[]
	{
		"Impressive!", "Yee-Haw!", "Outstanding!", "Tee-Rific!", "Super!", "Amazing!", "Nice Job!", "Remarkable!", "Well Done!", "Brilliant!",
		"Grade A!", "Splendid!", "Yippee!", "Phenomenal!", "Egg-Cellent!", "Jim Dandy!"
	};

	/// <summary>
	/// Words found so far in this level, in the order found; its size against vstr.Length decides
	/// the last find.
	/// </summary>
	private List<string> vstrF = new List<string>();

	/// <summary>
	/// Stays true while moves come less than two minutes apart; once false, jilutingliu stops
	/// logging the stay time for this level.
	/// </summary>
	private bool tliuflag = true;

	/// <summary>
	/// x is the letter column and y the row where the hint scan resumes.
	/// </summary>
	private point hintPosition = new point(0, 0);

	/// <summary>
	/// Row of the special word, or -1 when this level has none or its reward was already taken.
	/// </summary>
	private int spWnum = -1;

	private int Packb;

	private int suyadd;

	public guli gulisrc;

	public static Dictionary<string, string> flurrDic = new Dictionary<string, string>();

	public rate Rate;

	public Image zhepanl;

	public space_Help h;

	private string flurrkey;

	public Text title;

	private DateTime FtimeN;

	private DateTime Movetime;

	public hintyd hyd;

	/// <summary>
	/// Distinct word lengths of the level, used to reject wrong-length input before any word
	/// comparison.
	/// </summary>
	private List<int> wordLength = new List<int>();

	/// <summary>
	/// Counts fill animations that have finished, so success waits for the last animation rather
	/// than the last find.
	/// </summary>
	private int vfnum;

	/// <summary>
	/// Cell size chosen by initValue; also passed to the word fly animation and the hint effect.
	/// </summary>
	private float Vsize;

	private bool levelCflag;

	private bool pageFflag;

	private bool sucflag;

	private void Awake()
	{
		ShareClass.zhepanl = zhepanl.gameObject;
		ShareClass.scen = "spaceGame";
		xText.Game = GameC.transform;
		xText.Ewposition = Ewordtran.position;
		keyBtn.gam = this;
	}

	private void Start()
	{
		vkarry = transform.GetComponent<valueKeyarry>();
		kPos = new keyPosition();
		// -1 means no level was picked from the list, so the saved level is resumed and its pack
		// derived. Example: level 7 gives pack 7/5 = 1; level 60 gives 4 + 25/20 = 5.
		if (ShareClass.guan == -1)
		{
			ShareClass.guan = PlayerPrefs.GetInt("space_nowL");
			if (ShareClass.guan < 10)
			{
				ShareClass.Pack = ShareClass.guan / 5;
			}
			else if (ShareClass.guan < 20)
			{
				ShareClass.Pack = 2;
			}
			else if (ShareClass.guan < 35)
			{
				ShareClass.Pack = 3;
			}
			else
			{
				ShareClass.Pack = 4 + (ShareClass.guan - 35) / 20;
			}
		}
		int part = 0;
		// Analytics bucket, as initGame switches it: levels up to 99 are "part0", 100-199 "part1",
		// 200-299 "part2" (e.g. 150 gives 1 + 50/100 = 1).
		if (ShareClass.guan > 99)
		{
			part = 1 + (ShareClass.guan - 100) / 100;
		}
		// flurrDic is static, so entries from an earlier scene load are dropped before the bucket
		// key is added.
		flurrDic.Clear();
		flurrkey = "part" + part;
		flurrDic.Add(flurrkey, "0");
		initGame();
		// Opens the help once per install; the key is only checked for existence.
		if (!PlayerPrefs.HasKey("help"))
		{
			h.Helpbtn();
			PlayerPrefs.SetInt("help", 1);
		}
	}

	/// <summary>
	/// Picks per-pack rewards: suyadd is given on a first clear, and Packb is the coin bonus for a
	/// first clear of a pack's last level.
	/// </summary>
	private void initNum()
	{
		int pack = ShareClass.Pack;
		if (pack < 2)
		{
			suyadd = 2;
			Packb = 10;
		}
		else if (pack == 2)
		{
			suyadd = 3;
			Packb = 20;
		}
		else if (pack == 3)
		{
			suyadd = 3;
			Packb = 30;
		}
		else if (pack < 12)
		{
			suyadd = 4;
			Packb = 45;
		}
		else if (pack < 24)
		{
			suyadd = 6;
			Packb = 60;
		}
		else
		{
			suyadd = 8;
			Packb = 90;
		}
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Back closes an open hint guide first, so the menu keeps its overlay.
			if (hyd.gameObject.activeSelf)
			{
				hyd.backbtn();
			}
			pause.Opentn();
		}
		if (Input.GetMouseButtonDown(0))
		{
			// Shared drag state read by the key buttons.
			keyBtn.press = true;
		}
		if (Input.GetMouseButtonUp(0))
		{
			keyBtn.press = false;
			// The overlay is up during the win sequence, so releases then are not judged.
			if (!zhepanl.gameObject.activeSelf)
			{
				panduan();
			}
		}
	}

	private void panduan()
	{
		keyBtn.clear();
		string str = xText.str;
		if (str == null || str == string.Empty)
		{
			return;
		}
		if (str.Length > 2)
		{
			FlurryAnalytics.Instance.LogEventWithParameters("[Space_Guan]Move", flurrDic);
		}
		// Example: a move 3 minutes after the previous one turns stay logging off; one at 1 minute
		// just moves the reference time.
		if (tliuflag)
		{
			TimeSpan timeSpan = DateTime.Now - Movetime;
			if (timeSpan.TotalMinutes > 2.0)
			{
				tliuflag = false;
			}
			else
			{
				Movetime = DateTime.Now;
			}
		}
		bool handled = false;
		bool miss = true;
		// No target word has this length, so the word scan is skipped.
		if (!wordLength.Contains(str.Length))
		{
			tishi.single.setText(0);
		}
		else
		{
			// An already-found word shakes its row instead of counting again.
			if (vstrF.Contains(str))
			{
				havewords(str);
				handled = true;
			}
			else
			{
				for (int i = 0; i < vstr.Length; i++)
				{
					if (str == vstr[i])
					{
						vstrF.Add(str);
						Debug.Log(ShareClass.guan.ToString() + " Vstrnum:" + vstrF.Count + "vstrf: " + string.Join(",", vstrF.ToArray()));
						// On the last find, progress is saved as complete at once, and a nearly
						// transparent overlay blocks input while the fill animation runs.
						if (vstrF.Count == vstr.Length)
						{
							sucflag = true;
							jiluJINdu();
							zhepanl.gameObject.SetActive(true);
							zhepanl.color = new Color(0f, 0f, 0f, 0.0001f);
						}
						zhengque(i, str);
						handled = true;
						miss = false;
					}
				}
			}
			if (!handled)
			{
				// ep reports 2 for a bonus word already found and 1 for a new one; any other value
				// leaves the input unhandled.
				int bonusType = ep.containtype(str);
				if (bonusType == 2)
				{
					tishi.single.setText(2);
					shake(Ewordtran);
					handled = true;
				}
				else if (bonusType == 1)
				{
					tishi.single.setText(1);
					xText.Eword();
					handled = true;
					FlurryAnalytics.Instance.LogEventWithParameters("[Space_Guan]bonus", flurrDic);
					miss = false;
				}
			}
		}
		// miss stays true for wrong, repeated and already-found bonus words, so only new words
		// reset the miss counter used by the hint button.
		if (miss)
		{
			hintBtnshake.cuowunum++;
		}
		else
		{
			hintBtnshake.cuowunum = 0;
		}
		// Unhandled input from a player who has never seen the hint guide starts the guide instead
		// of the error animation.
		if (!handled && !PlayerPrefs.HasKey("hintyd") && str.Length > 1)
		{
			handled = true;
			hyd.startYd();
		}
		if (handled)
		{
			xText.rect.gameObject.SetActive(false);
			xText.str = null;
		}
		else
		{
			xText.cuowu();
		}
	}

	/// <summary>
	/// Finds the row of an already-found word and shakes each of its cells; row stays 0 if no match
	/// is found.
	/// </summary>
	private void havewords(string str)
	{
		int row = 0;
		for (int i = 0; i < vstr.Length; i++)
		{
			if (str == vstr[i])
			{
				row = i;
				break;
			}
		}
		for (int j = 0; j < valuearr[row].Length; j++)
		{
			shake(valuearr[row][j].transform);
		}
	}

	/// <summary>
	/// Shifts the transform 10 units left then right, twice, and then restores the captured
	/// position so overlapping shakes cannot drift it.
	/// </summary>
	private void shake(Transform tran)
	{
		Vector3 v = tran.localPosition;
		Sequence sequence = DOTween.Sequence();
		sequence.Append(tran.DOLocalMoveX(v.x - 10f, 0.1f));
		sequence.Append(tran.DOLocalMoveX(v.x + 10f, 0.1f));
		sequence.SetLoops(2, LoopType.Yoyo).OnComplete(() =>
		{
			tran.localPosition = v;
		});
	}

	/// <summary>
	/// A hint costs 120 coins unless the hint guide is open, where it is free; without enough coins
	/// the shop opens instead.
	/// </summary>
	public void hintbtn()
	{
		if (scjinbi.coin < 120 && !hyd.gameObject.activeSelf)
		{
			space_shangc.single.shangcbtn();
			return;
		}
		FlurryAnalytics.Instance.LogEventWithParameters("[Space_Game]Hint", flurrDic);
		PlaySound.Psound.playsound(0);
		int rows = valuearr.Length;
		// The column bound comes from the last row's length, and the scan runs column by column,
		// top to bottom, from the saved position.
		int columns = valuearr[rows - 1].Length;
		for (int i = hintPosition.x; i < columns; i++)
		{
			for (int j = hintPosition.y; j < rows; j++)
			{
				// Rows shorter than the current column are skipped.
				if (i >= valuearr[j].Length)
				{
					continue;
				}
				// Vtype 0 marks an empty cell; hinted cells become 1 and found ones 2.
				if (valuearr[j][i].Vtype == 0)
				{
					hintPosition = new point(i, j);
					Transform hint = Instantiate(hintobj);
					hint.SetParent(hinttra);
					hint.localScale = Vector3.one;
					hint.localPosition = Vector2.zero;
					hint.GetComponent<ArcMove>().end = valuearr[j][i].transform.position;
					if (hyd.gameObject.activeSelf)
					{
						hyd.hints();
					}
					else
					{
						scjinbi.single.addcoin(-120);
					}
					StartCoroutine(hintEnd(hintPosition));
					return;
				}
				// After passing a filled cell the row restarts at 0, so later columns are scanned
				// from the top.
				hintPosition.y = 0;
			}
		}
	}

	/// <summary>
	/// Reveals the hinted letter after the 0.5 s arc animation and attaches the pg effect to the
	/// cell.
	/// </summary>
	private IEnumerator hintEnd(point p)
	{
		Valuebtn value = valuearr[p.y][p.x];
		// Marked before the wait so a second tap inside that 0.5 s picks the next empty cell.
		value.Vtype = 1;
		yield return new WaitForSeconds(0.5f);
		char[] c = vstr[p.y].ToCharArray();
		value.setValue(c[p.x].ToString(), 1);
		Transform pgv = Instantiate(pg);
		pgv.SetParent(value.transform);
		pgv.position = value.transform.position;
	}

	/// <summary>
	/// Sends the cell positions of row n to xText for the word fly animation, then starts filling
	/// the row.
	/// </summary>
	private void zhengque(int n, string str)
	{
		List<Vector3> list = new List<Vector3>();
		for (int i = 0; i < valuearr[n].Length; i++)
		{
			list.Add(valuearr[n][i].transform.position);
		}
		xText.zhenque(list, Vsize);
		StartCoroutine(setValue(n, str));
	}

	private IEnumerator setValue(int n, string str)
	{
		// Waits 0.3 s, then fills one letter every 0.1 s.
		yield return new WaitForSeconds(0.3f);
		char[] c = str.ToCharArray();
		for (int i = 0; i < valuearr[n].Length; i++)
		{
			valuearr[n][i].setValue(c[i].ToString(), 2);
			valuearr[n][i].lizi();
			yield return new WaitForSeconds(0.1f);
		}
		PlaySound.Psound.playsound(4);
		// Special word: 5 coins if it contains a lowercase letter, else 5 per letter (a 4-letter
		// word gives 20); saving the level in space_spel stops initSpecal from marking it again.
		if (n == spWnum)
		{
			float st_time = 0f;
			int coins = 0;
			if (Regex.IsMatch(space_ReadPuzzle.sW, "[a-z]"))
			{
				st_time = 1f;
				coins = 5;
			}
			else
			{
				coins = 5 * str.Length;
				st_time = 1.5f;
			}
			scjinbi.single.addcoin(coins, valuearr[n][0].transform, 0f);
			PlayerPrefs.SetInt("space_spel", ShareClass.guan);
			yield return new WaitForSeconds(st_time);
		}
		gulisrc.guliAction();
		yield return new WaitForSeconds(1.5f);
		// Counted only after every delay, so success runs after the last word's animation ends.
		vfnum++;
		if (vstr.Length == vfnum)
		{
			Debug.Log(ShareClass.guan.ToString() + ":Success");
			success();
		}
	}

	/// <summary>
	/// Resets per-level state, logs analytics, reads the puzzle and rebuilds the grid and keys;
	/// Start runs it first and next reruns it.
	/// </summary>
	private void initGame()
	{
		initNum();
		FtimeN = DateTime.Now;
		tliuflag = true;
		Movetime = DateTime.Now;
		hintBtnshake.clear();
		sucflag = false;
		title.text = "Level " + (ShareClass.guan + 1);
		// Every hundredth level switches to a fresh analytics bucket, e.g. level 200 gives
		// "part2".
		if (ShareClass.guan % 100 == 0 && ShareClass.guan > 0)
		{
			flurrDic.Clear();
			flurrkey = "part" + ShareClass.guan / 100;
		}
		flurrDic[flurrkey] = ShareClass.guan.ToString();
		FlurryAnalytics.Instance.LogEventWithParameters("[Space_Game]Play", flurrDic);
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		string value = string.Empty;
		// Coin bracket appended to the level, e.g. level 7 with 300 coins logs "7-500".
		if (scjinbi.coin < 121)
		{
			value = flurrDic[flurrkey] + "-120";
		}
		else if (scjinbi.coin < 501)
		{
			value = flurrDic[flurrkey] + "-500";
		}
		else if (scjinbi.coin < 1001)
		{
			value = flurrDic[flurrkey] + "-1000";
		}
		else
		{
			value = flurrDic[flurrkey] + "-1000b";
		}
		dictionary.Add(flurrkey, value);
		FlurryAnalytics.Instance.LogEventWithParameters("[Space_Guan]jinbi", dictionary);
		hintPosition = new point(0, 0);
		space_ReadPuzzle.readGuan(ShareClass.guan);
		ep.init();
		// The puzzle string holds the key letters before '-' and the ';'-separated target words
		// after it.
		string[] parts = space_ReadPuzzle.puzzleW.Split('-');
		vstr = parts[1].Split(';');
		valuearr = new Valuebtn[vstr.Length][];
		wordLength.Clear();
		for (int i = 0; i < vstr.Length; i++)
		{
			if (!wordLength.Contains(vstr[i].Length))
			{
				wordLength.Add(vstr[i].Length);
			}
			valuearr[i] = new Valuebtn[vstr[i].Length];
			for (int j = 0; j < vstr[i].Length; j++)
			{
				valuearr[i][j] = vkarry.Getvbtn();
			}
		}
		// Layout must run before initvf and initSpecal, which write into the positioned cells.
		initValue();
		initkey(parts[0]);
		initvf();
		initSpecal();
		pg.GetComponent<hintScal>().size = Vsize;
	}

	/// <summary>
	/// Marks the special word's cells with setxing: only the first cell if the word has a lowercase
	/// letter, else each cell.
	/// </summary>
	private void initSpecal()
	{
		spWnum = -1;
		// Levels up to the one saved in space_spel get no special word.
		if (ShareClass.guan <= PlayerPrefs.GetInt("space_spel"))
		{
			return;
		}
		if (space_ReadPuzzle.sW != null)
		{
			for (int i = 0; i < vstr.Length; i++)
			{
				if (string.Equals(vstr[i], space_ReadPuzzle.sW, StringComparison.CurrentCultureIgnoreCase))
				{
					spWnum = i;
					break;
				}
			}
			// Moved to the last sibling so the marked first cell draws above the other cells.
			valuearr[spWnum][0].transform.SetAsLastSibling();
			if (Regex.IsMatch(space_ReadPuzzle.sW, "[a-z]"))
			{
				valuearr[spWnum][0].setxing();
				return;
			}
			for (int j = 0; j < valuearr[spWnum].Length; j++)
			{
				valuearr[spWnum][j].setxing();
			}
		}
	}

	/// <summary>
	/// Restores saved progress only when the saved level is the current one.
	/// </summary>
	private void initvf()
	{
		vfnum = 0;
		if (PlayerPrefs.GetInt("space_nowL") == ShareClass.guan && PlayerPrefs.HasKey("FinishWord"))
		{
			string[] saved = PlayerPrefs.GetString("FinishWord").Split(';');
			if (saved[0] != string.Empty)
			{
				vstrF = new List<string>(saved[0].Split(','));
			}
			// Example: words CAT, DOG, BIRD with DOG found and one hint on CAT save as "DOG;C,,,",
			// giving found "DOG" and per-row hints "C", "", "".
			string[] hinted = saved[1].Split(',');
			for (int i = 0; i < vstr.Length; i++)
			{
				if (vstrF.Contains(vstr[i]))
				{
					initSetvalue(i, vstr[i]);
				}
				else if (hinted[i] != string.Empty)
				{
					for (int j = 0; j < hinted[i].Length; j++)
					{
						valuearr[i][j].setValue(hinted[i].Substring(j, 1), 1);
					}
				}
			}
		}
		// Restored words count as already finished, so the level completes after the remaining
		// ones.
		vfnum = vstrF.Count;
	}

	private void initSetvalue(int n, string str)
	{
		char[] letters = str.ToCharArray();
		for (int i = 0; i < valuearr[n].Length; i++)
		{
			valuearr[n][i].setValue(letters[i].ToString(), 2);
		}
	}

	/// <summary>
	/// Places the cells: up to 3 words form one centered column; more words split into two columns
	/// of ceil(count/2) rows.
	/// </summary>
	private void initValue()
	{
		int count = vstr.Length;
		int rows = count;
		int letters = vstr[rows - 1].Length;
		bool oneColumn = true;
		// Example: 5 words give 3 left rows and 2 right rows, and letters adds the lengths of the
		// last word and of the last left-column word.
		if (count > 3)
		{
			oneColumn = false;
			rows = count / 2;
			if (count % 2 != 0)
			{
				rows++;
			}
			letters += vstr[rows - 1].Length;
		}
		// Vsize is the smaller of the width fit and 10/13 of the row step; e.g. 3 rows give a step
		// of 730/4 = 182.5 and a height fit of about 140.
		float rowStep = KPANY / (rows + 1f);
		float widthFit = oneColumn ? (KPANX / (letters + (letters - 1) / 10f)) : (KPANX / (letters + (letters + 4) / 10f));
		float heightFit = rowStep / 13f * 10f;
		Vsize = ((widthFit < heightFit) ? widthFit : heightFit);
		float leftX = 0f;
		float rightX = 0f;
		if (!oneColumn)
		{
			// The left column is centered on the combined width, and the right column starts after
			// the last left-column word plus a 0.4-cell gap.
			leftX = (KPANX - (letters + (letters + 4) / 10f) * Vsize) / 2f + 35f + 0.5f * Vsize;
			rightX = leftX + vstr[rows - 1].Length * 1.1f * Vsize + 0.4f * Vsize;
		}
		for (int i = 0; i < vstr.Length; i++)
		{
			for (int j = 0; j < vstr[i].Length; j++)
			{
				valuearr[i][j].setSize(Vsize);
				float x;
				float y;
				if (i < rows)
				{
					y = -rowStep * (i + 1);
					if (!oneColumn)
					{
						x = leftX + j * 1.1f * Vsize;
					}
					else
					{
						int length = vstr[i].Length;
						x = (KPANX - (length + (length - 1) / 10f) * Vsize) / 2f + j * 1.1f * Vsize + 35f + 0.5f * Vsize;
					}
				}
				else
				{
					// Right-column rows restart at the top row step.
					y = -(i - rows) * rowStep - rowStep;
					x = rightX + j * 1.1f * Vsize;
				}
				valuearr[i][j].setPosition(new Vector2(x, y));
			}
		}
	}

	private void initkey(string str)
	{
		// Keys are created only after the panel's 0.8 s slide-in, so keylist is empty until then
		// and shuffle does nothing.
		vkarry.keyPanl.DOLocalMoveY(-1460f, 0.8f).From().SetEase(Ease.OutBack)
			.OnComplete(() =>
			{
				char[] letters = str.ToCharArray();
				kPos.InitPosition(letters.Length, 280f);
				for (int i = 0; i < letters.Length; i++)
				{
					keyBtn key = vkarry.Getkbtn();
					key.rectposition = kPos.position[i];
					key.tvalue = letters[i].ToString();
					keylist.Add(key);
				}
			});
	}

	public void shuffle()
	{
		PlaySound.Psound.playsound(0);
		// kPos.suiji reorders the stored positions, and each key takes the slot matching its list
		// index.
		kPos.suiji();
		for (int i = 0; i < keylist.Count; i++)
		{
			keylist[i].rectposition = kPos.position[i];
		}
	}

	/// <summary>
	/// levelCflag is set only when this level is the furthest unlocked one, so suyadd and the pack
	/// bonus are given on the first clear only.
	/// </summary>
	private void success()
	{
		FlurryAnalytics.Instance.LogEventWithParameters("[Space_Game]Win", flurrDic);
		PlayerPrefs.DeleteKey("FinishWord");
		if (ShareClass.guan == PlayerPrefs.GetInt("space_finishnum"))
		{
			levelCflag = true;
			PlayerPrefs.SetInt("space_finishnum", ShareClass.guan + 1);
		}
		else
		{
			levelCflag = false;
		}
		int guan = ShareClass.guan;
		// Last level of a pack: 4, 9, 19, 34, 54 and every 20 after. Level 14 is excluded because
		// (14 - 34) % 20 is also 0.
		if (guan == 4 || guan == 9 || guan == 19 || ((guan - 34) % 20 == 0 && guan != 14))
		{
			pageFflag = true;
			ShareClass.Pack++;
		}
		jilutingliu();
		StartCoroutine(successator());
	}

	/// <summary>
	/// Shows the win panel after any ad, then stacks reward rows and staggers their coin animations
	/// by delay.
	/// </summary>
	private IEnumerator successator()
	{
		if (AD.ad.guangao())
		{
			yield return new WaitForSeconds(0.2f);
		}
		sucClear();
		finishPanl.SetActive(true);
		zhepanl.gameObject.SetActive(true);
		zhepanl.color = new Color(0f, 0f, 0f, 0.39215687f);
		// The seed comes from the current second, so the cheer text changes between clears.
		int seed = DateTime.Now.Second * 1111;
		UnityEngine.Random.InitState(seed);
		con.text = ConArr[UnityEngine.Random.Range(0, ConArr.Length)];
		fcave.DOLocalMoveY(-1920f, 0.2f).From();
		int flyCoins = 0;
		// delay runs on to stagger each reward row's coin fly-in; rows stack 100 units down from
		// -160.
		float delay = 0.8f;
		int rowY = -160;
		yield return null;
		Treeimage.sprite = suye.Growsprite();
		if (levelCflag)
		{
			levelCpanl.gameObject.SetActive(true);
			suyenumText.text = "+" + suyadd;
			levelCpanl.anchoredPosition = new Vector2(0f, rowY);
			rowY -= 100;
			jindu.single.add(suyadd);
			suye.single.addsuye(suyadd, suyeaddP, delay);
			// Example: suyadd 2 moves delay from 0.8 to 1.5.
			delay += 0.5f + suyadd * 0.1f;
		}
		if (Epanl.Ewnum > 0)
		{
			BonusP.gameObject.SetActive(true);
			BonusP.anchoredPosition = new Vector2(0f, rowY);
			rowY -= 100;
			BonusText.text = ((Epanl.Ewnum != 1) ? $"{Epanl.Ewnum} Bonus Words" : "1 Bonus Word");
			int bonus = Epanl.Ewnum * 3;
			BonusNumtext.text = "+" + bonus;
			scjinbi.single.addcoin(bonus, BonusaddP, delay);
			flyCoins = bonus;
			// At most 10 coins fly, so 4 bonus words award 12 coins but delay grows by 1.0 s.
			if (flyCoins > 10)
			{
				flyCoins = 10;
			}
		}
		if (levelCflag && pageFflag)
		{
			PackC.gameObject.SetActive(true);
			PackC.anchoredPosition = new Vector2(0f, rowY);
			packCnum.text = "+" + Packb;
			scjinbi.single.addcoin(Packb, PackaddP, delay);
			scjinbi.single.transform.SetAsLastSibling();
			flyCoins = 10;
		}
		float time = delay;
		// time keeps the moment of the last reward row for showing the next button; delay adds the
		// coin flight before jibweizhi moves the coin display back.
		delay += 0.5f + flyCoins * 0.1f;
		if (flyCoins > 0)
		{
			scjinbi.single.transform.SetAsLastSibling();
		}
		Invoke("jibweizhi", delay);
		yield return new WaitForSeconds(0.3f);
		PlaySound.Psound.playsound(3);
		successPar.Play();
		yield return new WaitForSeconds(time);
		DOTween.To(() => nextbtn.alpha, x => nextbtn.alpha = x, 1f, 0.2f);
		// When the tree sprite changes, it fades out, swaps, fades in and bounces before
		// jindu.single.added runs.
		if (suye.Growchange())
		{
			yield return new WaitForSeconds(1f);
			successlizi.SetActive(true);
			Treeimage.DOFade(0f, 2f);
			yield return new WaitForSeconds(2f);
			Treeimage.sprite = suye.Growsprite();
			Treeimage.DOFade(1f, 0.3f);
			yield return new WaitForSeconds(0.3f);
			Treeimage.transform.DOScaleY(1.1f, 0.3f);
			yield return new WaitForSeconds(0.3f);
			Treeimage.transform.DOScaleY(0.9f, 0.3f);
			yield return new WaitForSeconds(0.3f);
			Treeimage.transform.DOScaleY(1f, 0.3f);
			yield return new WaitForSeconds(0.3f);
			successlizi.SetActive(false);
			jindu.single.added();
		}
	}

	/// <summary>
	/// Puts the coin display just below the overlay once the reward coins have landed.
	/// </summary>
	private void jibweizhi()
	{
		scjinbi.single.transform.SetSiblingIndex(zhepanl.transform.GetSiblingIndex() - 1);
	}

	/// <summary>
	/// Hands every key and cell back to vkarry and clears found words before the next level reuses
	/// them.
	/// </summary>
	private void sucClear()
	{
		ep.clear();
		vstrF.Clear();
		foreach (keyBtn key in keylist)
		{
			vkarry.clearK(key);
		}
		keylist.Clear();
		for (int i = 0; i < vstr.Length; i++)
		{
			for (int j = 0; j < valuearr[i].Length; j++)
			{
				vkarry.clearV(valuearr[i][j]);
			}
		}
	}

	/// <summary>
	/// Advances the level, slides the win panel off, then rebuilds the level and hides the reward
	/// rows.
	/// </summary>
	public void next()
	{
		PlaySound.Psound.playsound(0);
		sucflag = false;
		ShareClass.guan++;
		pageFflag = false;
		fcave.DOLocalMoveY(1920f, 0.2f).OnComplete(() =>
		{
			initGame();
			nextbtn.alpha = 0f;
			levelCpanl.gameObject.SetActive(false);
			BonusP.gameObject.SetActive(false);
			PackC.gameObject.SetActive(false);
			GameC.SetActive(true);
			scjinbi.single.transform.SetSiblingIndex(zhepanl.transform.GetSiblingIndex() - 1);
			fcave.anchoredPosition = Vector2.zero;
			zhepanl.gameObject.SetActive(false);
			finishPanl.SetActive(false);
			ra.isRate();
		});
	}

	/// <summary>
	/// Saves progress and logs stay time when the scene is unloaded.
	/// </summary>
	private void OnDestroy()
	{
		jiluJINdu();
		jilutingliu();
	}

	private void OnApplicationPause(bool isPause)
	{
		if (isPause)
		{
			jiluJINdu();
		}
	}

	/// <summary>
	/// A completed level stores the next level and drops saved words; otherwise it saves the found
	/// words and each row's hinted prefix.
	/// </summary>
	private void jiluJINdu()
	{
		string record = string.Empty;
		if (sucflag)
		{
			PlayerPrefs.SetInt("space_nowL", ShareClass.guan + 1);
			PlayerPrefs.DeleteKey("FinishWord");
			return;
		}
		if (vstrF.Count > 0)
		{
			record = string.Join(",", vstrF.ToArray());
		}
		record += ";";
		for (int i = 0; i < valuearr.Length; i++)
		{
			if (vstrF.Contains(vstr[i]))
			{
				record += ",";
				continue;
			}
			int hinted = 0;
			// The prefix ends at the first empty cell, since hints fill each row from its first
			// letter.
			for (int j = 0; j < valuearr[i].Length; j++)
			{
				if (valuearr[i][j].Vtype == 0)
				{
					break;
				}
				hinted++;
			}
			record = record + vstr[i].Substring(0, hinted) + ",";
		}
		PlayerPrefs.SetString("FinishWord", record);
		PlayerPrefs.SetInt("space_nowL", ShareClass.guan);
	}

	/// <summary>
	/// Logs whole minutes spent on the level, e.g. level 12 after 3.7 minutes gives "12-3", only
	/// while the player was never idle over two minutes.
	/// </summary>
	public void jilutingliu()
	{
		if (tliuflag)
		{
			TimeSpan timeSpan = DateTime.Now - FtimeN;
			int minutes = (int)timeSpan.TotalMinutes;
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			string value = flurrDic[flurrkey] + "-" + minutes;
			dictionary.Add(flurrkey, value);
			FlurryAnalytics.Instance.LogEventWithParameters("[Space_Guan]stay", dictionary);
		}
	}
}
