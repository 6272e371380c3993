/*
 * Prepares the saved game state in PlayerPrefs when this component wakes. Missing "Totalcoin"
 * triggers the first-run defaults, and missing "space_coin" triggers the space-mode defaults. A
 * stored "banben" other than 4.241f resets a few space-mode keys. On Android, the first run also
 * copies values from the app's SharedPreferences table "award_point_table" into PlayerPrefs.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using DG.Tweening;
using TORVONO;
using UnityEngine.UI;
using DeadMosquito.AndroidGoodies;

public class GameData : MonoBehaviour {

	//判断是否初次使用，并进行初始化
	void Awake () {
		// Keyed on "Totalcoin" only, so the defaults are written once and never overwrite
		// progress. Save flushes them straight away.
		if(!PlayerPrefs.HasKey("Totalcoin")){
			init();
			PlayerPrefs.Save();
		}
		if(!PlayerPrefs.HasKey("space_coin")){
			spaceinit();
		}
		// On a fresh install this block also runs, because "banben" is absent. "space_finishnum"
		// was just set to 0 by spaceinit, so the key deleted is "Ew0".
		if(!PlayerPrefs.HasKey("banben") || PlayerPrefs.GetFloat("banben") !=4.241f){
			//升级
			PlayerPrefs.SetFloat("banben",4.241f);
			PlayerPrefs.SetInt("isspace",0);
			PlayerPrefs.DeleteKey("FinishWord");
			PlayerPrefs.DeleteKey("Ew"+PlayerPrefs.GetInt("space_finishnum"));
		}
	}

	private void getOldVersionHintCount(){
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");  
		AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		// Reads the Android SharedPreferences file "award_point_table" in private mode (0) through
		// the current Unity activity.
		AndroidJavaObject sp = activity.Call<AndroidJavaObject>("getSharedPreferences","award_point_table",0);
		int n=sp.Call<int>("getInt","ap",0);
		// A stored 0 or a missing "ap" both become 8 coins.
		if(n==0){
			n=8;
		}
		PlayerPrefs.SetInt("Totalcoin",n);
		bool ispayoff=sp.Call<bool>("getBoolean","purchaseHint",false);
		// "hsales" is reset to 0 first and becomes 2 only when "purchaseHint" is true.
		PlayerPrefs.SetInt ("hsales", 0);
		if (ispayoff) {
			PlayerPrefs.SetInt ("hsales", 2);
		}
		if(sp.Call<bool>("getBoolean","adblk2",false)){
			PlayerPrefs.SetInt("rted",1);
		}
	}

	void init(){
		PlayerPrefs.SetInt ("Sound", 1);  //判断音乐是否开启（1为开启，0为关闭）
		PlayerPrefs.SetInt ("finishnum", 0);  //完成的关数
		PlayerPrefs.SetInt ("fen", 0);  //关卡分数
		PlayerPrefs.SetInt ("choujL",-1);    //抽奖最后一次关卡
		PlayerPrefs.SetFloat ("lbanben", 4.24f);
		PlayerPrefs.SetInt ("Tosc",0);   //是否自动弹出市场评论

		//安卓版
		PlayerPrefs.SetString ("anzhuandate", DateTime.Now.ToShortDateString());   //记录安装时间
		PlayerPrefs.SetInt ("Nohins",0);   //正常使用提示“+1”产生次数
		PlayerPrefs.SetInt ("rateSnum",0);
		// The first run ends with "Totalcoin" written on every platform; Android's import below
		// sets it again.
		PlayerPrefs.SetInt ("Totalcoin", 0);
		// Off Android the method stops here, so "Totalcoin" stays 0 and no Java calls are made.
		if (ShareClass.IfNotAndroid () == true) {
			Debug.Log ("Not Android");
			return;
		}
		getOldVersionHintCount ();
	}
		
	void spaceinit(){
		PlayerPrefs.SetInt ("space_finishnum", 0);  //空间完成关数
		PlayerPrefs.SetInt ("space_nowL", 0);  //空间当前层
		PlayerPrefs.SetInt ("space_spel",-1);  //空间特殊关卡
		PlayerPrefs.SetInt ("space_coin", 200);  //空间金币数
		PlayerPrefs.SetInt ("space_RateL", 0);  //空间完成五关次数
	}

}
