/*
 * A letter key on the word board. Pressing a key and dragging across others builds the word in the
 * static list keys, which all keys share. Re-entering the second-to-last key steps back one
 * letter, and each change refreshes the word text and the connecting line. Setting rectposition
 * moves a key, animating it along curves through the board centre once it has been placed. clear
 * resets every selected key and the line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TORVONO;

public class keyBtn : MonoBehaviour
{
    public Image yinimage;
    public Sprite[] sp;

    public Image keyimage;
    public Text text;
    public RectTransform Rect;
    public bool hasvalue=false;

    /// <summary>
    /// Selected keys in the order they were chosen; the last entry is the end of the current path.
    /// </summary>
    public static List<keyBtn> keys = new List<keyBtn>();


    public static space_GameControl gam;
    public static lines line;
    public static bool press = false;
    

    public string tvalue
    {
        get { return text.text; }
        set { text.text = value; }
    }
    public Vector2 rectposition
    {
        // The first assignment places and shows the key at once; later ones animate the move with
        // startActor.
        set
        {
            if (hasvalue==true)
            {
                StartCoroutine(startActor(value));
            }
            else
            {
                hasvalue=true;
                Rect.anchoredPosition = value;
                gameObject.SetActive(true);
            }
        }
    }

    IEnumerator startActor(Vector2 position)
    {
        transform.DOLocalRotate(new Vector3(0, 0, -360), 0.3f, RotateMode.LocalAxisAdd);
        transform.DOScale(new Vector3(0.75f, 0.75f, 1), 0.3f);

        Vector2 start = Rect.anchoredPosition;
        float c = 1;
        // Control point for a quadratic Bézier curve from start to the centre. With c = 1, start
        // (100, 0) gives middle (50, -100), so the key swings sideways instead of moving in a
        // straight line.
        Vector2 middle = new Vector2(start.y / c + start.x / 2, -start.x / c + start.y / 2);
        float timer = 0;
        float time = 0;
        Vector2 pos1, pos2, pos3;
        while (true)
        {
			timer+=Time.deltaTime;
            // Clamping makes timer reach exactly 0.3, so time ends at 1 and the equality check
            // below ends the loop.
            if (timer>0.3f)
            {
				timer=0.3f;
            }
			time=timer/0.3f;
            pos1=Vector2.Lerp(start,middle,time);
            pos2=Vector2.Lerp(middle,Vector2.zero,time);
            pos3=Vector2.Lerp(pos1,pos2,time);
            Rect.anchoredPosition=pos3;
            yield return null;
            if (timer==0.3f)
            {
                Rect.anchoredPosition=Vector2.zero;
                break;   
            }
        }

        yield return new WaitForSeconds(0.1f);
        transform.DOLocalRotate(new Vector3(0, 0, 0), 0.3f, RotateMode.LocalAxisAdd);
        transform.DOScale(Vector3.one, 0.3f);

        // Second leg, from the centre out to the new position, with the control point built the
        // same way from the destination.
        start = position;
        middle = new Vector2(start.y / c + start.x / 2, -start.x / c + start.y / 2);
        timer = 0;
        while (true)
        {
            timer += Time.deltaTime;
            if (timer > 0.3f)
            {
                timer = 0.3f;
            }
            time = timer / 0.3f;
            pos1 = Vector2.Lerp(Vector2.zero, middle, time);
            pos2 = Vector2.Lerp(middle, start, time);
            pos3 = Vector2.Lerp(pos1, pos2, time);
            transform.localPosition = pos3;
            yield return null;
            if (timer == 0.3f)
            {
                Rect.anchoredPosition = position;
                break;
            }
        }

    }

    void OnMouseDown()
    {
        press = true;
        panduan();
    }

    void OnMouseEnter()
    {
        if (press)
        {
            panduan();
        }
    }

    void panduan()
    {
        if (ShareClass.zhepanl.activeSelf || ShareClass.Epanlf)
        {
            return;
        }
        PlaySound.Psound.playsound(1);
        int count = keys.Count;
        bool changed = false;
        // Dragging back onto the key before the last one undoes the last key: with keys A, B, C,
        // entering B removes C and leaves A, B.
        if (count > 1 && keys[count - 2] == this)
        {
            keys[count - 1].transform.localScale = Vector3.one;
            keys[count - 1].gaibianzt(0);
            keys.RemoveAt(count - 1);
            changed = true;
        }
        else
        {
            // A key already in the path is ignored, so each key is used at most once per word.
            if (keys.Contains(this))
            {
                return;
            }
            // oncomplete runs just before the first key of a new word is added.
            if (count==0)
            {
               tishi.single.oncomplete();
            }
            keys.Add(this);
            changed = true;
            gaibianzt(1);
        }
        if (changed)
        {
            gam.xText.gengxingtext();
            line.change();
        }
    }

    void gaibianzt(int type)
    {
        keyimage.sprite = sp[type];
        if (type==0)
        {
            yinimage.gameObject.SetActive(false);
            // yinactor is started by name, which lets StopCoroutine with the same string stop it;
            // DOKill stops any fade still running.
            StopCoroutine("yinactor");
            yinimage.DOKill();
        }
        else
        {
            yinimage.gameObject.SetActive(true);
            yinimage.color = new Color(1, 1, 1, 0);
            StartCoroutine("yinactor");
        }
    }
    IEnumerator yinactor()
    {
        yinimage.DOFade(1, 0.4f);
        yield return new WaitForSeconds(0.4f);
        yinimage.DOFade(0, 0.4f);
    }

    /// <summary>
    /// Deselects every key and empties the list before clearing the line, so the next press starts
    /// a new word.
    /// </summary>
    public static void clear()
    {
        foreach (keyBtn key in keys)
        {
            key.gaibianzt(0);
        }
        keys.Clear();


        line.clear();
    }
}
