/*
 * Fills the scrolling page list with 25 Pagebtn rows, 170 units apart, and scrolls to the page
 * holding the player's progress. Rows from that page onward appear one frame apart with a small
 * bounce. Each row decides its own lock state in Pagebtn.set, and a click carries its page to the
 * next scene through Pagebtn's static fields.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class LevelPageControl : MonoBehaviour {

	//下载进度条
	public RectTransform scroRt;   

	//滚动条
	public Transform grid;

	//每一页关卡选择面板
	public Transform pagetran;

	//每一页关卡选择面板颜色贴图
	public Sprite[] yansebj;

	public GameObject spePanl;  //Special Panl
	public GameObject schengbtn; 

	//遮盖面板
	public GameObject zhepanl;
	public Shangcheng sc;

	//第几页关卡
	public static string[] pagestr = new string[]{"Baby","Child","Preschooler","Pupil","Junior","Teen","Youth","Rookie",
		"Layman","Trainee","Professional","Proficient","Expert","Fanatic","Ace","Master","Star","Champion","Giant","Legend",
		"Podigy","Savant","Genius","Virtuoso","Immortal"};

	public RectTransform tuibtn;   //推荐游戏按钮

	/// <summary>
	/// This page index is separate from the static Pagebtn.pnum.
	/// </summary>
	private int pnum;
	private int n;
	// Use this for initialization
	void Start () {
		DialogAnimationTool.zhepanl=zhepanl;
		ShareClass.scen="Pack";
		float viewH= scroRt.rect.height;   //获取下载进度条长度
		// 4250 is 25 rows at 170 each, so ch is the largest scroll offset.
		float ch=4250-viewH;
		float y = 0f;
		int fn=PlayerPrefs.GetInt ("finishnum")/5;
		if (fn >= 2) {
			// Page 0 holds groups 0–1, and later pages hold 4 groups each. For example, fn 7 gives
			// 1+5/4 = page 2.
			pnum=1 + (fn - 2) / 4;
		}
		y= pnum * 170;
		if (y > ch) {
			y = ch;
			// When capped, pnum becomes the last page reachable at the top, so the bounce starts
			// from there.
			pnum = (int)ch / 170;
		}
		grid.GetComponent<RectTransform> ().anchoredPosition=new Vector2(0f,y);
		StartCoroutine(moveactor ());
	}
	//效果器
	IEnumerator moveactor(){
		float b = 20f;
		// One frame passes before the rows are built.
		yield return null;
		for (int i = 0; i < 25; i++) {
			Transform o =Instantiate(pagetran);
			o.SetParent (grid);
			o.localScale = Vector2.one;
			o.GetComponent<RectTransform>().anchoredPosition=new Vector2(0f,-b);
			Pagebtn pn = o.GetComponent<Pagebtn> ();
			// Row artwork cycles through g1 to g10.
			pn.neir.sprite =Resources.Load<Sprite>("new/g"+(i%10+1).ToString());
			pn.neitext.text=(i+1).ToString();
			pn.pagetext.text = pagestr [i];
			pn.set (i);
			b += 170f;
			// Rows before pnum appear at once, without the bounce.
			if(i>=pnum){
				yield return null;
				StartCoroutine(bianxing(o));
			}
		}
	}

	IEnumerator bianxing(Transform tran){
		float f = tran.localPosition.y;
		// Moves up 10, down to 5 below the start, then back, over 0.6 s.
		tran.DOLocalMoveY (f + 10f, 0.2f);
		yield return new WaitForSeconds (0.2f);
		tran.DOLocalMoveY (f - 5f, 0.2f);
		yield return new WaitForSeconds (0.2f);
		tran.DOLocalMoveY (f, 0.2f);		
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			back ();
		}
		if (spePanl.activeSelf == false && schengbtn.activeSelf == false) {
			schengbtn.SetActive (true);
		}
	}

	//返回上一层
	public void back(){
		PlaySound.Psound.playsound (0);
		SceneManager.LoadScene ("StartScene");
	}

	//进入商城
	public void Shangchengbtn(){
		PlaySound.Psound.playsound (0);
		sc.gameObject.SetActive (true);
		sc.Doaction(true);
	}
}
