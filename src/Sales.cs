using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class Sales : MonoBehaviour {

	public Text hints;
	public Text more;
	public Text Moneynow;
	public Text Moneylast;

	private string[] off=new string[]{"10%","20%","20%","25%"};
	private int[] hstr=new int[]{45,125,200,550};
	private float[] jstr=new float[]{3.49f,7.99f,11.99f,29.99f};
	private float[] jlstr=new float[]{3.99f,9.99f,14.99f,39.99f};
	public static bool salesflag;
	public float scal=1;

	private static int tier=0;
	// Use this for initialization
	void Start () {
		// A static tier keeps the tier chosen by random() across scene loads; the stored value is
		// read only while tier is 0.
		if (tier == 0) {
			tier = PlayerPrefs.GetInt ("sales");
		}
		Debug.Log (tier);
		// tier must be 1-4 here. A stored 0 (no random() yet) would index -1.
		string nowPrice=jstr[tier-1].ToString();
		string lastPrice=jlstr[tier-1].ToString();
		if(tier==1&&ReadPuzzle.isindia){
			nowPrice="1.99";
			lastPrice="2.99";
		}

		more.text=off[tier-1];
		hints.text="x "+hstr[tier-1].ToString();
		Moneynow.text=string.Format("Now Only  $<color=#FFFF33>{0}</color> !!",nowPrice);
		Moneylast.text="$"+lastPrice;
	}
	public static void random(){
		tier=UnityEngine.Random.Range(1,5);
		PlayerPrefs.SetInt ("sales", tier);
	}
	public void Doaction(bool n){
		if (n == true) {
			DialogAnimationTool.Show(transform,scal);
		} else {
			DialogAnimationTool.Hide(transform);
		}
	}

	//购买
	public void buy(){
		ShareClass.Pause = true;
		// Product IDs 6-9 match the four tiers, as in Offsales.
		int n=tier+5;
		PlaySound.Psound.playsound (0);
		UnityInAppsIntegration.Appcoin = hstr [tier - 1];
		UnityInAppsIntegration.THIS.BuyProductID(n);
		StartCoroutine (ator());
	}

	//返回上一层
	public void back(){
		PlaySound.Psound.playsound (0);
		StartCoroutine (ator());
	}

	IEnumerator ator(){
		Doaction(false);
		yield return new WaitForSeconds (0.3f);
		// Clears the special-panel flag after the hide animation's 0.3s.
		SpecialPanl.Spflag=false;
	}
}
