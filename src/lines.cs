/*
 * Draws line segments between consecutive selected keys in keyBtn.keys, keeping drawn segments in
 * Nsl and hidden ones in bsl for reuse. change runs after a key is added or removed: it moves
 * xline's anchor to the last key and then either retires the newest segment or adds one. clear
 * hides every segment and xline.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class lines : MonoBehaviour {
    public Xline xline;

    public Transform sline;

    List<sline> bsl = new List<sline>();
	List<sline> Nsl = new List<sline>();

    void Start() {
        keyBtn.line = this;
    }

    public void change()
    {
        int n = keyBtn.keys.Count;
        // At least one key is needed, since index n - 1 is read.
        Vector2 p = keyBtn.keys[n - 1].Rect.anchoredPosition;
        xline.setPoint(p);

        // More segments than gaps between keys means a key was removed, so the newest segment goes
        // back to the pool.
        if (Nsl.Count > n - 1)
        {
            int m = Nsl.Count - 1;
            sline s = Nsl[m];
            s.gameObject.SetActive(false);
            Nsl.RemoveAt(m);
            bsl.Add(s);
        }
        else
        {
            if (n < 2)
                return;
            sline s = getsline();
            Vector2 pos = keyBtn.keys[n - 2].Rect.anchoredPosition;
            s.setPosition(pos, p);

            Nsl.Add(s);
        }
    }

    sline getsline()
    {
        sline bl = null;
        if(bsl.Count > 0)
        {
            bl = bsl[0];
            bsl.RemoveAt(0);
        }

        else
        {
            Transform obj = Instantiate(sline);
            obj.SetParent(transform);
            obj.localScale = Vector2.one;
            // As the first sibling, the segment renders behind the keys.
            obj.SetAsFirstSibling();
            bl = obj.GetComponent<sline>();
        }

        return bl;
    }

    public void clear()
    {
        foreach(sline s in Nsl)
        {
            s.gameObject.SetActive(false);
            bsl.Add(s);
        }
        Nsl.Clear();
        xline.gameObject.SetActive(false);
    }
   

}
