/*
 * Runs a three-page swipeable tutorial, with index from 0 to 2. Each page has a coroutine that
 * animates its demo and then calls indexchange to move on, so the pages loop until skin slides the
 * panel away. Taps on the side areas, swipes and the zy arrow buttons all go through indexchange.
 * That method stops the running page before starting the next. The hint page flies hintM along a
 * curve whose points ks records once at start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using TORVONO;

public class Yindao : MonoBehaviour
{
	public Sprite[] Image;
	public GameObject[] explain;
	public Image[] dian;
	public GameObject figersys;
	public Transform Ftran;
	public Image[] words;
	public Text[] wText;
	public GameObject Game;
	public Transform cz;
	public Transform thempic;
	public Image hint;
	public Image hsc;
	public Text hins;
	public Transform hintM;
	public Transform[] hvalue;
	public Text[] htext;
	public Transform pg;
	float sposx;
	float jposx;
	int index;
	Vector3 hintmp;
	Vector3 vp;
	Vector3 p;
	public GameObject zheplane;
	public Button[] zy;
	bool isskin;
	public bool isstart;
	public GameControl Gamec;
	void Start()
	{
		isskin = false;
		PlayerPrefs.SetInt("yingd", 1);
		// ks runs 0.6 s later and records hintM's start, the first target and a control point p
		// that has hintM's x and the target's y.
		Invoke("ks", 0.6f);
	}
	void ks()
	{
		hintmp = hintM.position;		
		vp = hvalue[0].position;
		p = hintmp;
		p.y = vp.y;
		StartCoroutine(stept0tor ());
	}
	public void sydao()
	{
		// Clones this tutorial under zheplane, keeping its world position, and slides it in from
		// local x = -2000.
		Transform tran = Instantiate(transform, zheplane.transform, true);
		tran.localScale = Vector3.one;
		tran.DOLocalMoveX(-2000, 0.5f).From();
	}
	
	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			sposx = Input.mousePosition.x;			
		}
		if (Input.GetMouseButtonUp(0))
		{
			jposx = Input.mousePosition.x;
			// An unchanged x counts as a tap; only taps in the middle half of the screen height
			// count, with the left 30% going back and the right 30% going forward.
			if (jposx == sposx)
			{
				float tapy = Input.mousePosition.y;

				if (tapy < 0.25f * Screen.height || tapy > 0.75f * Screen.height)
				{
					return;
				}
				if (sposx < 0.3 * Screen.width)
				{
					indexchange(-1);
				}
				else if (sposx > 0.7 * Screen.width)
				{
					indexchange(1);
				}
				return;
			}
			// A drag to the right, where the end x is greater, goes back a page.
			if (sposx < jposx)
			{
				indexchange(-1);				
			}
			else
			{
				indexchange(1);
			}
		}
	}
	/// <summary>
	/// Clamps index to 0..2 and returns early at either end, so the current page keeps running.
	/// Example: index 2 + 1 becomes 3, is reset to 2, and nothing restarts.
	/// </summary>
	public void indexchange(int num)
	{
		if (isskin)
		{
			return;
		}
		index += num;
		if (index < 0)
		{
			index = 0;
			return;
		}
		if (index > 2)
		{
			index = 2;
			return;
		}
		// The arrow buttons are disabled at the first and last pages.
		zy[0].interactable = true;
		zy[1].interactable = true;
		if (index == 0)
		{
			zy[0].interactable = false;
		}
		if (index == 2)
		{
			zy[1].interactable = false;
		}
		for (int i = 0; i < 3; i++)
		{
			dian[i].color = Color.white;		
			htext[i].color = new Color(1, 1, 1, 0);
		}
		// Each page ends by calling indexchange, so the old coroutine is stopped here to keep two
		// pages from animating at once.
		StopAllCoroutines();
		pg.gameObject.SetActive(false);
		Game.SetActive(true);
		Ftran.gameObject.SetActive(false);
		explain[1].SetActive(false);
		if (index == 0)
		{
			explain[0].SetActive(true);
			hint.gameObject.SetActive(false);
			figersys.SetActive(true);
			StartCoroutine(stept0tor());
		}
		else if (index == 2)
		{
			explain[0].SetActive(false);
			hint.gameObject.SetActive(true);
			figersys.SetActive(false);
			StartCoroutine(stept2tor());
		}
		else
		{
			explain[1].SetActive(true);
			Game.SetActive(false);
			StartCoroutine(stept1tor());
		}
		// Marks the current page's dot.
		dian[index].color = new Color(0.09803922f, 0.5764706f, 0.8392157f);
	}
	/// <summary>
	/// Page 0 moves the finger over three word tiles and lights each one in turn. It then resets
	/// the tiles one by one and advances.
	/// </summary>
	IEnumerator stept0tor()
	{
		
		for (int i = 2; i > -1; i--)
		{
			words[i].sprite = Image[0];			
			wText[i].color = Color.white;
		}
		yield return new WaitForSeconds(0.3f);
		Ftran.gameObject.SetActive(true);
		Ftran.localPosition = new Vector2(-150, 350);
		figersys.SetActive(true);
		words[0].sprite = Image[1];
		Color c = new Color(0.6313726f, 0.9019608f, 0.9019608f);
		wText[0].color = c;
		Ftran.DOLocalMove(new Vector3(0, 200, 0), 1);
		yield return new WaitForSeconds(0.5f);
		wText[1].color = c;
		words[1].sprite = Image[1];
		yield return new WaitForSeconds(0.5f);
		Ftran.DOLocalMoveY(50, 1);
		yield return new WaitForSeconds(0.5f);
		wText[2].color = c;
		words[2].sprite = Image[1];
		yield return new WaitForSeconds(0.5f);
		Ftran.gameObject.SetActive(false);
		for (int i = 2; i > -1; i--)
		{
			words[i].sprite = Image[0];			
			wText[i].color = Color.white;
			yield return new WaitForSeconds(0.2f);
		}
		yield return new WaitForSeconds(0.5f);
		indexchange(1);
	}
	/// <summary>
	/// Page 1 pulses cz and thempic four times at one second per pulse, then advances.
	/// </summary>
	IEnumerator stept1tor()
	{
		cz.localScale = Vector2.one;
		thempic.localScale = Vector2.one;
		for (int i = 0; i < 4; i++)
		{
			cz.DOScale(new Vector3(1.05f,1.05f,1), 0.5f);
			thempic.DOScale(new Vector3(1.05f, 1.05f, 1), 0.5f);
			yield return new WaitForSeconds(0.5f);
			cz.DOScale(new Vector3(0.95f, 0.95f, 1), 0.5f);
			thempic.DOScale(new Vector3(0.95f, 0.95f, 1), 0.5f);
			yield return new WaitForSeconds(0.5f);
		}
		indexchange(1);
	}
	/// <summary>
	/// Page 2 shows three hint uses while the label counts down from 4. Each pass taps the hint
	/// button and then flies hintM to hvalue[i].
	/// </summary>
	IEnumerator stept2tor()
	{
		for (int i = 2; i > -1; i--)
		{
			words[i].sprite = Image[1];
		}
		hins.text = string.Format("USE HINT ({0})",4);
		yield return new WaitForSeconds(0.3f);
		Ftran.gameObject.SetActive(true);
		hintM.gameObject.SetActive(false);
		for (int i = 0; i < 3; i++)
		{
			Ftran.localPosition = new Vector2(132, -246);
			Ftran.DOScale(new Vector3(0.9f, 0.9f, 1), 0.2f);
			yield return new WaitForSeconds(0.2f);
			hint.color = new Color(0.78431374f,0.78431374f,0.78431374f);
			hsc.color = new Color(0.78431374f, 0.78431374f, 0.78431374f);
			Ftran.DOScale(Vector3.one, 0.2f);
			yield return new WaitForSeconds(0.2f);
			hint.color = Color.white;
				hsc.color = Color.white;
			float time = 0;
			vp = hvalue[i].position;
			hins.text = string.Format("USE HINT ({0})", 3-i);
			pg.position = vp;
			while (true)
			{
				hintM.gameObject.SetActive(true);

				// time grows by 2 per second, reaching 1 after about 0.5 s; the clamp makes the
				// exact == 1 check below succeed.
				time += Time.deltaTime * 2;
				if (time > 1)
				{
					time = 1;
				}
				// The nested lerps form a quadratic Bezier from hintmp to vp with control point p.
				Vector3 pos1 = Vector3.Lerp(hintmp, p, time);
				Vector3 pos2 = Vector3.Lerp(p, vp, time);
				hintM.position = Vector3.Lerp(pos1, pos2, time);
				yield return null;

				if (time == 1.0f)
				{
					hintM.gameObject.SetActive(false);
					htext[i].DOFade(1, 0.6f);
					pg.gameObject.SetActive(true);
					yield return new WaitForSeconds(0.6f);
					pg.gameObject.SetActive(false);
					break;
				}
			}
			
		}
		// Hides the revealed texts in reverse while the label counts 2, 3, 4.
		for (int i = 2; i > -1; i--)
		{
			htext[i].color = new Color(1, 1, 1, 0);
			hins.text = string.Format("USE HINT ({0})", 4-i);
			yield return new WaitForSeconds(0.2f);
		}
		yield return new WaitForSeconds(0.5f);
		// From index 2, a step of -2 returns to page 0, so the tutorial loops.
		indexchange(-2);
	}
	/// <summary>
	/// isskin makes indexchange ignore all later input; the skip event records the page that was
	/// showing.
	/// </summary>
	public void skin()
	{
		isskin = true;
		PlaySound.Psound.playsound(0);
		StopAllCoroutines();
		pg.gameObject.SetActive(false);
		StartCoroutine(move());
		FlurryAnalytics.Instance.LogEvent("[Help]Skip" + index.ToString());
	}
	
	/// <summary>
	/// Destroy takes effect at the end of the frame, so the lines after it still run and then start
	/// the game when isstart is set.
	/// </summary>
	IEnumerator move()
	{
		transform.DOLocalMoveX(2000, 0.5f);
		yield return new WaitForSeconds(0.5f);
		Destroy(gameObject);
		zheplane.SetActive(false);
		if (isstart)
		{
			Gamec.gameyd();
		}
	}

   
}
