using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Shows a random encouragement badge from six sprites, taking badge objects from a pool when it
/// can.
/// </summary>
public class guli : MonoBehaviour {
    public Sprite[] p;
    private List<int> Lnum;
    public guliimage gpro;
    public Transform praert;
    private int n = 0;
    private List<guliimage> beiy;
	// Use this for initialization
	public guli () {
        List<int> l = new List<int>();
        l.Add(0);
        l.Add(1);
        l.Add(2);
        l.Add(3);
        l.Add(4);
        l.Add(5);
        Lnum = l;
        beiy = new List<guliimage>();
	}

    public void guliAction()
    {
        // Lnum holds a shuffle. Each call picks from index n up to 5 and moves the chosen value to
        // the front, so six calls in a row show six different badges. p must hold at least 6
        // sprites.
        if (n == 6)
        {
            n = 0;
        }
        int x = UnityEngine.Random.Range(n++, 6);
        int spriteIndex = Lnum[x];
        Lnum.RemoveAt(x);
        Lnum.Insert(0,spriteIndex);
        

        guliimage gp=get();
        gp.im.sprite = p[spriteIndex];
        startmove(gp);
    }

    void startmove(guliimage g)
    {
        CanvasGroup gp = g.transform.GetComponent<CanvasGroup>();
        Transform tr = g.transform;
        Sequence s=DOTween.Sequence();
        // The badge pops in from scale 0, fires its particles, holds for 0.7 seconds, then fades.
        // At the end alpha is reset and the badge goes back to the pool.
        s.Append(tr.DOScale(0,0.3f).From().OnComplete(delegate() { g.play(); }));
        s.AppendInterval(0.7f);
        s.Append(DOTween.To(() => gp.alpha, x => gp.alpha = x, 0, 0.3f));
        s.OnComplete(delegate() { gp.alpha = 1;g.gameObject.SetActive(false);beiy.Add(g); });


    }

    /// <summary>
    /// Reuses a pooled badge or instantiates a new one under praert at (0,60). Moving it to last
    /// sibling draws it above older badges.
    /// </summary>
    guliimage get()
    {
        guliimage gp;
        if (beiy.Count>0)
        {
            gp = beiy[0];
            beiy.RemoveAt(0);
        }
        else
        {
            Transform tf = MonoBehaviour.Instantiate(gpro.transform);
            tf.SetParent(praert);
            tf.localScale = Vector2.one;
            gp = tf.GetComponent<guliimage>();
            gp.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 60);
        }

        gp.gameObject.SetActive(true);
        gp.transform.SetAsLastSibling();

        return gp;
    }
}
