/*
 * Holds the hint count, stored under PlayerPrefs "Totalcoin", and exposes the instance through the
 * static single set in Start. When the count is zero outside search mode, the hint buttons are
 * hidden and guanyun blinks. Setcoin changes the count, restores or re-hides that UI and saves it.
 * addcoin updates only the stored count, without touching the UI.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class jinbi :MonoBehaviour
{
	public static jinbi single;
	private static int totalJinbi;
	public Text hintsnum;
	public Image guanyun;
	public GameObject hintbtn;
	public GameObject scbtn;
	public static bool isSerch;
	void Start()
	{
		single = this;
		totalJinbi = PlayerPrefs.GetInt("Totalcoin");
		if (totalJinbi == 0 && !isSerch)
		{
			StartCoroutine("startact");
		}
		xianshi();
	}
	public void Setcoin(int amount)
	{
		// The sound plays only for gains, and only when AD.ad.jiliflag is false.
		if (amount > 0&&!AD.ad.jiliflag)
		{
			PlaySound.Psound.playsound(2);
		}
		// This is checked before adding, so leaving zero stops the blink and shows the buttons
		// again. Example: total 0 plus 3 restores the UI and shows 3.
		if (totalJinbi == 0 && !isSerch)
		{
			StopCoroutine("startact");
			hintbtn.GetComponent<Image>().enabled = true;
			scbtn.GetComponent<Image>().enabled = true;
			hintsnum.gameObject.SetActive(true);
			guanyun.gameObject.SetActive(false);
			transform.GetComponent<Image>().enabled = false;
		}		
		totalJinbi += amount;		
		// Reaching zero bumps the "Nohins" counter, and the blink restarts outside search mode.
		if (totalJinbi ==0)
		{
			PlayerPrefs.SetInt("Nohins", PlayerPrefs.GetInt("Nohins") + 1);
			if (!isSerch)
			{
				StartCoroutine("startact");
			}
		}
		PlayerPrefs.SetInt("Totalcoin", totalJinbi);
		xianshi();
		PlayerPrefs.Save();
	}
	public static void addcoin(int amount)
	{
		if (!AD.ad.jiliflag)
		{
			PlaySound.Psound.playsound(2);
		}
		// Reloads from PlayerPrefs first, so the static total matches the stored value even
		// without a started instance.
		totalJinbi=PlayerPrefs.GetInt("Totalcoin");
		totalJinbi += amount;
		PlayerPrefs.SetInt("Totalcoin", totalJinbi);
		PlayerPrefs.Save();
	}
	void xianshi()
	{
		// Search mode shows the bare number, and the other modes show the hint-button label.
		if (isSerch)
		{
			hintsnum.text = totalJinbi.ToString();
		}
		else
		{
			hintsnum.text = string.Format("USE HINT ({0})", totalJinbi);
		}
	}
	IEnumerator startact()
	{
		hintbtn.GetComponent<Image>().enabled =false;
		scbtn.GetComponent<Image>().enabled = false;
		hintsnum.gameObject.SetActive(false);
		guanyun.gameObject.SetActive(true);
		transform.GetComponent<Image>().enabled = true;
		// Loops two-second fades until guanyun is deactivated; Setcoin also stops this coroutine
		// by name.
		while (guanyun.gameObject.activeSelf)
		{
			guanyun.DOFade(0, 1);
			
			yield return new WaitForSeconds(1);
			guanyun.DOFade(1, 1);
			yield return new WaitForSeconds(1);
		}
	}
}
