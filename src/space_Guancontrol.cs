/*
 * Builds the level list of the current pack, with one Guanlevel entry per level in the pack's
 * range, then scrolls to the first unfinished level; Escape or back loads Space_Page.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class space_Guancontrol : MonoBehaviour
{
	public Text title;

	public Transform guan;

	public RectTransform cont;

	public RectTransform rects;

	public GameObject zhepanl;

	public GameObject speobj;

	private void Awake()
	{
		ShareClass.scen = "spaceGuan";
		ShareClass.zhepanl = zhepanl;
	}

	private void Start()
	{
		scjinbi.single.gameObject.SetActive(false);
		int pack = ShareClass.Pack;
		title.text = pagelevel.pagestr[pack];
		int first = 0;
		int count = 0;
		// Pack ranges: packs 0 and 1 have 5 levels each from pack*5, pack 2 has 10 from 10, pack 3
		// has 15 from 20, and later packs have 20 from 35.
		if (pack < 2)
		{
			count = 5;
			first = pack * 5;
		}
		else if (pack == 2)
		{
			count = 10;
			first = 10;
		}
		else if (pack == 3)
		{
			count = 15;
			first = 20;
		}
		else
		{
			count = 20;
			first = 35 + (pack - 4) * 20;
		}
		for (int i = 0; i < count; i++)
		{
			Transform level = Instantiate(guan);
			level.SetParent(cont);
			level.localScale = Vector3.one;
			level.GetComponent<Guanlevel>().set(first + i, i + 1);
		}
		// Each entry is 230 units tall; a list shorter than the view is not scrolled.
		float listHeight = 230 * count;
		float height = rects.rect.height;
		float maxScroll = listHeight - height;
		if (maxScroll < 0f)
		{
			return;
		}
		// Example: pack 2 with 13 finished levels scrolls 3 entries, 690 units, clamped to the
		// scroll range.
		int next = PlayerPrefs.GetInt("space_finishnum") - first;
		if (next > count)
		{
			next = count;
		}
		float y = 230 * next;
		if (y > maxScroll)
		{
			y = maxScroll;
		}
		cont.anchoredPosition = new Vector2(0f, y);
	}

	private void Update()
	{
		// Shows the coin display again whenever speobj is hidden.
		if (!speobj.activeSelf && !scjinbi.single.gameObject.activeSelf)
		{
			scjinbi.single.gameObject.SetActive(true);
		}
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			SceneManager.LoadScene("Space_Page");
		}
	}

	public void back()
	{
		PlaySound.Psound.playsound(0);
		SceneManager.LoadScene("Space_Page");
	}
}
