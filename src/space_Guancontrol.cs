using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Level list for the current pack; it scrolls so the player's next level is near the top.
/// </summary>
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
		scjinbi.single.gameObject.SetActive(value: false);
		int pack = ShareClass.Pack;
		title.text = pagelevel.pagestr[pack];
		int num = 0;
		int num2 = 0;
		// Pack ranges follow the space_GameControl mapping: packs 0-1 hold five levels, pack 2 ten
		// from 10, pack 3 fifteen from 20, later packs twenty from 35.
		if (pack < 2)
		{
			num2 = 5;
			num = pack * 5;
		}
		else if (pack == 2)
		{
			num2 = 10;
			num = 10;
		}
		else if (pack == 3)
		{
			num2 = 15;
			num = 20;
		}
		else
		{
			num2 = 20;
			num = 35 + (pack - 4) * 20;
		}
		for (int i = 0; i < num2; i++)
		{
			Transform transform = Object.Instantiate(guan);
			transform.SetParent(cont);
			transform.localScale = Vector3.one;
			transform.GetComponent<Guanlevel>().set(num + i, i + 1);
		}
		// Each entry is 230 units high. With no overflow there is nothing to scroll.
		float num3 = 230 * num2;
		float height = rects.rect.height;
		float num4 = num3 - height;
		if (num4 < 0f)
		{
			return;
		}
		// Offset of the next level within the pack, clamped to the pack size and to the maximum
		// scroll, e.g. next level 42 in pack 4 gives 7 × 230 = 1610.
		int num5 = PlayerPrefs.GetInt("space_finishnum") - num;
		if (num5 > num2)
		{
			num5 = num2;
		}
		float y = 230 * num5;
		if (y > num4)
		{
			y = num4;
		}
		cont.anchoredPosition = new Vector2(0f, y);
	}

	private void Update()
	{
		// The coin counter is hidden at start and shown again once speobj is inactive.
		if (!speobj.activeSelf && !scjinbi.single.gameObject.activeSelf)
		{
			scjinbi.single.gameObject.SetActive(value: true);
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
