/*
 * set switches the help button to its second sprite and flashes a highlight image in and out over
 * 0.8 seconds. clear restores the first sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;

public class helpbtn : MonoBehaviour {

    public Sprite[] im;

    public Image yin;
    public Image btn;
	public void set () {
        btn.sprite = im[1];
        StartCoroutine(yinactor());
	}


    public void clear()
    {
        btn.sprite = im[0];
    }


    IEnumerator yinactor()
    {
        yin.DOFade(1, 0.4f);
        yield return new WaitForSeconds(0.4f);
        yin.DOFade(0, 0.4f);
    }
	
}
