/*
 * One row of the page list. set works out the grid label and the lock state of page num from
 * "finishnum". button copies the page and its level into static fields and opens the level-group
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Pagebtn : MonoBehaviour {

	public static Sprite yanse;//界面底色
	public Image neir;
	public Text neitext;
	public Text pagetext;
	public Text leveltext;
	public Image suo;
	public static int pnum; //页数 
	public static int level; //排列水平
	private int _level;
	private int _pnum;

	public Sprite[] sp;  //0-解锁；1-未解锁；

	public Transform jieobj;

	public string[] line=new string[]{
		"2X2",
		"3X3",
		"3X4",
		"4X4",
		"4X5",
		"5X5",
		"5X6",
		"6X6"
	};
	public void set(int num){
		_pnum = num;
		// j is the group count that completes this page. Page 2 holds groups 6–9, so j is 10.
		int j = num * 4 + 2;
		// Pages map to grid sizes in bands. For example, page 8 gives index 3, "4X4".
		if (num == 0) {
			_level = 0;
		} else if (num < 5) {
			_level = 1;
		} else if (num < 7) {
			_level = 2;
		} else if (num < 11) {
			_level = 3;
		} else if (num < 14) {
			_level = 4;
		} else if (num < 18) {
			_level = 5;
		} else if (num < 22) {
			_level = 6;
		} else {
			_level = 7; 
		}
		int fn = PlayerPrefs.GetInt ("finishnum") / 5;
		leveltext.text = line [_level];
		// Pages whose groups are all done unlock. A page is current while fn is within 4 groups
		// below j. Page 0 is current until 2 groups are done.
		if (j <= fn) {  //小于完成数 解锁
			suo.sprite = sp [0];
		} else if (j <= fn + 4) {  //正在解锁
			suo.sprite = sp [1];
			transform.GetComponent<Image>().sprite=Resources.Load<Sprite>("new2/dangq");
			// jiepage is used once: the first current page to see it clears it and adds the jieobj
			// effect.
			if(GameControl.jiepage==true){
				GameControl.jiepage=false;
				Transform me = Instantiate (jieobj,transform,true);
				me.localScale=Vector3.one;
				me.GetComponent<RectTransform> ().anchoredPosition=Vector2.zero;
			}
		} else {  //未解锁
			gameObject.GetComponent<Button>().interactable=false;
			transform.GetComponent<CanvasGroup>().alpha=0.5f;
		} 
	}

	public void button(){
		pnum = _pnum;
		level = _level;
		PlaySound.Psound.playsound (0);
		SceneManager.LoadScene ("GuanScene");
	}
}
