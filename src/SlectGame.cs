/*
 * Drives the game-select menu. Start hides woodObj and lifts the space and search buttons when the
 * stored "lbanben" value is at least 4.14. Each game button plays sound 0, sets AD.ad.gameid (0
 * woods, 1 space, 2 search) and loads its scene. Escape opens the quit panel over the shared
 * overlay, and quitNo closes both again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class SlectGame : MonoBehaviour
{
	public GameObject zhengPanl;
	public GameObject Quitpanl;
	public GameObject woodObj;
	public RectTransform spacetran;
	public RectTransform serchtran;
	void Start()
	{
		// Hands the overlay to DialogAnimationTool's static field before any dialog uses it.
		DialogAnimationTool.zhepanl = zhengPanl;
		PlayerPrefs.SetInt("isspace", 0);
		if (PlayerPrefs.GetFloat("lbanben") >= 4.14f)
		{
			woodObj.SetActive(false);
			spacetran.anchoredPosition = new Vector2(0, 665);
			serchtran.anchoredPosition = new Vector2(0, 370);
		}
	}
	
	public void Space()
	{
		PlaySound.Psound.playsound(0);
        AD.ad.gameid = 1;
		SceneManager.LoadScene("Space_Start");
	}
	
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Quitpanl.SetActive(true);
			zhengPanl.SetActive(true);
		}
	}
	public void quitYes()
	{
		PlaySound.Psound.playsound(0);
		Application.Quit();
	}
	public void quitNo()
	{
		PlaySound.Psound.playsound(0);
		Quitpanl.SetActive(false);
		zhengPanl.SetActive(false);
	}
	public void woods()
	{
		PlaySound.Psound.playsound(0);
		// jinbi.isSerch picks the hint label format and whether jinbi blinks its empty-hint
		// prompt, so it must be set before the next scene's jinbi starts.
		jinbi.isSerch = false;
        AD.ad.gameid = 0;
        SceneManager.LoadScene("StartScene");
		
	}
	public void serch()
	{
		PlaySound.Psound.playsound(0);
        Singleton<GameModel>.Instance.transferGameData();
		jinbi.isSerch = true;
        AD.ad.gameid = 2;
        Singleton<GameModel>.Instance.Init(Singleton<UserSettingModel>.Instance.CurrentPuzzleLanguage);
		SceneManager.LoadScene("main");
	}
}
