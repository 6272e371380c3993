/*
 * Runs one word-search level: a grid of letter tiles is built from the puzzle data, the player
 * drags a path across tiles, and on release the spelled string is compared with the level's words.
 * A correct word flies into its answer slots, unregisters its tiles from the drop event so tiles
 * above fall into the gap, and may start the lottery wheel. When no tiles remain registered, the
 * level is won: progress and score are saved, a tree-growth animation plays, and the next level is
 * built in place or another scene loads. Answer-slot letters live in C_Value, where a single space
 * marks an empty slot; they are saved on destroy and restored for the current unfinished level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using TORVONO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using UnityEngine.SceneManagement;

public class GameControl : MonoBehaviour {
	//Adtime控制广告
	[SerializeField] public Shangcheng sc;
	/// <summary>
	/// Index of the level being played. It is incremented in Success, so after a win it already
	/// points at the next level.
	/// </summary>
	private int guan;
	public static bool chouflag = false;
	/// <summary>
	/// Answer words in slot order. Each word owns a run of consecutive answer slots, in the same
	/// order as the words.
	/// </summary>
	private string[] word;
	private string[] linec;
	public GameObject zhepanl;
	public GameObject spePanl;

	public GameObject schengbtn;
	public GameObject schengbtn1;


	private delegate void DropHandler(Vector2 position);

	private event DropHandler Dropevent;

	private delegate void valueHandler();

	private event valueHandler setEvent;
	private event valueHandler stopEvent;

	public Transform GamePanel;
	public RectTransform Gameimage;
	public Transform AblockTra;
	public Text xianshiText;
	public Transform ValueImage;
	private Vector3 scale;
	private ValueObj[] Valueobj;
	private Ablock[] keyobj;
	private int level;


	/// <summary>
	/// Edge length of one grid tile, fitted in valueinit so that liney rows plus their gaps fill
	/// Gsize.
	/// </summary>
	private float size;
	/// <summary>
	/// Pixel size of an answer slot, chosen from the grid size index.
	/// </summary>
	private float Vsize;
	private float Gsize;
	/// <summary>
	/// Delay between tile reveals, set in Start so that revealing all Anum tiles takes about 0.2
	/// seconds.
	/// </summary>
	private float t_jge = 0.2f;

	/// <summary>
	/// Number of interstitial ads still allowed on focus regain; it is reset to 2 after each
	/// in-place level change.
	/// </summary>
	public int Adtime = 2;

	/// <summary>
	/// Letter shown in each answer slot, indexed like Valueobj. A single space marks an empty slot,
	/// which Hint looks for.
	/// </summary>
	public string[] C_Value;
	public Text titleObj;
	public Text GuanTitleobj;
	public Image zhutiG;
	public GameObject finishPanl;
	public GameObject SuccessLizi;
	/// <summary>
	/// Grid shapes indexed by level: tens digit is the column count, units digit the row count. For
	/// example, 34 gives 3 columns and 4 rows, so 12 tiles.
	/// </summary>
	private int[] gs = new[] { 22, 33, 34, 44, 45, 55, 56, 66 };
	public ParticleSystem successobj;
	private Dictionary<string, string> flurrDic = new Dictionary<string, string>();

	private int Anum;
	private int l1_num;
	public choujiang chou;
	private bool choulf;
	public RatePanl rate;
	public GameObject GameC;
	public Chongzhi cz;


	/// <summary>
	/// Sibling index given to tiles of a found word so they draw above the other tiles while
	/// flying. It grows with every word found.
	/// </summary>
	private int SSIndex = 100;

	/// <summary>
	/// Grid indices (x + y * linex) of the tiles in the most recently found word, passed to
	/// ist.panduan to test whether the board is stuck.
	/// </summary>
	private List<int> ci = new List<int>();

	public Transform hintM;
	Vector3 hintMp;
	public Button hintbtn;
	public Transform pg;

	private string[] ConArr = { "Impressive!", "Yee-Haw!", "Outstanding!", "Tee-Rific!", "Super!", "Amazing!", "Nice Job!", "Remarkable!", "Well Done!", "Brilliant!", "Grade A!", "Splendid!", "Yippee!", "Phenomenal!", "Egg-Cellent!", "Jim Dandy!" };
	public Text con;

	public Image TreeImage;
	public Text precentnum;
	public Transform shuye;
	public Transform shupanl;
	public Text unlock;
	/// <summary>
	/// Score points gained the first time a level of each grid size is finished, indexed like gs.
	/// </summary>
	private int[] ltreenum = { 2, 4, 5, 6, 7, 8, 10, 12 };
	public Yindao yd;
	private Isstuck ist;

	private bool pagechage;

	public static bool jiepage = false;


	/// <summary>
	/// Set once a stuck board has been reported, so the report is not repeated until KeyRest
	/// rebuilds the board.
	/// </summary>
	private bool tishiflag;
	private int linex;
	private int liney;
	/// <summary>
	/// The answer-slot and tile arrays are sized from the grid shape here. The tile size itself is
	/// computed later in valueinit.
	/// </summary>
	void Start() {
		DialogAnimationTool.zhepanl = zhepanl;
		ShareClass.scen = "Game";
		RatePanl.single = rate;
		guan = Guanbtn.Gnum;
		level = Pagebtn.level;
		titleObj.text = ReadPuzzle.themes[guan / 5];
		GuanTitleobj.text = "LEVEL " + (guan % 5 + 1);
		zhutiG.sprite = Resources.Load<Sprite>("theme/" + (guan / 5).ToString());
		flurrDic.Add("Level" + (guan / 100), (guan + 1).ToString());
		ReadPuzzle.readGuan(guan);
		choulf = ReadPuzzle.ischoul(guan);
		word = ReadPuzzle.word.Split(',');
		linex = gs[level] / 10;
		liney = gs[level] % 10;
		ist = new Isstuck(level, linex, liney);
		Anum = liney * linex;
		t_jge = 0.2f / (Anum - 1);
		C_Value = new string[Anum];
		Valueobj = new ValueObj[Anum];
		keyobj = new Ablock[Anum];
		var rectSize = Gameimage.rect.size;
		// The smaller side of the board rect limits the grid size.
		Gsize = rectSize.x > rectSize.y ? rectSize.y : rectSize.x;
		AD.ad.gam = this;
		gameyd();
	}

	/// <summary>
	/// Showing an ad takes focus away, and the app regains focus when it closes. Pause marks that
	/// case so the next regain only clears the flag and shows no new ad.
	/// </summary>
	void OnApplicationFocus(bool isFocus) {
		if (isFocus) {
			if (ShareClass.Pause) {
				ShareClass.Pause = false;
				return;
			}

			if (Adtime > 0 && AD.ad.adshow(0)) {
				ShareClass.Pause = true;
				Adtime--;
			}

		}
	}

	/// <summary>
	/// Shows an interstitial after a win, except after levels 16, 26 and 36.
	/// </summary>
	private bool guangao() {
		if (guan != 16 && guan != 26 && guan != 36 && AD.ad.adshow(0)) {
			ShareClass.Pause = true;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Without the guide key, the tutorial runs instead of building the level. The level is not
	/// built here in that case.
	/// </summary>
	public void gameyd() {
		if (PlayerPrefs.HasKey("yingd")) {
			valueinit();
			// gameinit runs synchronously up to its first yield, so the first tile exists before
			// valueset runs.
			StartCoroutine(gameinit());
			valueset();
		}
		else {
			//FlurryAnalytics
			SingletonCrossSceneAutoCreate<FlurryAnalytics>.Instance.LogEvent("[Help]Guide");
			zhepanl.SetActive(true);
			yd.Gamec = this;
			yd.isstart = true;
			yd.zheplane = zhepanl;
			yd.sydao();
		}
	}

	public void ydbtn() {
		SingletonCrossSceneAutoCreate<FlurryAnalytics>.Instance.LogEvent("[Help]help");
		zhepanl.SetActive(true);
		yd.isstart = false;
		yd.zheplane = zhepanl;
		yd.sydao();
	}
	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Back();
		}

		// Whenever spePanl is hidden, schengbtn is forced visible again.
		if (!spePanl.activeSelf) {
			if (!schengbtn.activeSelf) {
				schengbtn.SetActive(true);
			}
		}
		if (Input.GetMouseButtonDown(0)) {
			Ablock.pressflag = true;
		}

		if (Input.GetMouseButtonUp(0)) {
			Ablock.pressflag = false;

			// Word checks only run after the grid finished its first build, because before that
			// Textstr and the tiles are incomplete, and not while a found word's tiles still leave
			// the board (startflag is false then), since Textstr still holds that word.
			if (initFinish && Ablock.startflag) {
				panduan();
			}
		}
	}

	/// <summary>
	/// Order matters here: slots are created and placed before the tile size is derived, and
	/// ValueReset does not depend on size.
	/// </summary>
	void valueinit() {
		if (level == 0) {
			Vsize = 70;
		}
		else if (level == 1) { Vsize = 60; }
		else if (level < 5) {
			Vsize = 50;
		}
		else {
			Vsize = 40;
		}

		//Generate the order of letterboxes
		ValueCreat();
		//Reset the location
		ValueReset();
		// Solves liney * size + (liney - 1) * size / 20 = Gsize. For example, with Gsize 600 and 4
		// rows, size = 12000 / 83, which is about 144.6.
		size = Gsize * 20f / ((21 * liney) - 1);
	}
	/// <summary>
	/// Creates Anum answer slots under GamePanel and hooks each slot's set and stop to the shared
	/// events. It is called once per scene, so valuenum ends equal to Anum.
	/// </summary>
	void ValueCreat() {
		for (int i = 0; i < Anum; i++) {
			Transform tf = Instantiate(ValueImage);
			tf.SetParent(GamePanel);
			tf.localScale = Vector3.one;
			ValueObj vo = tf.GetComponent<ValueObj>();

			vo.transform.localScale = new Vector3(Vsize / 128, Vsize / 128, 1);
			vo.num = i;
			setEvent += vo.set;
			stopEvent += vo.stop;
			Valueobj[valuenum] = vo;
			valuenum++;
		}
	}

	private int valuenum;

	/// <summary>
	/// Positions the answer slots. At grid size 0 there are four fixed slots. Otherwise the layout
	/// string from ReadPuzzle.pailie gives, for each row separated by ';', a cell count, a colon
	/// and a comma list of cell indices to leave empty. Filled slots are used in order.
	/// </summary>
	void ValueReset() {
		float _x;

		if (level == 0) {

			for (int i = 0; i < 4; i++) {
				_x = -150 + i * 100;
				Valueobj[i].Rt.anchoredPosition = new Vector2(_x, 104.5f);
			}

		}
		else {
			float _sx;
			// The layout table starts at level 10, so levels below 10 must use grid size 0.
			string layout = ReadPuzzle.pailie[guan - 10];
			if (level < 3) {
				string[] arr = layout.Split(':');
				int count = int.Parse(arr[0]);
				List<string> gaps = new List<string>(arr[1].Split(','));
				// Centers count cells with a pitch of 1.1 * Vsize. For example, with count 5 and
				// Vsize 60, the row is 324 wide and the cells sit at -132, -66, 0, 66 and 132.
				_sx = -(count * (Vsize * 1.1f) - 0.1f * Vsize) / 2 + 0.5f * Vsize;
				int slot = 0;
				for (int i = 0; i < count; i++) {

					// A gap index keeps its horizontal position empty but uses up no slot.
					if (gaps.Contains(i.ToString())) continue;
					_x = _sx + (i) * Vsize * 1.1f;
					Valueobj[slot].Rt.anchoredPosition = new Vector2(_x, 104.5f);
					slot++;
				}

			}
			else if (level < 6) {
				string[] line = layout.Split(';');
				int[] _yy = { 142, 67 };
				int slot = 0;
				for (int n = 0; n < 2; n++) {
					string[] arr = line[n].Split(':');
					int count = int.Parse(arr[0]);
					List<string> gaps = new List<string>(arr[1].Split(','));
					_sx = -(count * (Vsize * 1.1f) - 0.1f * Vsize) / 2 + 0.5f * Vsize;
					for (int i = 0; i < count; i++) {

						if (gaps.Contains(i.ToString())) continue;
						_x = _sx + (i) * Vsize * 1.1f;
						Valueobj[slot].Rt.anchoredPosition = new Vector2(_x, _yy[n]);
						slot++;
					}
				}


			}

			else {

				string[] line = layout.Split(';');
				int[] _yy = { 170, 120, 70 };
				int slot = 0;
				for (int n = 0; n < 3; n++) {
					string[] arr = line[n].Split(':');
					int count = int.Parse(arr[0]);
					List<string> gaps = new List<string>(arr[1].Split(','));
					// The three-row layout uses a fixed 44-unit pitch instead of Vsize.
					_sx = -(count * (44) - 4) / 2 + 20;
					for (int i = 0; i < count; i++) {

						if (gaps.Contains(i.ToString())) continue;
						_x = _sx + (i) * (44);
						Valueobj[slot].Rt.anchoredPosition = new Vector2(_x, _yy[n]);
						slot++;

					}
				}

			}

		}
		// Runs each slot's set handler after all slots are placed.
		setEvent();
	}

	/// <summary>
	/// True once the board is built. Word checks, Back, Hint and restart are ignored while it is
	/// false.
	/// </summary>
	private bool initFinish;
	//Key generation
	IEnumerator gameinit() {
		//Set up the editing process prohibited
		Ablock.startflag = false;
		ist.init();
		Dropevent = null;
		Ablock.AblocKs.Clear();
		linec = ReadPuzzle.linec.Split(',');
		Ablock.pressflag = false;
		for (int m = 0; m < liney; m++) {
			float _y = -0.5f * size - m / 20f * size - (m) * size;
			char[] _ch = linec[m].ToCharArray();
			for (int n = 0; n < linex; n++) {
				// Columns step by 1.05 * size like rows. The final term shifts the grid right by
				// half the width of the missing columns, so grids with fewer columns than rows
				// stay centered.
				float _x = 0.5f * size + n * size - 0.5f * Gsize + n / 20f * size + 0.5f * (liney - linex) * size;
				Transform tf = Instantiate(AblockTra);
				Ablock Ab = tf.GetComponent<Ablock>();
				tf.SetParent(GamePanel);
				Ab.Rt.anchoredPosition = new Vector2(_x, _y);
				Ab.Rt.sizeDelta = new Vector2(size, size);
				// Tiles start at zero scale and grow in one by one, t_jge apart.
				Ab.Rt.localScale = Vector3.zero;
				Ab.position = new Vector2(n, m);
				Ab.setValue(_ch[n]);
				Ab.B2d.size = new Vector2(0.7f * size, 0.7f * size);

				keyobj[m * linex + n] = Ab;
				//注册事件
				Dropevent += Ab.Drop;
				//DO动画
				Ab.transform.DOScale(Vector3.one, 0.2f);
				// Each tile's Drop handler is added to Dropevent at creation. zhengque removes it
				// once the tile is used, so a null Dropevent means every tile has been found.
				yield return new WaitForSeconds(t_jge);
			}

		}
		//Refresh the interface text
		genxingText();

		SingletonCrossSceneAutoCreate<FlurryAnalytics>.Instance.LogEventWithParameters("[Game]Played", flurrDic);
		initFinish = true;

		Ablock.startflag = true;
	}
	//After the end of a round，Re-initialize键盘块
	void KeyRest () {
		// Rebuilds the board for a restart or a new level by reusing the existing tile objects
		// instead of instantiating new ones. The tiles are hidden here and revealed by DoRest.
		Ablock.startflag = false;
		// DoRest is started by name, so an unfinished reveal from an earlier reset can be stopped
		// by name before a new one starts.
		StopCoroutine("DoRest");
		tishiflag = false;
		ist.init();
		Dropevent = null;
		Ablock.AblocKs.Clear();
		linec = ReadPuzzle.linec.Split(',');
		for (int m = 0; m < liney; m++) {
			float _y = -0.5f * size - m / 20f * size - (m) * size;
			char[] _ch = linec[m].ToCharArray();
			for (int n = 0; n < linex; n++) {
				float _x = 0.5f * size + n * size - 0.5f * Gsize + n / 20f * size + 0.5f * (liney - linex) * size;

				Ablock Ab = keyobj[n + m * linex];
				Ab.B2d.size = new Vector2(0.6f * size, 0.6f * size);
				Ab.Rt.anchoredPosition = new Vector2(_x, _y);
				Ab.Rt.sizeDelta = new Vector2(size, size);
				Ab.Rt.localScale = Vector3.zero;
				Ab.gameObject.SetActive(false);
				Ab.position = new Vector2(n, m);
				Ab.setValue(_ch[n]);
				Ab.finish = false;
				//Register the event
				Dropevent += Ab.Drop;
			}

		}
		//Refresh the interface text
		genxingText();
		SingletonCrossSceneAutoCreate<FlurryAnalytics>.Instance.LogEventWithParameters("[Game]Played", flurrDic);
		// initFinish becomes true before the reveal ends, but startflag stays false until DoRest
		// finishes, so no word check runs during the reveal.
		initFinish = true;
		StartCoroutine("DoRest");

	}


	/// <summary>
	/// Shows the tiles in grid order and re-enables input after the last one.
	/// </summary>
	IEnumerator DoRest () {

		for (int i = 0; i < Anum; i++) {
			Ablock Ab = keyobj[i];
			Ab.gameObject.SetActive(true);
			Ab.transform.DOScale(Vector3.one, 0.2f);
			yield return new WaitForSeconds(t_jge);
		}

		Ablock.startflag = true;
	}


	public void genxingText() {
		// Leaves Textstr unchanged while the overlay panel is shown.
		if (zhepanl.activeSelf) return;
		Textstr = string.Empty;
		for (int i = 0; i < Ablock.AblocKs.Count; i++) {
			Textstr += (Ablock.AblocKs[i].value);

		}
		xianshiText.text = Textstr;
	}
	/// <summary>
	/// String spelled by the currently selected path of tiles, in selection order.
	/// </summary>
	private string Textstr;

	/// <summary>
	/// Compares the selected string with each answer word. On a match, the letters go to that
	/// word's slot run. Otherwise the selected tiles shake and the selection is cleared.
	/// </summary>
	void panduan() {
		bool zq = false;
		int offset = 0;
		for (int i = 0; i < word.Length; i++) {
			string wc = word[i];
			if (wc == Textstr) {
				zq = true;
				ist.zqW(i);
				if (choulf)
					if (wc == ReadPuzzle.choudic[guan]) {
						chouflag = true;
					}
				zhengque(offset);
				break;
			} else {
				// Word lengths are summed for every earlier word, found or not, because each word
				// has a fixed slot run. At grid size 0 the offset stays 0.
				if (level != 0) {
					offset += wc.Length;
				}
			}
		}

		if (!zq) {
			//Create a shock
			for (int i = 0; i < Ablock.AblocKs.Count; i++) {
				//变成黑色
				Ablock.AblocKs[i].SetImage(0);
				Ablock.AblocKs[i].Dropnum = 0;
				Sequence sq = DOTween.Sequence();
				var aa = Ablock.AblocKs[i];
				// Blocks the tile for the 0.4 seconds the shake below lasts: two yoyo loops of two
				// 0.1-second rotations.
				aa.next = Time.time + 0.41f;
				sq.Append(aa.transform.DORotate(new Vector3(0f, 0f, -10), 0.1f));
				sq.Append(aa.transform.DORotate(new Vector3(0f, 0f, 10), 0.1f));
				sq.SetLoops(2, LoopType.Yoyo).OnComplete(
				() => { aa.transform.DORotate(Vector3.zero, 0.01f); });
			}
			Ablock.AblocKs.Clear();
			genxingText();
		}

	}
	//Empty variable,reset
	public void ClearandSet() {
		// Loads the level that guan now names, after Success has advanced it. The word list must
		// be refreshed before valueset fills the slots from it.
		ReadPuzzle.readGuan(guan);

		choulf = ReadPuzzle.ischoul(guan);
		setEvent();
		GuanTitleobj.text = "LEVEL " + (guan % 5 + 1);
		flurrDic["Level" + (guan / 100)] = (guan + 1).ToString();
		// At grid size 0 the four slot positions are fixed, so they are not recomputed.
		if (level != 0) {
			ValueReset();
		}

		KeyRest();
		word = ReadPuzzle.word.Split(',');
		valueset();


	}

	/// <summary>
	/// For the player's current unfinished level, restores letters saved by OnDestroy or starts
	/// with every slot blank. For an already finished level, every slot is filled with the answer
	/// letters in word order.
	/// </summary>
	void valueset() {
		if (guan == PlayerPrefs.GetInt("finishnum")) {
			if (PlayerPrefs.HasKey("levelbeif")) {
				string[] sd = PlayerPrefs.GetString("levelbeif").Split(',');
				for (int i = 0; i < Valueobj.Length; i++) {
					Valueobj[i].setvalue(sd[i]);
					C_Value[i] = sd[i];
				}
			}
			else {
				SingletonCrossSceneAutoCreate<FlurryAnalytics>.Instance.LogEventWithParameters("[Game]FirstPlay", flurrDic);
				for (int i = 0; i < Valueobj.Length; i++) {
					Valueobj[i].text.text = " ";
					C_Value[i] = (" ");
				}
			}
		}
		else {
			int kk = 0;
			for (var i = 0; i < word.Length; i++) {
				char[] _ch = word[i].ToCharArray();
				for (int j = 0; j < _ch.Length; j++) {
					Valueobj[kk].text.text = (_ch[j].ToString());
					C_Value[kk] = (_ch[j].ToString());
					kk++;
					// Stops once every slot is filled, even if the words hold more letters.
					if (kk == C_Value.Length) return;
				}

			}

		}

	}
	//Restart the level
	public void Reatset() {
		// Restarts the tile grid. Letters already placed in the answer slots are kept and shown
		// again from C_Value.
		if (!initFinish) return;
		choulf = ReadPuzzle.ischoul(guan);
		setEvent();
		cz.stopAct();
		PlaySound.Psound.playsound(0);
		KeyRest();
		for (int i = 0; i < C_Value.Length; i++) {
			Valueobj[i].setvalue(C_Value[i]);
		}
	}

	/// <summary>
	/// Sends the selected tiles to their answer slots and records their letters in C_Value.
	/// </summary>
	private void zhengque(int offset) {
		SSIndex++;
		Ablock.m_sflag = true;
		// The board takes no new path until zhengqxialuo has cleared this one.
		Ablock.startflag = false;
		ci.Clear();
		// For the lottery word, the wheel appears at the first selected tile, at a very small
		// scale, before chouj enlarges it.
		if (chouflag) {
			float st = 0.12239901876449585f;
			lunp.localScale = new Vector2(st, st);
			lunp.position = Ablock.AblocKs[0].transform.position;
			lunp.gameObject.SetActive(true);
		}
		for (int i = 0; i < Ablock.AblocKs.Count; i++) {
			// offset is the count of answer-slot letters before the matched word, so a word's
			// letters map to consecutive slots starting there. Example: with words "CAT,DOG" and
			// "DOG" found, offset is 3 and the letters fly to slots 3, 4 and 5.
			Vector3 pos = Valueobj[offset + i].Rt.position;
			Ablock Ab = Ablock.AblocKs[i];

			Ab.SetImage(0);
			Ab.transform.SetSiblingIndex(SSIndex);
			//Set animation
			Sequence sq = DOTween.Sequence();
			sq.Append(Ab.transform.DORotate(new Vector3(0, 0, 360), 0.5f, RotateMode.FastBeyond360).SetEase(Ease.OutSine));
			sq.Join(Ab.transform.DOMove(pos, 0.5f).SetEase(Ease.OutSine));
			// Scales the tile by Vsize / size so it lands at the size of an answer slot.
			sq.Join(Ab.transform.DOScale(new Vector3(Vsize / size, Vsize / size, 0), 0.5f).SetEase(Ease.OutSine));
			//kaip
			Ab.kaisLiz();
			ci.Add((int)(Ab.position.x + Ab.position.y * linex));
			C_Value[offset + i] = Ab.value.ToString();
			// Each tile's position is announced to every tile still registered before this tile
			// unregisters. After all tiles are found, Dropevent becomes null.
			Dropevent(Ab.position);
			Dropevent -= Ab.Drop;
			Ab.Dropnum = 0;

		}
		// The delay matches the 0.5-second flight, so the fall and next checks start after the
		// tiles land.
		Invoke("zhengqxialuo", 0.5f);
	}

	void zhengqxialuo() {
		Ablock.AblocKs.Clear();
		genxingText();
		Ablock.startflag = true;
		if (Ablock.Drops.Count > 0) {
			for (int i = 0; i < Ablock.Drops.Count; i++) {
				var A = Ablock.Drops[i];
				// Moves each falling tile down by its Dropnum rows. One row pitch is 1.05 * size,
				// the tile plus its gap.
				A.transform.DOLocalMoveY(-A.Dropnum * (1.05f * size), 0.5f).SetRelative();
				A.Dropend();
			}
			Ablock.Drops.Clear();
		}
		// After the lottery word, the slots' stop handlers run, the level is recorded under choujL
		// and the wheel starts half a second later. SPaction is not called on this path here.
		if (chouflag) {
			stopEvent();
			//抽奖过后清除当前链接记录
			PlayerPrefs.SetInt("choujL", guan);
			Invoke("chouj", 0.5f);
		} else {
			SPaction();
		}

	}

	/// <summary>
	/// Moves and scales the wheel to its display spot and starts the lottery, using the hint button
	/// position for its hposition.
	/// </summary>
	void chouj() {
		lunp.DOLocalMove(new Vector3(0f, 72f, 00f), 0.5f);
		lunp.DOScale(Vector3.one, 0.5f);
		chou.hposition = hintbtn.transform.position;
		chou.Doaction(true, 0);
	}

	public void SPaction() {
		chouflag = false;


		// A null Dropevent means every tile has been used, so the level is won. Clearing
		// initFinish blocks input during the one-second delay.
		if (Dropevent == null) {
			initFinish = false;
			Invoke("Success", 1);
		}
		else {
			if (guan > 9) {
				if (!tishiflag) {
					// From level 10 on, a stuck board reported by ist opens the cz panel once per
					// board build.
					if (!ist.panduan(ci)) {
						cz.StartAct();
						SingletonCrossSceneAutoCreate<FlurryAnalytics>.Instance.LogEventWithParameters("[Game]Stuck", flurrDic);
						tishiflag = true;
					}
				}
			}
		}
	}

	private int fen;
	private int addnum;
	/// <summary>
	/// Advances saved progress and score only on the first win of the player's current level.
	/// Replays give no points. The local fen keeps the score before the reward, so SuccessAction
	/// can count up from it.
	/// </summary>
	private void Success() {


		SingletonCrossSceneAutoCreate<FlurryAnalytics>.Instance.LogEventWithParameters("[Game]Win", flurrDic);
		int loc = PlayerPrefs.GetInt("finishnum");
		fen = PlayerPrefs.GetInt("fen");
		if (guan == loc) {
			RtUtil.level = guan;
			loc++;
			PlayerPrefs.SetInt("finishnum", loc);
			PlayerPrefs.DeleteKey("levelbeif");
			addnum = ltreenum[level];
			PlayerPrefs.SetInt("fen", fen + addnum);
			// Winning the fifth level of a group of five unlocks a new unit.
			if (guan % 5 == 4) {
				pagechage = true;
			}
			SingletonCrossSceneAutoCreate<FlurryAnalytics>.Instance.LogEventWithParameters("[Game]FirstWin", flurrDic);

		} else {
			addnum = 0;
		}


		guan++;
		StartCoroutine(SuccessAction());
	}

	/// <summary>
	/// Leaves for the level list only when the board is ready.
	/// </summary>
	public void Back() {
		if (initFinish) {
			PlaySound.Psound.playsound(0);
			ShareClass.scen = "Slect";
			SceneManager.LoadScene("GuanScene");
		}
	}
	//hint

	public void Hint() {
		// Spends a coin to reveal the first empty answer slot. With no coins, it opens the shop.
		// With no empty slot, it does nothing.
		if (!initFinish) return;
		PlaySound.Psound.playsound(0);
		if (PlayerPrefs.GetInt("Totalcoin") > 0) {
			int slot = -1;
			for (int i = 0; i < Anum; i++) {
				if (C_Value[i] == " ") {
					slot = i;
					break;
				}
			}
			if (slot != -1) {
				if (PlayerPrefs.GetInt("Totalcoin") == 1 && PlayerPrefs.GetInt("Nohins") == 0) {
					SingletonCrossSceneAutoCreate<FlurryAnalytics>.Instance.LogEventWithParameters("[Hint]firstZero", flurrDic);
				}
				StartCoroutine(hintmove(slot));
			}
		}
		else {
			sc.gameObject.SetActive(true);
			sc.Doaction(true);
		}
	}
	/// <summary>
	/// Reveals slot n by flying a hint marker from the hint button to the slot, then showing the
	/// letter.
	/// </summary>
	IEnumerator hintmove(int n) {
		Valueobj[n].text.color = new Color(1f, 1f, 1f, 0f);
		// Slot n holds letter n of all the answer words joined together, which matches the slot
		// runs used in zhengque.
		char[] _ch = string.Join(String.Empty, word).ToCharArray();
		C_Value[n] = _ch[n].ToString();
		jinbi.single.Setcoin(-1);
		SingletonCrossSceneAutoCreate<FlurryAnalytics>.Instance.LogEventWithParameters("[Game]Hint", flurrDic);

		Transform hm = Instantiate(hintM, hintbtn.transform, true);

		hm.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
		hintMp = hm.position;


		// The control point shares the button's x and the slot's y. The three lerps trace a
		// quadratic Bezier curve, which takes about half a second because time advances at twice
		// the frame time.
		Vector3 p = hintMp;
		Vector3 Vp = Valueobj[n].transform.position;
		p.y = Vp.y;
		float time = 0;
		while (true) {

			time += Time.deltaTime * 2;
			if (time > 1) {
				time = 1;
			}
			Vector3 pos1 = Vector3.Lerp(hintMp, p, time);
			Vector3 pos2 = Vector3.Lerp(p, Vp, time);
			hm.position = Vector3.Lerp(pos1, pos2, time);
			yield return null;
			// Time is clamped to exactly 1, so this test ends the loop on the frame where the
			// marker reaches the slot.
			if (time == 1) {
				Destroy(hm.gameObject);
				Valueobj[n].setvalue(C_Value[n]);
				Valueobj[n].text.DOFade(1f, 0.6f);
				Transform pgv = Instantiate(pg);
				pgv.parent = Valueobj[n].transform;
				pgv.position = Vp;
				pgv.localScale = Vector2.one;
				yield return new WaitForSeconds(0.6f);
				Destroy(pgv.gameObject);
				break;
			}
		}

	}

	/// <summary>
	/// Opens the shop. With add set, the shop's addflag is set first.
	/// </summary>
	public void shangcbtn(bool add) {
		if (add) {
			sc.addflag = true;
		}
		sc.gameObject.SetActive(true);
		sc.Doaction(true);
	}



	//成功以后动画表现

	public Transform lunp;

	/// <summary>
	/// Plays the win sequence: an optional ad, a random cheer, the tree gaining points, a possible
	/// stage change, then a scene change or the next level built in place.
	/// </summary>
	IEnumerator SuccessAction() {
		if (guangao()) {
			yield return new WaitForSeconds(0.2f);
		}
		finishPanl.SetActive(true);
		GameC.SetActive(false);
		// Seeding with the current second times 1111 makes the cheer depend only on the clock
		// second.
		int seed = DateTime.Now.Second * 1111;
		Random.InitState(seed);
		con.text = ConArr[Random.Range(0, ConArr.Length)];
		con.transform.DOScale(new Vector3(1.1f, 1.1f, 1f), 0.2f);
		yield return new WaitForSeconds(0.2f);
		con.transform.DOScale(Vector3.one, 0.1f);
		//变色动画
		PlaySound.Psound.playsound(3);
		yield return new WaitForSeconds(0.1f);


		//成功动画
		int su = 20;
		// Sprite names below stage 10 carry a leading zero, for example new2/shu04 for stage 4.
		string sustr = "new2/shu";
		int[] thresholds = new int[] { 2, 5, 10, 20, 35, 60, 100, 165, 270, 420, 640, 950, 1350, 1750, 2250, 2700, 3250, 3600, 10000 };
		// Finds the tree stage from the score: su is the index of the first threshold the score is
		// still below, plus one. Scores of 10000 or more keep su at 20, the last stage.
		for (int i = 0; i < 19; i++) {
			if (fen < thresholds[i]) {
				su = i + 1;
				if (su < 10) {
					sustr = "new2/shu0";
				}
				else {
					sustr = "new2/shu";
				}
				break;
			}
		}

		shupanl.gameObject.SetActive(true);
		TreeImage.sprite = Resources.Load<Sprite>(sustr + su);
		precentnum.text = fen.ToString();
		shupanl.DOLocalMoveY(-1000, 0.5f).From();

		yield return new WaitForSeconds(0.5f);
		successobj.Play();
		yield return new WaitForSeconds(0.5f);
		//shuye生成
		float _jt = 0.3f / (addnum - 1);
		int jiao = Random.Range(0, 360);
		for (int i = 0; i < addnum; i++) {
			// Each leaf starts 1000 units from (0, 123) at the current angle. The next angle turns
			// by 45 to 315 degrees, so consecutive leaves come from different directions.
			float y = (float)(Math.Sin((jiao / 180f) * Math.PI)) * 1000 + 123;
			float x = (float)(Math.Cos((jiao / 180f) * Math.PI)) * 1000;
			Transform sy = Instantiate(shuye);
			sy.SetParent(finishPanl.transform);
			sy.SetAsFirstSibling();
			sy.localScale = Vector2.one;
			sy.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
			Destroy(sy.gameObject, 0.5f);
			sy.DOLocalMove(new Vector3(0, 130, 0), 0.5f);
			// The tree squashes as the middle leaf and the last leaf arrive, 0.5 seconds after
			// each is launched.
			if (i == (addnum / 2) || i == (addnum - 1)) {

				TreeImage.transform.DOScale(new Vector3(1.1f, 0.95f, 1f), 0.1f).SetDelay(0.5f);
				TreeImage.transform.DOScale(new Vector3(0.95f, 1.1f, 1f), 0.1f).SetDelay(0.6f);
				TreeImage.transform.DOScale(Vector3.one, 0.05f).SetDelay(0.7f);
			}
			yield return new WaitForSeconds(_jt);
			jiao += Random.Range(45, 315);
		}
		yield return new WaitForSeconds(0.5f);
		//Fill in the shuzi
		float _ft = 0;
		// Counts the score up one point at a time over about 0.2 seconds, or skips counting when
		// no points were earned.
		if (addnum != 0) _ft = 0.2f / addnum;
		for (int i = 0; i < addnum; i++) {
			fen++;
			precentnum.text = fen.ToString();

			yield return new WaitForSeconds(_ft);
		}
		yield return new WaitForSeconds(0.5f);
		// The tree moves up one stage if the new score reaches the threshold that set the stage.
		// For example, a score of 18 gives stage 4 (threshold 20); with 4 points added it becomes
		// 22, so stage 5 is shown.
		if (su < 20 && fen >= thresholds[su - 1]) {
			SuccessLizi.SetActive(true);
			TreeImage.DOFade(0f, 1f);
			yield return new WaitForSeconds(1);
			if (su < 9) {
				TreeImage.sprite = Resources.Load<Sprite>("new2/shu0" + (su + 1));
			}
			else {
				TreeImage.sprite = Resources.Load<Sprite>("new2/shu" + (su + 1));
			}
			TreeImage.transform.DOScale(Vector3.zero, 1.5f).From();
			TreeImage.DOFade(1f, 1.5f);
			yield return new WaitForSeconds(1.5f);
			SuccessLizi.SetActive(false);
		}
		//集中通关，翻开新的页面
		if (guan % 5 == 0) {
			// guan was already advanced, so guan % 5 == 0 means a group of five was just finished.
			// Every fourth group, when _pnum % 4 == 0, leads to the page scene. C# keeps the sign
			// of the remainder, so for guan 5, _pnum is -1 and the level list loads.
			int _pnum = (guan / 5) - 2;
			if (pagechage) {
				unlock.gameObject.SetActive(true);
				unlock.transform.DOLocalMoveX(-1000f, 0.5f).From();
				if (_pnum % 4 == 0) {
					unlock.text = LevelPageControl.pagestr[(_pnum / 4) + 1] + " unit unlocked!";
				}
				else {
					unlock.text = ReadPuzzle.themes[guan / 5] + " unit unlocked!";
				}
				yield return new WaitForSeconds(1.5f);
				jiepage = true;
			}

			yield return new WaitForSeconds(0.5f);
			if (_pnum % 4 == 0) {
				SceneManager.LoadScene("LevelPageScene");
			}
			else {
				jiepage = false;
				SceneManager.LoadScene("GuanScene");
			}
			// The next level is built, and a due rating prompt shown, in the scene that loads next.
			yield break;

		}

		// Within a group, the next level is built in place on this scene.
		SuccessLizi.SetActive(false);
		shupanl.gameObject.SetActive(false);
		GameC.SetActive(true);
		finishPanl.SetActive(false);
		con.transform.localScale = Vector2.zero;
		ClearandSet();
		RtUtil.popupDialog();
		Adtime = 2;
	}

	void OnDestroy() {
		//Cache the current level if the player hasn't finish the level
		if (guan == PlayerPrefs.GetInt("finishnum") && !pagechage) {
			// Saves the answer slots as levelbeif while the current level is unfinished. After a
			// group-ending first win, guan already equals the new finishnum but C_Value still
			// holds the finished level, so pagechage prevents that save.
			PlayerPrefs.SetString("levelbeif", string.Join<string>(",", C_Value));
		}
	}



}
