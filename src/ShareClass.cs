using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.Purchasing;


using UnityEngine.SceneManagement;
using KHD;
using DG.Tweening;

using DeadMosquito.AndroidGoodies;

public class ShareClass 
{
	public const string SPACE_FINISHNUM = "space_finishnum"; 
	public const string SPACE_NOWL = "space_nowL";
	public const string SPACE_SPEL = "space_spel";
	public const string SPACE_CPIN = "space_coin";
	/// <summary>
	/// The space rate l.
	/// </summary>
	public const string SPACE_REATL = "space_RateL";
	/// <summary>
	/// The nohints.
	/// </summary>
	public const string NOHINTS = "Nohins";
	public const string ISSPACE = "isspace";
	/// <summary>
	/// 游戏是否暂停
	/// </summary>
	public  static  bool Pause;

	public static  GameObject zhepanl;

	public static string scen;
	/// <summary>
	/// Pack index from the finished level count
	/// </summary>
	public  static int Pack=0;
	/// <summary>
	/// whether the extra words panel is open
	/// </summary>
	public  static bool Epanlf=false;

	/// <summary>
	/// Marks the game as rated before opening the store, so the rate prompt never shows again.
	/// </summary>
	public static void  rate()
	{
		PlaySound.Psound.playsound(0);//播放声音
		PlayerPrefs.SetInt("rted",1);
		// Uses the market scheme when the Play Store package exists, otherwise the web page.
		if ( AndroidUtils.IsPackageInstalled("com.android.vending") )
		{
			Application.OpenURL( "market://details?id=" + "com.crazy.letter.wordsearch"); 
		}
		else
		{
			Application.OpenURL("http://play.google.com/store/apps/details?id=" + "com.crazy.letter.wordsearch"); 
		}
	}



	public static void Email()
	{
		PlaySound.Psound.playsound(0);//播放声音
		AndroidShare.SendEmail(new string[]{"support@mail.example"}, "Game Support", "Edit Your Suggestion", true, "Send mail..."); 	
	}
	
	
	/// <summary>
	/// Returns true off Android, so callers can bail out before Android-only calls.
	/// </summary>
	public static bool IfNotAndroid()
	{
		bool isAndroid = Application.platform == RuntimePlatform.Android;
		if (!isAndroid) {
			Debug.LogWarning ("You must run the demo on Android device or emulator to work");
		}
		return !isAndroid;
	}

	/// <summary>
	/// current guan
	/// </summary>
	public static int guan=-1;//当前关 场景传值

}
