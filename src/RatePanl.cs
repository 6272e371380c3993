/*
 * Rating dialog reached through the static single. rate and the three answer buttons show or hide
 * the dialog together with its cover panel.
 */
using UnityEngine;
using UnityEngine.UI;
using TORVONO;

public class RatePanl : MonoBehaviour {
	public Text Content;
	public GameObject suggestions;
	public bool normalflag=false;
	public static RatePanl single;

	//遮盖面板
	public GameObject zhepanl;

	void Start () {
		single = this;  //启用单例子
	}

	public void rate(){
		gameObject.SetActive (true);
		zhepanl.SetActive (true);
	}

	public void nexttime(){
		gameObject.SetActive (false);
		zhepanl.SetActive (false);
	}

	public void nice(){
		// The logged event name depends on jinbi.isSerch and normalflag. Normal levels add
		// RtUtil.level+1.
		if (jinbi.isSerch) {
			string s="serchSpeciad";
			if(normalflag){
				s="searchNormal";
			}
			FlurryAnalytics.Instance.LogEvent ("[RT-2]RatePanl-"+s);
		} else {
			string s="Speciad37";
			if(normalflag){
				s="Normal"+(RtUtil.level+1);
			}
			FlurryAnalytics.Instance.LogEvent ("[RT-2]RatePanl-"+s);
		}
		// RtUtil.rtUs receives normalflag before the dialog closes.
		RtUtil.rtUs (normalflag);
		gameObject.SetActive (false);
		zhepanl.SetActive (false);
	}

	public void sugggestions(){
		RtUtil.mailUs ();
		gameObject.SetActive (false);
		zhepanl.SetActive (false);
	}

}
