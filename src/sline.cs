/*
 * Draws a 200-unit-tall bar from s to f. It is placed at s, stretched to the distance and rotated
 * to the direction's angle, then its highlight flashes in and out over 0.8 seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;


public class sline : MonoBehaviour {

    public Image yin;
    public RectTransform mRec;

	public void setPosition (Vector2 s , Vector2 f) {
        Vector2 offest = f - s;
        mRec.anchoredPosition = s;
        float angle = Mathf.Atan2(offest.y, offest.x) * 180 / Mathf.PI;

        float length = Mathf.Sqrt(offest.y * offest.y + offest.x * offest.x);

        mRec.sizeDelta = new Vector2(length, 200);
        transform.rotation = Quaternion.Euler(0, 0, angle);


        // Stops any fade left from an earlier call before restarting from transparent.
        yin.DOKill();
        yin.color = new Color(1, 1, 1, 0);
        gameObject.SetActive(true);
        StartCoroutine(yinactor());
	}






    IEnumerator yinactor()
    {
        yin.DOFade(1,0.4f);
        yield return new WaitForSeconds(0.4f);
        yin.DOFade(0, 0.4f);

    }
}
