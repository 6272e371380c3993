/*
 * Keeps the coin balance shown in the shop. The balance is static and loaded from PlayerPrefs
 * "space_coin" only once, so every instance shows the same value, and single points to the
 * instance most recently awakened or enabled. addcoin(int) changes and saves the balance at once.
 * The three-argument addcoin also saves at once but lets flying coin icons update the text as they
 * arrive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class scjinbi : MonoBehaviour {

    public Text jinbitext;
    public Transform jibiArc;
    public static scjinbi single;
    public Image jinbiyun;
    /// <summary>
    /// -1 marks a balance that has not been loaded yet.
    /// </summary>
    private static int jinbinum = -1;

    public static int coin
    {
        get { return jinbinum; }
    }

    void Awake()
    {
        single = this;
        if (jinbinum==-1)
        {
            jinbinum = PlayerPrefs.GetInt("space_coin");
        }
        jinbitext.text = jinbinum.ToString();
    }

    void OnEnable()
    {
        single = this;
        jinbitext.text = jinbinum.ToString();
    }
	
	public void addcoin(int n)
    {
        jinbinum += n;
        jinbitext.text = jinbinum.ToString();
        PlayerPrefs.SetInt("space_coin", jinbinum);
        // A balance below 120 after the change increments "Nohins" and calls
        // Special.single.isSpecial().
        if (jinbinum<120)
        {
            int num = PlayerPrefs.GetInt("Nohins");
            PlayerPrefs.SetInt("Nohins", ++num);
            Special.single.isSpecial();
        }
        // A negative n lowers the balance without playing the sound.
        if (n > 0 && !AD.ad.jiliflag)
        {
            PlaySound.Psound.playsound(2);
        }
    }
	public void addcoin(int num,Transform parent,float delay)
    {
        float a = 0;
        int b = num;
        // At most 10 icons are spawned, each showing a running total. 25 coins gives steps of 2.5,
        // with the last icon showing the exact total; 3 coins gives three steps of 1; 0 spawns
        // none.
        if (num < 10)
        {
            a = 1f;
        }
        else
        {
            a = num / 10f;
            b = 10;
        }
        float _num = jinbinum;
        for (int i = 0; i < b; i++)
        {
            delay += 0.1f;
            if (i == b-1)
            {
                _num = jinbinum + num;
            }
            else
            {
                _num += a;
            }
            StartCoroutine(addactor(parent, delay, (int)_num));
        }   

        jinbinum += num;
        
        PlayerPrefs.SetInt("space_coin", jinbinum);
    }
    /// <summary>
    /// Each icon appears after its delay and flies to the coin image; 0.5 s later it updates the
    /// text and flashes the image.
    /// </summary>
    IEnumerator addactor(Transform parent, float time,int _num)
    {
        yield return new WaitForSeconds(time);
        Transform tran = Instantiate(jibiArc);
        tran.SetParent(parent);
        tran.localScale = Vector3.one;
        tran.localPosition = Vector2.zero;
        tran.GetComponent<ArcMove>().end = jinbiyun.transform.position;
        yield return new WaitForSeconds(0.5f);
        jinbitext.text = _num.ToString();
        PlaySound.Psound.playsound(2);
        jinbiyun.DOFade(1, 0.05f);
        yield return new WaitForSeconds(0.05f);
        jinbiyun.DOFade(0, 0.05f);
    }

}
