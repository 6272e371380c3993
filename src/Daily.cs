/*
 * Runs a daily bonus slot. isdadly shows the panel at most once per calendar day. spin draws a
 * weighted coin amount, rolls one coroutine per digit reel and closes the panel after the slowest
 * reel has stopped.
 */
using System;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using KHD;
using DG.Tweening;
using DeadMosquito.AndroidGoodies;
using System.Collections.Generic;




public class Daily : MonoBehaviour {

	public RectTransform[] btn;
	public Text[] text;
    

	public Button spinbtn;
	public GameObject guanbtn;
	
	
	public void isdadly()
	{
		bool show=false;
		if(!PlayerPrefs.HasKey("Space_date"))
		{
			PlayerPrefs.SetString ("Space_date" ,DateTime.Now.ToShortDateString ());
			show=true;
		}else
		{
			string today=System.DateTime.Now.ToShortDateString ();
			DateTime last=Convert.ToDateTime(PlayerPrefs.GetString("Space_date"));
			DateTime now=Convert.ToDateTime(today);
			
			TimeSpan sp=now-last;
			// Days>0 needs at least one whole calendar day since the stored date, so a clock set
			// backwards keeps the panel hidden.
			if(sp.Days>0) //当天开一次
			{
				PlayerPrefs.SetString("Space_date",today);
				show=true;	
			}else
			{
				show=false;
			}		

			
		}
		
		if (show) 
		{

			ShareClass.zhepanl.SetActive(true);
			this.gameObject.SetActive(true);
			transform.DOLocalMoveY(1500,0.3f).From().SetEase(Ease.OutBack);
		}
		
	}

	/// <summary>
	/// 70% of draws give 75-80, 20% give 81-90, 8% give 91-100 and 2% give 101-120.
	/// </summary>
	private int gailv()
	{
		int n=UnityEngine.Random.Range(0,100);
	
		if(n<70) //70%
		{
			return 75+UnityEngine.Random.Range(0,6);
		}
		
		if(n<90) // 20%
		{   
			return 81+UnityEngine.Random.Range(0,10);
		}

		
		if(n<98)  //8%
		{
			return 91+UnityEngine.Random.Range(0,10);
		}

		return 101+UnityEngine.Random.Range(0,20) ; //2%
	}
	
	public void spin()
	{
		PlaySound.Psound.playsound(0);//播放声音

		int n=gailv();
		Debug.LogError(n);
		// Each reel gets one digit, e.g. 87 gives 0, 8 and 7, and 120 gives 1, 2 and 0.
		StartCoroutine(zhunandong(0,n/100));
		int t=n%100;
		
		StartCoroutine(zhunandong(1,t/10));
		
		StartCoroutine(zhunandong(2,t%10));
		
		scjinbi.single.addcoin(n,transform,4);
		
		spinbtn.interactable=false;
		
		// Reel 2 runs 25 steps of 0.1 s and five of 0.15 to 0.35 s, 3.75 s in all, so this fires
		// after every reel has stopped.
		Invoke("guanbi",(5.5f));
		dailyjibi.dong();

		guanbtn.SetActive(false);
	}
	
	private void guanbi()
	{
		transform.DOLocalMoveY(-1500f,0.3f).OnComplete(
			()=>
			{
				ShareClass.zhepanl.SetActive(false);
				this.gameObject.SetActive(false);
			
			});
	}

	public void guan()
	{
		PlaySound.Psound.playsound(0);
		guanbi();
	}

	/// <summary>
	/// Reel n scrolls d=20+5n steps, slowing in the last five, and lands on digit at the final step.
	/// </summary>
	private IEnumerator zhunandong(int n,int digit)
	{
		int i=0;
		int x=240*(n-1);
		int z=randif(0);
		text[n+3].text=z.ToString();
		int d=20+5*n;
		float t=0.1f;
		
		while(true)
		{
			
			// Each step slides the shown strip btn[n] down one cell while btn[n+3] comes in from
			// above. Both are then snapped back and text[n] takes the incoming digit, so the view
			// does not jump.
			btn[n].DOLocalMoveY(-240f,t).SetEase(Ease.Linear);
			
			btn[n+3].DOLocalMoveY(0f,t).SetEase(Ease.Linear);
			yield return new WaitForSeconds(t);
			i++;
			
			if(i==d)
			{
				break;
			}
			
			
			btn[n].anchoredPosition=new Vector2(x,0);
			btn[n+3].anchoredPosition=new Vector2(x,+240);
			
			text[n].text=z.ToString();
			
			
			
			// Steps d-5 to d-1 each add 0.05 s, easing the reel to a stop at 0.35 s per step.
			if(i> d-6)
			{   
				t=t+0.05f;
			}
			
			if(i==d-1)
			{
				z=digit;
			}else
			{
				z=randif(z);
			}
			text[n+3].text=z.ToString();
			
			
		}
		
	}
	
	/// <summary>
	/// Draws a digit 0-9 other than n, so successive cells always change.
	/// </summary>
	private int randif(int n)
	{
		while(true)
		{
			int a=UnityEngine.Random.Range(0,10);
			if(a!=n)
			{
				return a;
			}
		}
	}





}
