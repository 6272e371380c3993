/*
 * A single value cell. set highlights it with image[1] and two looping fades when the static range
 * [cnum, cnum + cleng) contains num, and a cnum of -1 hides the highlight. stop ends the fades and
 * restores image[0].
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class ValueObj : MonoBehaviour
{
	public RectTransform Rt;
	public Text text;
	public int num;
	public RectTransform xingpanl;
	public static int cnum;
	public static int cleng;
	public Sprite[] image;
	public Image value;
	public Image kuanyun;
	public Image xingyun;
	public void set()
	{
		if (cnum != -1)
		{
			// Example: cnum = 3 and cleng = 2 highlight num 3 and 4 only.
			if (num >= cnum && num < cnum + cleng)
			{
				kuanyun.gameObject.SetActive(true);
				xingpanl.gameObject.SetActive(true);
				value.sprite = image[1];
				StartCoroutine ("xingAtc");
				StartCoroutine ("kuanAtc");
			}
		}
		else
		{
			kuanyun.gameObject.SetActive(false);
			xingpanl.gameObject.SetActive(false);
		}
				
	
	}
	IEnumerator xingAtc()
	{
		// Each pass takes two seconds; the loop ends once the panel is deactivated, for instance
		// by setvalue.
		while (xingpanl.gameObject.activeSelf)
		{
			xingyun.DOFade(0, 1);
			yield return new WaitForSeconds(1);
			xingyun.DOFade(1, 1);
			yield return new WaitForSeconds(1);
		}
	}
	IEnumerator kuanAtc()
	{
		while (kuanyun.gameObject.activeSelf)
		{
			kuanyun.DOFade(0, 1);
			yield return new WaitForSeconds(1);
			kuanyun.DOFade(1, 1);
			yield return new WaitForSeconds(1);
		}
	}
	public void stop()
	{
		StopAllCoroutines();
		value.sprite=image[0];
	}
	public void setvalue(string str)
	{
		text.text = str;
		// Any text other than a single space hides the star panel.
		if (str != " ")
		{
			xingpanl.gameObject.SetActive(false);
		}
	}
		
}
