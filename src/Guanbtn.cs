/*
 * Controls one row of five levels on the level-select scene. set locks the levels, marks them
 * finished, or highlights them from "finishnum". It opens the panel of the row that contains the
 * next unfinished level and raises zhangk so the owner can make room. zhankbtn toggles the panel
 * by hand and raises the same event. Guanselect stores the chosen level in the static Gnum for the
 * game scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class Guanbtn : MonoBehaviour {

	/// <summary>
	/// Global level index chosen here, num*5+n. For example, row 3, button 2 gives 17.
	/// </summary>
	public static int Gnum;

	//关卡名称
	public Text numtitle;
	//关卡编号
	public Text numtext;
	//关卡标志图片
	public Image biaozhi;

	public Sprite finishpic;

	private int num;
	public Button[] guanbtn;
	public Image[] suo;
	private bool iszk;
	public GameObject panl;
	public GameObject zhankgb;//展开按钮
	public GameObject zksuo;//展开按钮锁
	public Sprite dqsprite;//正在进行 贴图
	private Transform dangq;

	public delegate void zkHandler(int n,bool isk);
	public event zkHandler zhangk;
	public void set(int n){
		iszk=false;
		num=n;
		int fn=PlayerPrefs.GetInt ("finishnum");
		bool iszhankai=false;
		// Row n covers levels n*5 to n*5+4. It is only opened at all once finishnum has reached
		// its first level.
		if (n*5 <= fn) {        //这一组有完成关卡，则展开主题		
			iszhankai=true;
			zhankgb.GetComponent<Button> ().interactable=true;
			zhankgb.GetComponent<CanvasGroup> ().alpha=1;
			for (int i = 0; i < 5; i++) {
				// For example, finishnum 12 and row 2: levels 10 and 11 get finishpic, and level
				// 12 becomes the highlighted current level.
				if (i + n * 5 < fn) {
					suo [i].sprite = finishpic;
					guanbtn [i].interactable = true;
				} else if (i + n * 5 == fn) {
					suo [i].gameObject.SetActive (false);
					guanbtn [i].interactable = true;
					zhankgb.GetComponent<Image>().sprite=dqsprite;
					panl.SetActive(true);
					panl.transform.DOLocalMoveY(566f,0.3f).From().SetEase(Ease.OutBack);
					dangq=guanbtn[i].transform.Find("dangq");
					StartCoroutine(dangqmove());
					dangq.gameObject.SetActive(true);
					guanbtn[i].transform.Find("Text").GetComponent<Text>().color=new Color(1,213f/255f,0,1);
					// zhangk needs a subscriber before set reaches the current level. GuanControl
					// attaches one before calling set.
					zhangk(n,true);
					iszk=true;
					break;
				}
			}
		}
		if (iszhankai) {
			// a is the count of finished levels in this row. The label shows the next level as
			// a+1, for example 3/5 when a is 2. At 5 or more, the row shows the finished sprite
			// instead.
			int a = fn - n * 5;
			if (a >= 5) {
				zksuo.GetComponent<Image> ().sprite = finishpic;
				numtext.gameObject.SetActive (false);
				a = 5;
			} else {
				zksuo.SetActive (false);
				numtext.text = string.Format ("<color=#ffd500>{0}</color>/5",a+1);
				numtext.gameObject.SetActive (true);
			}
			zhankgb.GetComponent<Button> ().interactable=true;
			zhankgb.GetComponent<CanvasGroup> ().alpha=1;
		}
		numtitle.text=ReadPuzzle.themes [num];
		biaozhi.sprite=Resources.Load<Sprite>("theme/"+n.ToString());
	}

	IEnumerator dangqmove(){
		// Loops for the object's lifetime, replaying the 1.5 s slide every 1.8 s.
		while (true) {
			dangq.DOLocalMoveX (-426f, 1.5f).From ();
			yield return new WaitForSeconds (1.8f);
		}
	}

	public void zhankbtn(){
		PlaySound.Psound.playsound (0);
		iszk = !iszk;
		if (iszk == true) {
			panl.transform.DOLocalMoveY(566f,0.3f).From().SetEase(Ease.OutBack);
		}
		panl.SetActive (iszk);
		zhangk(num, iszk);
	}

	public void setposition(int length){
		Vector2 ps = GetComponent<RectTransform> ().anchoredPosition;
		// The Y offset is applied to the current anchored position, and the result is tweened over
		// 0.3 s.
		ps.y += length;
		transform.DOLocalMoveY(ps.y,0.3f).SetEase(Ease.OutBack);
	}

	public void Guanselect(int n){
		PlaySound.Psound.playsound (0);
		Gnum=num*5+n;
		SceneManager.LoadScene("GameScene");
	}
}
