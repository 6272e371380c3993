/*
 * Draws attention to the hint button. After 12 seconds without a mouse release, or once cuowunum
 * reaches 5, the button shakes and its glow jumps to full. The one-second countdown pauses while
 * ShareClass.zhepanl is active, and every shake resets both counters through clear.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class hintBtnshake : MonoBehaviour {
    private static int timenum = 12;
    public Image yim;
    public Vector3 v;
    public static int cuowunum;

	// Use this for initialization
	void Start () {
        timeMove();
        v = transform.localPosition;
        shan();
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonUp(0))
        {
            timenum = 12;
        }

        if (cuowunum==5)
        {
            shake();
        }
	}

    void timeMove()
    {
        // Rescheduling first keeps the tick running even when the method returns early while the
        // panel is up.
        Invoke("timeMove", 1);
        if (ShareClass.zhepanl.activeSelf)
        {
            return;
        }
        timenum--;
        if (timenum == 0)
        {
            shake();
        }
    }  

    void shan()
    {
        Sequence s = DOTween.Sequence();
        s.Append(yim.DOFade(1,1.5f));
        s.Append(yim.DOFade(0, 1.5f));
        s.OnComplete(delegate(){yim.color=new Color(1,1,1,0);});
        s.SetLoops(-1);
    }

    private  void shake()
    {
        yim.color = Color.white;
        Sequence s = DOTween.Sequence();
        s.Append(transform.DOLocalMoveX(v.x -15, 0.15f));
        s.Append(transform.DOLocalMoveX(v.x +15, 0.15f));
        s.SetLoops(2,LoopType.Yoyo);
        s.OnComplete(delegate() { transform.localPosition = v; });

        clear();
    }

    public static void clear()
    {
        timenum = 12;
        cuowunum = 0;
    }
}
