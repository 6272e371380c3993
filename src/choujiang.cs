/*
 * A prize wheel. Doaction(true, 0) opens it after 0.5 s, and the first Click spins it to a result
 * drawn by random. Result 0 shows the offer panel _tran[1], which leads to get or give. Any other
 * result awards hint[num - 1] through jinbi.single.Setcoin. The reward path and give both close
 * the wheel and call game.SPaction.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using TORVONO;
public class choujiang : MonoBehaviour
{
	public Transform clickbtn;
	public Transform lunpan;
	public Offsales offs;
	public Button giveup;
	public Button Getbtn;
	public Transform[] _tran;
	int num;
	public GameControl game;
	public GameObject zhepanl;
	int[] hint = new int[] { 1, 2, 3, 5,10 };
	bool clickflag;
	Vector3 vec = new Vector3(0.95f,0.95f,1);
	public Transform yanwei;
	public Vector3 hposition;
	public GameObject gamePanl;
	void random()
	{
		// Base odds: 0 is 45%, 1 is 45%, 2 is 5%, 3 is 3%, 4 is 1% and 5 is 1%.
		num = Random.Range(0, 100);
		
		if (num < 45)
		{
			num = 0;
		}
		else if (num < 90)
		{
			num = 1;
		}
		else if (num < 95)
		{
			num = 2;
		}
		else if (num < 98)
		{
			num = 3;
		}
		else if (num < 99)
		{
			num = 4;
		}
		else
		{
			num = 5;
		}
		// The stored "choujiang" value steers results. The first spin never lands on 0 and stores
		// -1. Trace for the later spins: a non-zero result moves -1 to 0, and the next one is
		// forced to 0 and stores 1. A zero then stores 2, and a further zero is forced to 1 and
		// stores -2. So a third zero in a row never happens, and a run of prizes is broken by a
		// forced 0.
		if (!PlayerPrefs.HasKey("choujiang"))
		{
			if (num == 0)
			{
				num = 1;
			}
			PlayerPrefs.SetInt("choujiang", -1);
		}
		else
		{
			if (num == 0 && PlayerPrefs.GetInt("choujiang") == 2)
			{
				num = 1;
				PlayerPrefs.SetInt("choujiang", -2);
			}
			else if (num == 0)
			{
				int streak = PlayerPrefs.GetInt("choujiang");
				if (streak < 0)
				{
					streak = 1;
				}
				else
				{
					streak = 2;
				}
				PlayerPrefs.SetInt("choujiang", streak);
			}
			else
			{
				int streak = PlayerPrefs.GetInt("choujiang");
				if (streak > 0)
				{
					streak = -2;
				}
				else if (streak < 0)
				{
					streak++;
				}
				else
				{
					streak = 1;
					num = 0;
				}
				PlayerPrefs.SetInt("choujiang", streak);
			}
		}
	}
	void chouj()
	{
		gamePanl.SetActive(false);
		gameObject.SetActive(true);
		clickflag = false;
		StartCoroutine(shuofang());
	}
	/// <summary>
	/// With n true, slot 0 schedules the wheel to open; every other case scales panel _tran[num] in
	/// or out over 0.3 s.
	/// </summary>
	public void Doaction(bool n,int num)
	{
		if (n)
		{
			if (num == 0)
			{
				Invoke("chouj", 0.5f);
				return;
			}
			_tran[num].DOScale(Vector3.one, 0.3f);
		}
		else
		{
			_tran[num].DOScale(Vector3.zero, 0.3f);
		}
	}
	IEnumerator shuofang()
	{ 
		yield return new WaitForSeconds(0.3f);
		while (!clickflag)
		{
			clickbtn.DOScale(vec, 0.5f);
			yield return new WaitForSeconds(0.5f);
			clickbtn.DOScale(new Vector3(1.05f, 1.05f, 1), 0.5f);
			yield return new WaitForSeconds(0.5f);
		}
	}
	public void Click()
	{
		if (!clickflag)
		{
			clickflag = true;
			StartCoroutine(zhuan());
		}
	}
	IEnumerator zhuan()
	{
		random();
		int angle = Random.Range(-25, 25);
		// 1800 degrees is five full turns, and each result adds one 60-degree sector plus jitter
		// of -25..24. Example: num 2 gives 1920 plus jitter.
		angle += (1800+60*num);
		lunpan.DORotate(new Vector3(0, 0, angle), 3, RotateMode.FastBeyond360)
				.SetEase(Ease.InOutCirc);
		// Waits one second beyond the 3 s spin before acting on the result.
		yield return new WaitForSeconds(4);
		if (num == 0)
		{
			FlurryAnalytics.Instance.LogEvent("[SpecialOff]choujNum");
			Doaction(false, 0);
			yield return new WaitForSeconds(0.3f);
			// The wheel is reset only after the panel has shrunk.
			lunpan.rotation = Quaternion.Euler(Vector3.zero);
			Getbtn.enabled = true;
			giveup.enabled = true;
			Doaction(true, 1);
		}
		else
		{

			StartCoroutine(addhint());

		}
	}
	public void get()
	{
		Doaction(false, 1);
		UnityInAppsIntegration.specialstr = "[SpecialOff]choujbuysuccess";
		FlurryAnalytics.Instance.LogEvent("[SpecialOff]chouj");
		FlurryAnalytics.Instance.LogEvent("[SpecialSale]Total");
		// Both buttons are disabled at once so a second tap cannot repeat the purchase path.
		Getbtn.enabled = false;
		giveup.enabled = false;
		offs.action();
	}
	public void give()
	{
		Doaction(false, 1);
		giveup.enabled = false;
		Getbtn.enabled = false;
		StartCoroutine(giveAction());
	}
	IEnumerator giveAction()
	{
		yield return new WaitForSeconds(0.3f);
		gameObject.SetActive(false);
		zhepanl.SetActive(false);
		game.SPaction();
	}
	IEnumerator addhint()
	{
		Vector3 position = yanwei.position;
		// num runs from 1 to 5 here, so hint[num - 1] maps 1 to 1 hint and 5 to 10 hints.
		yanwei.GetComponent<Text>().text = "+ " + hint[num-1].ToString();
		yanwei.gameObject.SetActive(true);
		
		yanwei.DOMove(hposition, 2);
		yield return new WaitForSeconds(2);		
		jinbi.single.Setcoin(hint[num - 1]);		
		yanwei.gameObject.SetActive(false);
		yield return new WaitForSeconds(0.3f);
		yanwei.position = position;
		Doaction(false, 0);
		yield return new WaitForSeconds(0.3f);
		lunpan.rotation = Quaternion.Euler(new Vector3(0,0,0));
		gameObject.SetActive(false);
		zhepanl.SetActive(false);
		game.SPaction();

	}
}
