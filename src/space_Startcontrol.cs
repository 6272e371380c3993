/*
 * Start scene controller. Awake registers the overlay and clears the current level before Start
 * runs the daily check, which needs ShareClass.zhepanl to be set. play opens the game scene, and
 * back or Escape goes to game selection.
 */
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.Purchasing;

using UnityEngine.SceneManagement;
using KHD;
using DG.Tweening;

using DeadMosquito.AndroidGoodies;



public class space_Startcontrol : MonoBehaviour {
	public  Image su;
	public  Image suying;
	public  GameObject zhepanl;
	public  Daily day;

	void Awake()
	{
		ShareClass.zhepanl=zhepanl;
		ShareClass.scen="spaceStart";
		ShareClass.guan=-1;
		// This is the same key as ShareClass.ISSPACE.
		PlayerPrefs.SetInt("isspace",1);
	}

	void Start()
	{
		PlayerPrefs.SetInt("OpenSpace",1);
		Sprite sp= (suye.Growsprite ());
		su.sprite=sp;
		suying.sprite=sp;
		day.isdadly();
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			backbtn();
		}
	}


	public void play()
	{
		PlaySound.Psound.playsound(0);
		SceneManager.LoadScene("Space_Game");
	}

	public void backbtn()
	{
		PlaySound.Psound.playsound(0);
		SceneManager.LoadScene("SlectGame");
	}

}
