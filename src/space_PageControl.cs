/*
 * Pack selection scene. Awake works out the pack reached and registers the overlay, and Start
 * scrolls to that pack's section. Escape or back returns to the start scene.
 */
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.Purchasing;

using UnityEngine.SceneManagement;

using KHD;
using DG.Tweening;

using DeadMosquito.AndroidGoodies;

public class space_PageControl : MonoBehaviour {
	public  GameObject zhepanl;
	public  RectTransform rectS;
	public  RectTransform cont;
	public  GameObject speobj;

	void Awake()
	{
		pagenum();
		ShareClass.zhepanl=zhepanl;
		ShareClass.scen="spacePage";
	}


	public static  void pagenum()
	{
		int n=PlayerPrefs.GetInt("space_finishnum");
		int p=0;
		if(n<10)
		{
		  p=n/5;

		}else if(n<20)
		{
			p=2;
		}else if(n<35)
		{
			p=3;
		}else
		{
		   // E.g. 60 finished levels give 4 + 25/20, which is pack 5.
		   p=4+(n-35)/20;
		}
		ShareClass.Pack=p;
	}



	void Start()
	{
		float Sh=rectS.rect.height;
		float y=20;
		scjinbi.single.gameObject.SetActive(false);
		if(ShareClass.Pack>1)
		{
				// This matches the pangePanl offsets: pack 7 gives 630 + 1050*1 = 1680, which is
				// section 2. The result is capped so the view stays inside 11120 units of content.
				y=630+1050*((ShareClass.Pack-2)/4);
		}
		if(y>(11120f-Sh))
		{
		  y=11120f-Sh;
		}
		cont.anchoredPosition=new Vector2(0,y);
	}

	void Update()
	{
		if(!speobj.activeSelf &&!   scjinbi.single.gameObject.activeSelf)
		{
			scjinbi.single.gameObject.SetActive(true);
		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			SceneManager.LoadScene("Space_Start");
		}
	}

	public void back()
	{
		PlaySound.Psound.playsound(0);
		SceneManager.LoadScene ("Space_Start");
	}
	
}
