/*
 * Shows a help marker and flashes its highlight image in and out, 0.4 seconds each way. clear
 * hides the marker again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class helpxian : MonoBehaviour {

    public Image yin;
	public void set () {
        gameObject.SetActive(true);
        StartCoroutine(yinactor());
	}

    public void clear()
    {
        gameObject.SetActive(false);
    }


    IEnumerator yinactor()
    {
        yin.DOFade(1, 0.4f);
        yield return new WaitForSeconds(0.4f);
        yin.DOFade(0, 0.4f);
        
    }
	
}
