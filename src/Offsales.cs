/*
 * Shows a discount offer with one of four random tiers, taken from parallel arrays for label, hint
 * count, price and old price. buy starts the in-app purchase for product tier+5. Both buy and back
 * scale the panel away and, after 0.3 s, hide it, clear the game cover, and call SPaction and
 * RtUtil.popupDialog.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using TORVONO;

public class Offsales : MonoBehaviour {

	private int num;
	public Text hint;
	public Text more;
	public Text MoneyNow;
	public Text MoneyLast;

	public GameObject choujian;

	private string[] off=new string[]{"10%","20%","20%","25%"};
	private int[] hstr=new int[]{45,125,200,550};
	private float[] jstr=new float[]{3.49f,7.99f,11.99f,29.99f};
	private float[] jlstr=new float[]{3.99f,9.99f,14.99f,39.99f};

	public GameControl game;

	public void action(){
		gameObject.SetActive (true);
		// The integer Range excludes its upper bound, so num is 1–4 and each array is read at
		// num-1.
		num=UnityEngine.Random.Range(1,5);
		string price=jstr[num-1].ToString();
		string oldPrice=jlstr[num-1].ToString();
		// Tier 1 shows 1.99 and 2.99 when ReadPuzzle.isindia is set.
		if(num==1&&ReadPuzzle.isindia){
			price="1.99";
			oldPrice="2.99";
		}

		hint.text="x "+hstr[num-1].ToString();
		more.text=off[num-1];
		MoneyNow.text=string.Format("Now Only  $<color=#FFFF33>{0}</color> !!",price);
		MoneyLast.text="$"+oldPrice;
		StartCoroutine (ks ());
	}

	IEnumerator ks(){
		yield return new WaitForSeconds (0.3f);
		Doaction (true);
	}

	public void Doaction(bool n){
		if (n == true) {
			transform.DOScale (Vector3.one, 0.3f);
		} else {
			transform.DOScale (Vector3.zero, 0.3f);
		}
	}

	//购买
	public void buy(){
		// Tiers 1–4 map to product ids 6–9. Appcoin is set before the purchase call.
		int productId=num+5;
		PlaySound.Psound.playsound (0);
		UnityInAppsIntegration.Appcoin = hstr [num - 1];
		UnityInAppsIntegration.THIS.BuyProductID(productId);
		StartCoroutine (ator());
	}

	//返回上一层
	public void back(){
		PlaySound.Psound.playsound (0);
		StartCoroutine (ator());
	}

	IEnumerator ator(){
		Doaction(false);
		// The 0.3 s wait matches the scale-down tween before the panel is deactivated.
		yield return new WaitForSeconds (0.3f);
		gameObject.SetActive (false);
		choujian.SetActive (false);
		game.zhepanl.SetActive (false);
		game.SPaction();
		RtUtil.popupDialog ();
	}

}
