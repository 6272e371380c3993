/*
 * Shows a rating prompt after levels 20, 35, 55 and 75. Level 20 gets the plain message, and the
 * others offer 200 coins. Once the player has rated, ShareClass.rate sets "rted" and no prompt
 * shows again.
 */
using DeadMosquito.AndroidGoodies;
using DG.Tweening;
using KHD;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class rate : MonoBehaviour
{

	private int n = 0;
	/// <summary>
	/// The content.
	/// </summary>
	private string[] content = {
		"Your rate helps us to improve\nour game !",
		"Like our game?\nGive us a 5 stars to get 200 Coins."
	};

	public Text contenttext;


	public void isRate()
	{


		n = -1;
		if (PlayerPrefs.GetInt("rted") == 1)
		{
			return;
		}
		// SPACE_REATL holds the last level that prompted. A level prompts only when it is above
		// that level, so replays never repeat a prompt.
		int l = PlayerPrefs.GetInt(ShareClass.SPACE_REATL);
		if (ShareClass.guan > l)
		{


			if (ShareClass.guan == 20)
			{
				n = 0;
			}
			else if (ShareClass.guan == 55 || ShareClass.guan == 35 || ShareClass.guan == 75)
			{
				n = 1;
			}
		}

		if (n > -1)
		{
			PlayerPrefs.SetInt(ShareClass.SPACE_REATL, ShareClass.guan);
			contenttext.text = content[n];
			Invoke("rateAction", 0.5f);
		}



	}

	/// <summary>
	/// Rates the action.
	/// </summary>
	private void rateAction()
	{
		ShareClass.zhepanl.SetActive(true);
		this.gameObject.SetActive(true);
		transform.DOScale(1f, 0.3f);
	}
	/// <summary>
	/// Ratebtn this instance.
	/// </summary>
	public void ratebtn()
	{
		ShareClass.rate();

		// n is 1 only for the coin offer.
		if (n == +1)
		{
			scjinbi.single.addcoin(200);
		}



		guanbtn();
	}
	/// <summary>
	/// Guanbtns this instance.
	/// </summary>
	public void guanbtn()
	{
		PlaySound.Psound.playsound(0);
		// The overlay is turned off at once and again when the shrink ends.
		ShareClass.zhepanl.SetActive(false);
		transform.DOScale(0f, 0.3f).OnComplete(
			() =>
			{
				this.gameObject.SetActive(false);
				ShareClass.zhepanl.SetActive(false);

			});
	}
}
