/*
 * Shows level progress as a count over a total with an image fill, read from suye on Start, after
 * which the object hides itself. jindubtn bounces the bar and shows the counter for a couple of
 * seconds before fading it out. add shows it and counts up by n, rolling over to a new total when
 * the current one is passed. added resets a completely full counter to zero of suye's current
 * total.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class jindu : MonoBehaviour {

    public Transform su;
    public Image sujdimg;
    public Text sujdText;
    private CanvasGroup grop;
    private int yznum;
    private int ynum;
    public static  jindu single;
    private int t = 5;
    private bool counting;
	// Use this for initialization
	void Start () {
        single = this;
        yznum = suye.lznum;
        ynum = suye.lnum;
        sujdText.text =string.Format("{0}/{1}",ynum, yznum);
        sujdimg.fillAmount = (float)ynum / yznum;
        grop = transform.GetComponent<CanvasGroup>();
        gameObject.SetActive(false);
	}

    public void jindubtn()
    {
        Sequence se = DOTween.Sequence();
        se.Append(su.DOScaleY(1.05f, 0.1f).SetEase(Ease.Linear));
        se.Append(su.DOScaleY(0.95f, 0.1f).SetEase(Ease.Linear));
        se.Append(su.DOScaleY(1f, 0.1f).SetEase(Ease.Linear));

        // Each tap resets the hide delay to 2 seconds. The coroutine starts only when no countdown
        // runs (add() shows the counter without one), so one countdown is shared.
        t = 2;
        if (!counting)
        {
            gameObject.SetActive(true);
            counting = true;
            StartCoroutine(jinduator());
        }
    }

    /// <summary>
    /// Deactivation stops the countdown coroutine, so the flag is cleared to let the next tap start
    /// a new one.
    /// </summary>
    void OnDisable()
    {
        counting = false;
        gameObject.SetActive(false);
    }

    IEnumerator jinduator()
    {
        while (t > 0)
        {
            yield return new WaitForSeconds(1);
            t--;
        }
        Tween T= DOTween.To(() => grop.alpha, x => grop.alpha = x, 0, 0.5f);
        T.OnComplete(delegate() { grop.alpha = 1; });

        yield return new WaitForSeconds(0.5f);
        gameObject.SetActive(false);


    }

    public void add(int n)
    {
        gameObject.SetActive(true);
        grop.alpha = 1;
        StartCoroutine(addactor(n));
    }
    public void added()
    {
        if (ynum==yznum)
        {
            ynum = 0;
            yznum = suye.lznum;
            sujdimg.fillAmount = 0;
        }
        sujdText.text = string.Format("{0}/{1}", ynum, yznum);
    }

    IEnumerator addactor(int n)
    {
        int z = suye.nextlznum;
        // A counter that is already full rolls into suye.lznum instead of suye.nextlznum.
        if (ynum==yznum)
        {
            z = suye.lznum;
        }
        yield return new WaitForSeconds(0.6f);
        // Each step adds one, 0.1 seconds apart. For example, 8/10 plus 4 with a new total of 12
        // shows 9/10, 10/10, 1/12, then 2/12.
        while (n>0)
        {
            ynum++;
            n--;
            if (ynum > yznum)
            {
                yznum = z;
                ynum = 1;
            }
            sujdimg.fillAmount = (float)ynum / yznum;
            sujdText.text = string.Format("{0}/{1}", ynum, yznum);
            yield return new WaitForSeconds(0.1f);
        }


    }
	
}
