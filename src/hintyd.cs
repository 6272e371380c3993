/*
 * Runs the hint tutorial. startYd saves the hintyd flag, moves the value panel and hint button
 * under this object, activates ShareClass.zhepanl and disables the hint button while shaking it
 * every three seconds. hints stops the shaking, and two seconds later hintend returns both panels
 * and swaps the guide's Image child for the dialog. Gotit grants 25 coins and closes after 1.5
 * seconds, while backbtn restores everything at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;


public class hintyd : MonoBehaviour
{
    public Transform Gamepanl;
    public Transform ValuePanl;
    public Transform Hint;


    GameObject Ht;   //Hint下的Text
    GameObject ydtis;
    GameObject Dialog;
    public Transform jb;

    public Button ybtn;
    public Button Nbtn;
    public Button Gotbtn;

    private bool sflag = true;


    public void startYd()
    {

        PlayerPrefs.SetInt("hintyd",1);
        gameObject.SetActive(true);
        ValuePanl.SetParent(transform);
        Hint.SetParent(transform);
        // Ht, ydtis and Dialog are looked up here, so backbtn and hintend need startYd to have run
        // first.
        Ht = Hint.Find("Text").gameObject;
        Ht.SetActive(false);
        ydtis = transform.Find("Image").gameObject;
        ydtis.SetActive(true);
        Dialog = transform.Find("Dialog").gameObject;
        Dialog.SetActive(false);
        ShareClass.zhepanl.SetActive(true);
        StartCoroutine(shake());
        Button btn = Hint.GetComponent<Button>();
        btn.interactable = false;
    }

    IEnumerator shake()
    {

        Vector3 v = Hint.localPosition;
        // sflag is read only between waits, so after hints clears it, up to one more three-second
        // pause passes before the loop ends. Nothing sets sflag back to true.
        while (sflag)
        {
            Sequence myse = DOTween.Sequence();
            myse.Append(Hint.DOLocalMoveX(v.x - 15, 0.15f));
            myse.Append(Hint.DOLocalMoveX(v.x + 15, 0.15f));
            myse.SetLoops(2, LoopType.Yoyo);
            yield return new WaitForSeconds(3);
        }
    }



    public void yesbtn()
    {
        ybtn.interactable = false;
        Nbtn.interactable = false;
    }
    public void hints()
    {
        sflag = false;
        Invoke("hintend", 2);
    }

    public void backbtn()
    {
        ValuePanl.SetParent(Gamepanl);
        Hint.SetParent(Gamepanl);
        Button btn = Hint.GetComponent<Button>();
        btn.interactable = true;
        gameObject.SetActive(false);
        Ht.SetActive(true);
        ShareClass.zhepanl.SetActive(false);
    }

    public void hintend()
    {
        ValuePanl.SetParent(Gamepanl);
        Hint.SetParent(Gamepanl);
        ydtis.SetActive(false);
        Dialog.SetActive(true);
        Button btn = Hint.GetComponent<Button>();
        btn.interactable = true;
        Ht.SetActive(true);
    }
    public void Gotit()
    {

        PlaySound.Psound.playsound(0);
        scjinbi.single.addcoin(25, jb,0);
        Invoke("guanbi", 1.5f);
        Gotbtn.interactable = false;
    }

    void guanbi()
    {
        gameObject.SetActive(false);
        ShareClass.zhepanl.SetActive(false);
    }
}
