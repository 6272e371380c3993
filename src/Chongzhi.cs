/*
 * Animates a reset button. StartAct swaps the button's sprite and shows a hint that flies and
 * grows in from the button. It then loops, spinning the button once and fading a glow image in and
 * out every three seconds, until stopAct stops it, restores the sprite and hides both.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Chongzhi : MonoBehaviour
{
    public Transform tishi;
    public Image guanyun;
    public Image restbtn;
    public Sprite[] sp;
    public void StartAct()
    {
        // Started by name so that stopAct can stop it with the same string.
        StartCoroutine("stuckAct");
    }
    IEnumerator stuckAct()
    {
        restbtn.sprite = sp[1];
        guanyun.gameObject.SetActive(true);
        tishi.gameObject.SetActive(true);
        tishi.DOMove(transform.position, 0.5f).From();
        tishi.transform.DOScale(Vector3.zero, 0.5f).From();
        yield return new WaitForSeconds(0.5f);
        while (true)
        {
            transform.DORotate(new Vector3(0, 0, -360), 1f, RotateMode.FastBeyond360);
            yield return new WaitForSeconds(1f);
            guanyun.DOFade(1, 1);
            yield return new WaitForSeconds(1);
            guanyun.DOFade(0, 1);
            yield return new WaitForSeconds(1);

        }
    }
    //休息
    public void stopAct()
    {
        StopCoroutine("stuckAct");
        restbtn.sprite = sp[0];
        guanyun.gameObject.SetActive(false);
        tishi.gameObject.SetActive(false);
    }
}
