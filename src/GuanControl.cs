/*
 * Builds the level-group list for the page chosen on the previous scene, using Pagebtn.pnum. Each
 * row is a Guanbtn. GuanControl subscribes to each row's zhangk event before calling set, so a row
 * that opens its level panel during set can already resize the grid. zhangkai then grows or
 * shrinks the content by 425 and slides the rows below. Start finally scrolls so the group
 * currently in progress is in view.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class GuanControl : MonoBehaviour {

	//下载进度条
	public RectTransform scroRt;   

	//滚动条
	public Transform grid;

	//关卡选择面板
	public Transform guanpanl;

	//左上方主题文字
	public Text title;

	private int gnum;//关卡序号
	private int guantotal;//关卡总数
	public GameObject spePanl;  //Special Panl
	public Shangcheng sc;
	public GameObject schengbtn;
	private Guanbtn[] guanarr;
	private int startpage=0;
	private int num=5;

	private RectTransform gridrec;
	public GameObject zhepanl;//遮盖面板
	public RectTransform tuibtn;   //推荐游戏按钮

	void Start () {
		ShareClass.scen="Theme";
		DialogAnimationTool.zhepanl=zhepanl;
		gridrec=grid.GetComponent<RectTransform> ();
		title.text=LevelPageControl.pagestr[Pagebtn.pnum];
		startpage = 0;
		// Page 0 holds 2 groups starting at group 0. Page p holds 4 groups starting at 2+(p-1)*4,
		// so page 3 shows groups 10–13.
		num = 2;
		if (Pagebtn.pnum > 0) {						
			num = 4;
			startpage = 2 + (Pagebtn.pnum - 1) * 4;
		}
		gridrec.sizeDelta = new Vector2 (800f,(20+178*num));
		guanarr = new Guanbtn[num];
		for (int i = 0; i < num; i++) {
			Transform o = Instantiate(guanpanl);
			o.SetParent (grid);
			o.localScale = Vector2.one;
			o.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0f,(-20-178*i));
			Guanbtn pn = o.GetComponent<Guanbtn> ();
			// Subscribing before set matters, because set raises zhangk when a row contains the
			// current level.
			pn.zhangk += zhangkai;
			guanarr[i] = pn;
		}
		for (int i = 0; i < num; i++) {
			guanarr [i].set (startpage+i);
		}
		// a is the index of the group in progress. For example, finishnum 37 gives group 7.
		int a = PlayerPrefs.GetInt ("finishnum")/5;
		int b;
		// Progress beyond this page expands the last row instead, and b becomes the row to scroll
		// to.
		if (a >= startpage+num) {
			guanarr [num - 1].zhankbtn ();
			b = num-1;
		} else {
			b=a-startpage;
		}
		float viewh= scroRt.rect.height;   //获取下载进度条长度
		// ch is the scrollable overflow, counting one expanded 425-unit panel. The scroll goes to
		// row b at 178 per row, capped at ch.
		float ch=178*num+425-viewh;
		if (ch > 0) {
			if(ch>b*178f){
				gridrec.anchoredPosition =new Vector2 (0f, b*178f); 
			}else{
				gridrec.anchoredPosition = new Vector2 (0f, ch); 
			}
		}
	}

	public void zhangkai(int n,bool isk){
		// la is the first row below the toggled one. Only those rows move: down 425 when
		// expanding, up 425 when collapsing.
		int la = n - startpage+1;
		int le = -425;
		if (isk == true) {
			le = 425;
		}
		Vector2 gs = gridrec.sizeDelta;
		gs.y += le;
		gridrec.sizeDelta = gs;
		for (int i =la;i< num;i++){
			guanarr [i].setposition (-le);
		}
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
		SceneManager.LoadScene ("LevelPageScene");
	}

	//进入商城
	public void Shangchengbtn(){
		PlaySound.Psound.playsound (0);
		sc.gameObject.SetActive (true);
		sc.Doaction(true);
	}
}
