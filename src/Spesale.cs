/*
 * Special sale panel. open scales it up over the shared overlay and logs an analytics event tagged
 * with the current scene. guan closes it, and buy starts a purchase before closing.
 */
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using KHD;
using DG.Tweening;
using DeadMosquito.AndroidGoodies;


public class Spesale : MonoBehaviour {
	public  static bool speflag=false;

	public  void buy()
	{
		// Both statics are set before BuyProductID(10) is called; this class never clears speflag.
		speflag=true;
		UnityInAppsIntegration.Appcoin=1000;
		PlaySound.Psound.playsound(0);
		UnityInAppsIntegration.THIS.BuyProductID(10);
		transform.DOScale(0f,.3f).OnComplete(()=>
		                                     {
			                                     this.gameObject.SetActive(false);
			                                     ShareClass.zhepanl.SetActive(false);
	
		                                 });
	}

	public  void guan()
	{
		PlaySound.Psound.playsound(0);
		transform.DOScale(0f,.3f). OnComplete(()=>
		                                      {
			                                      this.gameObject.SetActive(false);
			                                      ShareClass.zhepanl.SetActive(false);
			
		                                  }
		                                  );
	}
	public  void open()
	{
		PlaySound.Psound.playsound(0);
		ShareClass.zhepanl.SetActive(true);
		this.gameObject.SetActive(true);
		transform.DOScale(1f,.3f);
		FlurryAnalytics.Instance.LogEvent ("[special]"+ShareClass.scen);
	}

	

}
