/*
 * Shows the word built from keyBtn.keys in a box and animates it away. gengxingtext rebuilds the
 * text and sizes the box at 53 units per letter, and cuowu shakes and hides it. zhenque and Eword
 * call Textbuild to split str into pooled one-letter Text objects laid out over the box. Each
 * letter is then sent to a target with a 0.1-second stagger and returns to the beiy pool when
 * done.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class xsText : MonoBehaviour {

    public RectTransform rect;
    public string str;
    Vector3 lp = Vector3.one;
    public Text text;
    public Transform Game;
    public Vector3 Ewposition;
    List<Text> now = new List<Text>();
    List<Text> beiy = new List<Text>();

    public Transform textpre;

    RectTransform trect;
	void Start () {
        trect = text.GetComponent<RectTransform>();
    }
	
    public void gengxingtext()
    {
        rect.gameObject.SetActive(true);
        str = string.Empty;
        foreach (keyBtn k in keyBtn.keys)
        {
            str += k.tvalue;
        }

        text.text = str;

        // Four letters give a text 212 wide and a box 269 wide.
        int width = str.Length * 53;

        trect.sizeDelta = new Vector2(width, 89);

        rect.sizeDelta = new Vector2(57 + width, 100);

    }
    public void cuowu()
    {
        Sequence seq = DOTween.Sequence();
        seq.Append(rect.DOLocalMoveX(-10, 0.1f));
        seq.Append(rect.DOLocalMoveX(10, 0.1f));
        // Two yoyo loops of the left-right pair make a short shake; the box is then recentred and
        // hidden, and str is cleared.
        seq.SetLoops(2, LoopType.Yoyo).OnComplete(() =>
        {
            rect.anchoredPosition = new Vector2(0, 0);
            rect.gameObject.SetActive(false);
            str = null;
        });
    }

    
    Text Get()
    {
        Text t;

        if (beiy.Count > 0)
        {
            t = beiy[0];
            t.gameObject.SetActive(true);
            beiy.RemoveAt(0);
        }
        else
        {
            Transform obj = Instantiate(textpre);
            obj.SetParent(Game);
            t = obj.GetComponent<Text>();
        }

        // Each letter starts at the box position; Textbuild then overrides its local position.
        t.transform.position = rect.position;
        t.transform.localScale = Vector2.one;

        return t;
    }

    public void zhenque(List<Vector3> position, float vSize)
    {
        Textbuild();

        float size = vSize / 100.0f;
        for (int i = 0; i < now.Count; i++)
        {
            
            // position needs an entry for each letter, and each letter is scaled to vSize / 100.
            StartCoroutine(move(position[i],size,i));
        }
        // Clearing now is safe here, because move reads now[n] before its first yield and
        // StartCoroutine runs that part at once.
        now.Clear();
    }

    public void Eword()
    {
        Textbuild();

        for (int i = 0; i < now.Count; i++)
        {
            StartCoroutine(move(Ewposition, 0.5f, i));
        }
        now.Clear();
    }


    IEnumerator move(Vector3 position, float scal, int n)
    {
        Text t = now[n];

        if(n == 0)
        {
            // The first letter waits only one frame; letter n waits 0.1 * n seconds.
            yield return null;
        }
        else
            yield return new WaitForSeconds(0.1f * n);

        t.transform.DOMove(position, 0.3f);
        t.transform.DOScale(scal, 0.3f);
        yield return new WaitForSeconds(0.3f);
        t.gameObject.SetActive(false);
        beiy.Add(t);
    }

    void Textbuild()
    {
        // str must hold at least one letter on the first call, which reads chars[0].
        char[] chars = str.ToCharArray();
        int ln = chars.Length;

        // Letters are centred 53 apart, so four letters sit at -79.5, -26.5, 26.5 and 79.5 from
        // lp.
        float twoPos = -(ln - 1) / 2.0f * 53;

        Text t;
        int first = 0;
        Vector3 pos;
        // lp equal to Vector3.one marks the first call; the first letter's spawn point then
        // becomes the origin lp for every later word.
        if (lp == Vector3.one)
        {
            t = Get();
            lp = t.transform.localPosition;
            pos = lp;
            pos.x += twoPos;
            t.transform.localPosition = pos;

            t.text = chars[0].ToString();
            first = 1;
            now.Add(t);
        }
        else
        {
            pos = lp;
            // Taking 53 off offsets the loop's pre-increment, so the first letter lands on twoPos.
            pos.x = pos.x + twoPos - 53;
        }
        for (int i = first; i < ln; i++)
        {

            t = Get();
            pos.x += 53;
            t.transform.localPosition = pos;

            t.text = chars[i].ToString();
            now.Add(t);
        }

        rect.gameObject.SetActive(false);
    }
}
