/*
 * Displays one value cell. setValue sets its text, background sprite and text colour by type;
 * setSize sizes it; setxing shows a star panel scaled to the cell; lizi plays a particle burst.
 * While the text is empty, enabling the cell starts a loop that fades the star highlight out and
 * back in, one second each way.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class Valuebtn : MonoBehaviour {

    private RectTransform rect;
    private Text text;
    public Sprite[] sp;


    public Image im;
    public GameObject xingpanl;
    public Image xingying;

    //0默认空白 1为灰色 2为白色
    public int Vtype;

    public ParticleSystem liziobj;

   private Vector3 scal=Vector3.zero;
	void Awake () {
        rect = transform.GetComponent<RectTransform>();
        text = transform.Find("Text").GetComponent<Text>();
	}

    public void setSize(float size)
    {
        // The star scale is taken from the first size only, relative to 120 units, so size 60
        // gives (0.5, 0.5, 1). A non-empty setValue clears it, so the next setSize recomputes it.
        if (scal==Vector3.zero)
        {
          float tn=  size / 120;
          scal = new Vector3(tn, tn, 1);
        }
        rect.sizeDelta = new Vector2(size, size);
    }
    public void setPosition(Vector2 vec)
    {
        rect.anchoredPosition = vec;

    }

    /// <param name="str"></param>
    /// <param name="type">0为透明 1为灰 2为白</param>
    public void setValue(string str,int type)
    {

        if (type==2)
        {
            im.sprite = sp[1];
        }
        else
        {
            im.sprite = sp[0];
        }
        if (str != string.Empty)
        {
            xingpanl.SetActive(false);
            scal = Vector3.zero;
        }

        text.text = str;

        if (type==1)
        {
            text.color = new Color(1, 1, 1, 0.5f);
        }
        else if (type==2)
        {
            text.color = Color.white;
        }
        else
        {
            text.color = new Color(1, 1, 1, 0);
        }

        Vtype = type;
    }
    IEnumerator zqueactor()
    {
        transform.DOScale(Vector2.zero, 0.3f);
        yield return new WaitForSeconds(0.3f);
        text.color = Color.white;
        transform.DOScale(Vector2.one, 0.3f);

    }

    public void setxing()
    {
        xingpanl.transform.localScale = scal;
        xingpanl.SetActive(true);
    }



    void OnEnable()
    {
        StartCoroutine(xingAtc());
    }


    IEnumerator xingAtc()
    {
        // The text is checked only once per two-second fade cycle, so the loop ends at most one
        // cycle after a value is set. It restarts on each enable.
        while (text.text==string.Empty)
        {
            xingying.DOFade(0, 1);
            yield return new WaitForSeconds(1);
            xingying.DOFade(1, 1);
            yield return new WaitForSeconds(1);
        }
    }


    public void lizi()
    {
        liziobj.Play();
    }
}
