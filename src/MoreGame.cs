/*
 * Slides the more-games panel out and opens a store page for one of four fixed package ids.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using TORVONO;
using DeadMosquito.AndroidGoodies;

public class MoreGame : MonoBehaviour {

	//遮盖面板
	public GameObject zhengPanel;

	//更多游戏接口
	private string[] games=new string[]{
		"com.wea.climate.clock.widget",  //图片编辑器 
		"com.seaworldgame.klondike.solitaire",  //单人接龙
		"com.shoreline.game.spider.solitaire",  //蜘蛛接龙
		"com.bubbleshooter.match.witch.pet.shoot"  //泡泡射击
	};

	public void back(){
		PlaySound.Psound.playsound (0);
		StartCoroutine (move());
	}

	IEnumerator move(){
		RectTransform rt = transform.GetComponent<RectTransform> ();
		Vector2 po = rt.anchoredPosition;
		// The slide runs for 0.5 s before the panel and the cover are hidden. The saved anchored
		// position is then restored, so the next show starts in place.
		transform.DOLocalMoveX (1200f, 0.5f);
		yield return new WaitForSeconds (0.5f);   
		zhengPanel.SetActive (false);
		gameObject.SetActive (false);
		rt.anchoredPosition = po;
	}

	//进入商店
	public void gamebtn(int n){
		FlurryAnalytics.Instance.LogEvent ("[More Game]"+n);
		PlaySound.Psound.playsound (0);
		// Opens the Play Store app link when "com.android.vending" is installed, otherwise the web
		// page. n must be 0–3.
		if (AndroidUtils.IsPackageInstalled ("com.android.vending")) {
			Application.OpenURL ("market://details?id="+games[n]);
		} else {
			Application.OpenURL ("http://play.google.com/store/apps/details?id="+games[n]);
		}
	}

}
