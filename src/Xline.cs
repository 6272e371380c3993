/*
 * Draws a stretchable line from a fixed anchor to the current touch, and scrolls four tiles in an
 * endless loop. setPoint places the anchor and arms the line. On each frame with exactly one
 * touch, Update moves cancao to the finger and, while havep is set, xiuzhen rotates and resizes
 * this RectTransform to reach it. Lifting the finger hides the line and disarms it.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class Xline : MonoBehaviour
{


    Vector3 position;
    public bool havep;

    RectTransform mRec;

    public List<RectTransform> rtran;

    public RectTransform cancao;
    void Start()
    {
        mRec = transform.GetComponent<RectTransform>();
        // move runs once from Start, and the sequence it builds loops forever.
        move();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                // A z of 100 sets the depth used in the screen-to-world conversion; the finger
                // position is read through Input.mousePosition rather than from the touch itself.
                position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
                cancao.position = position;

            }
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
                cancao.position = position;
            }
            // The Ended check runs before the havep check, so the line is not stretched again on
            // the frame the finger lifts.
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                gameObject.SetActive(false);
                havep = false;
            }
            if (havep)
            {
                xiuzhen();
            }
        }
    }

    void xiuzhen()
    {
        // Angle and length come from the anchor-to-finger vector: for t=(30,40) and k=(0,0) the
        // angle is 53.13 degrees and the width is 50, with a fixed thickness of 4.
        Vector2 t = cancao.anchoredPosition;
        Vector2 k = mRec.anchoredPosition;
        Vector2 resVec = t - k;

        float resAngle = Mathf.Atan2(resVec.y, resVec.x) * 180.0f / Mathf.PI;

        float le = Mathf.Sqrt(resVec.y * resVec.y + resVec.x * resVec.x);

        mRec.sizeDelta = new Vector2(le, 4);
        transform.rotation = Quaternion.Euler(0, 0, resAngle);
    }

    public void setPoint(Vector2 vec)
    {
        transform.GetComponent<RectTransform>().anchoredPosition = vec;
        gameObject.SetActive(true);

        havep = true;

    }


    void move()
    {
        for (int i = 0; i < 4; i++)
        {
            // Tiles start 700 units apart at -700, 0, 700 and 1400, and each moves 700 to the
            // right over 10 seconds.
            rtran[i].anchoredPosition = new Vector2(-700f + i * 700f, 0f);
        }
        Sequence seq = DOTween.Sequence();
        for (int i = 0; i < 4; i++)
        {
            seq.Insert(0f, rtran[i].transform.DOLocalMoveX(700 * i, 10f).SetEase(Ease.Linear));
        }
        // After each pass the last tile in the list is put back at -700 and moved to the front of
        // rtran.
        seq.AppendCallback(
            () =>
            {
                RectTransform rt = rtran[3];
                rt.anchoredPosition = new Vector2(-700, 0);
                rtran.RemoveAt(3);
                rtran.Insert(0, rt);
            });
        seq.SetLoops(-1); ;
    }
}
