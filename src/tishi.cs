/*
 * Shows a short toast message from str, chosen by index 0 to 2, then fades it out. setText shows
 * the text at full opacity, waits one second, fades alpha to 0 over 0.5 seconds and hides the
 * object, then restores alpha for the next call.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class tishi : MonoBehaviour {

    public static tishi single;

    Text tex;

    CanvasGroup Cangroup;

    string[] str = new string[] { "Wrong Word Length!"
        , "Bonus Word!"
        , "Duplicate Bonus  Word!" };

    private void Awake()
    {
        single = this;

        tex = transform.Find("Text").GetComponent<Text>();
        Cangroup = transform.GetComponent<CanvasGroup>();

        gameObject.SetActive(false);
    }

    public void setText(int type)
    {
        gameObject.SetActive(true);
        tex.text = str[type];

      DOTween.To(() => Cangroup.alpha, x => Cangroup.alpha = x, 0, 0.5f).OnComplete(() =>
        {
            gameObject.SetActive(false);
            Cangroup.alpha = 1;
        }).SetDelay(1);
    }

    public void oncomplete()
    {
        // DOTween.CompleteAll finishes every running tween, not only the fade.
        if(gameObject.activeSelf)
            DOTween.CompleteAll();
    }
}
