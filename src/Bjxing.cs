/*
 * Drifts a background sprite forever: every 20 seconds it jumps to a random anchored spot and
 * picks a random velocity. It then moves by twenty times that velocity over 20 s while fading in
 * and out and scaling up and back, 10 s each way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Bjxing : MonoBehaviour
{
    public Vector2 speed;
    // Use this for initialization
    public RectTransform rt;
    public Image im;
    void Start()
    {
        StartCoroutine(yidong());
    }

    IEnumerator yidong()
    {
        while (true)
        {
            speed = new Vector2(Random.Range(-10f, 10f), Random.Range(-20f, 20f));
            // Near-zero speeds are pushed out to ±2 in x and ±5 in y so each sprite visibly moves;
            // e.g. x 0.7 becomes 2 and -1.2 becomes -2.
            if (Mathf.Abs(speed.x) < 2)
            {
                if (speed.x < 0)
                {
                    speed.x = -2;
                }
                else
                {
                    speed.x = 2;
                }
            }
            if (Mathf.Abs(speed.y) < 5)
            {
                if (speed.y < 0)
                {
                    speed.y = -5;
                }
                else
                {
                    speed.y = 5;
                }
            }
            rt.anchoredPosition = new Vector2(Random.Range(-380f,380f),Random.Range(-600f,600f));
            im.DOFade(1, 10).SetLoops(2, LoopType.Yoyo);
            transform.DOLocalMove(new Vector3(speed.x * 20, speed.y * 20, 0),20).SetRelative();
            transform.DOScale(1.5f, 10).SetLoops(2, LoopType.Yoyo);
            yield return new WaitForSeconds(20);
        }

    }
}
