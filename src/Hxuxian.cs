/*
 * Draws a thin line from mRec toward cancao and scrolls dash segments along it. setPoint places
 * the object, shows it and starts the scroll. Every ten seconds the scroll slides the first two
 * segments one 700-unit step right, then moves the entry at index 3 to the front at x = -700, so
 * rtran needs at least four entries.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using System.Collections;

public class Hxuxian : MonoBehaviour {
    public List<RectTransform> rtran;
    public RectTransform cancao;

    public RectTransform mRec;

    public void xiuzhen()
    {
        Vector2 s = cancao.anchoredPosition;
        Vector2 f = mRec.anchoredPosition;
        Vector2 offest = s- f;

        // Converts the offset to degrees so the rotation points along it. For example, offset (0,
        // 10) gives an angle of 90 and a length of 10.
        float angle = Mathf.Atan2(offest.y, offest.x) * 180 / Mathf.PI;

        float length = Mathf.Sqrt(offest.y * offest.y + offest.x * offest.x);

        mRec.sizeDelta = new Vector2(length, 4);
        transform.rotation = Quaternion.Euler(0, 0, angle);
    }

    public void setPoint(Vector2 vec)
    {
        transform.GetComponent<RectTransform>().anchoredPosition = vec;
        gameObject.SetActive(true);
        StartCoroutine(move());
    }
    IEnumerator move()
    {
        for (int i = 0; i < 2; i++)
        {
            rtran[i].transform.DOKill();
            rtran[i].anchoredPosition = new Vector2(-700 + i * 700, 0);
        }
        while (true)
        {
            for (int i = 0; i < 2; i++)
            {
                rtran[i].transform.DOLocalMoveX(700 * i,10).SetEase(Ease.Linear);
            }
            yield return new WaitForSeconds(10);
            RectTransform rec = rtran[3];
             rec.anchoredPosition = new Vector2(-700, 0);
             rtran.RemoveAt(3);
             rtran.Insert(0,rec);
           
        }
    }

   
}
