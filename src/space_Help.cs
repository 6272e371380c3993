/*
 * Runs a two-page help panel. A swipe moves rect between page 0 at x 0 and page 1 at x -800, while
 * a looping demo moves the hand shou across four buttons, switching on their marks, connecting
 * lines and captions. Helpbtn shows a copy of the panel on the ShareClass.zhepanl overlay; skip
 * slides it out, hides the overlay and destroys it. Disabling the panel also destroys it.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class space_Help : MonoBehaviour {

    public RectTransform shou;
    public helpbtn[] Hbtn;
    public helpxian[] Hsx;
    public Hxuxian hx;
    public GameObject[] btn;
    public GameObject[] Text;
    public Image[] dian;
    public Sprite[] im;
    float sposx;
    float jposx;
    public RectTransform rect;
    int type = 0;


	// Use this for initialization
	void Start () {
        StartCoroutine(Actor());
	}
    private void OnDisable()
    {
        Destroy(gameObject);
    }
    // Update is called once per frame
    void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            // A new press stops any page slide in progress, so the swipe starts from the current
            // offset.
            rect.DOKill();
            sposx = Input.mousePosition.x;
        }
        if (Input.GetMouseButtonUp(0))
        {
            jposx = Input.mousePosition.x;
            // A press and release at the same x changes nothing; right-to-left goes to the next
            // page and left-to-right to the previous one.
            if (jposx == sposx)
                return;
            if (sposx < jposx)
            {
                indexchange(-1);

            }
            else
            {
                indexchange(+1);
            }
        }
    }

    public void Helpbtn()
    {
        ShareClass.zhepanl.SetActive(true);
        // The copy is made from this instance and slides in from x -1000, because From() treats
        // that value as the start.
        Transform obj = Instantiate<Transform>(transform);
        obj.SetParent(ShareClass.zhepanl.transform);
        obj.localScale = Vector3.one;
        obj.DOLocalMoveX(-1000, 0.3f).From();
    }

    public void indexchange(int n)
    {
        type += n;
        // type is clamped to 0 or 1; a swipe past either end only resets it and returns without
        // moving.
        if(type > 1)
        {
            type = 1;
            return;
        }
        if(type < 0)
        {
            type = 0;
            return;
        }
        float twoPosx;
        float time;
        if (type == 0)
        {

            btn[1].SetActive(false);
            dian[1].sprite = im[0];
            twoPosx = 0;
            // Duration scales with the distance left: going from x -400 back to 0 takes 0.3 * 400
            // / 800 = 0.15 seconds, and a full 800 takes 0.3.
            time = 0.3f * -rect.anchoredPosition.x / 800f;

        }
        else
        {

            btn[0].SetActive(false);
            dian[0].sprite = im[0];
            twoPosx = -800;
            time = 0.3f * (rect.anchoredPosition.x + 800) / 800f;
        }
        // The callback reads type when the slide ends, then shows that page's button and marks its
        // dot with im[1].
        rect.DOLocalMoveX(twoPosx, time).OnComplete(() =>
        {
            btn[type].SetActive(true);
            dian[type].sprite = im[1];
        });

    }


    IEnumerator Actor()
    {
        int pos;

        bool pan = true;
        // Each loop is four timed hand moves, each followed by a one-second wait except the last,
        // and then a reset.
        yield return new WaitForSeconds(0.3f);
        while (true)
        {
            shou.gameObject.SetActive(true);
            pan = true;
            shou.DOLocalMoveX(-150, 1).OnUpdate(() =>
            {
                // pos is reused here to hold an integer hand coordinate.
                pos = (int)shou.anchoredPosition.x;
                // pan makes the first step fire once, when the hand passes -190 on its way to
                // -150.
                if (pos > -190 && pan)
                {
                    pan = false;
                    Hbtn[0].set();
                    hx.setPoint(new Vector2(-150, 0));
                    hx.xiuzhen();
                    Text[0].SetActive(true);
                }
            });
            yield return new WaitForSeconds(1);
            pan = true;
            shou.DOLocalMoveX(150, 1)
                .OnUpdate(() =>
                {
                    pos = (int)shou.anchoredPosition.x;
                    if (pos > 110 && pan)
                    {
                        pan = false;
                        Hbtn[1].set();
                        Hsx[0].set();
                        hx.setPoint(new Vector2(150, 0));
                        Text[1].SetActive(true);
                    }
                    // hx.xiuzhen is called on every frame of the move, not only at the trigger.
                    hx.xiuzhen();
                });
            yield return new WaitForSeconds(1);
            pan = true;
            shou.DOLocalMove(new Vector3(0, 150), 1)
                .OnUpdate(() =>
                {
                    pos = (int)shou.anchoredPosition.y;
                    if (pos > 112 && pan)
                    {
                        Hbtn[2].set();
                        Hsx[1].set();
                        hx.setPoint(new Vector2(0, 150));
                        Text[2].SetActive(true);
                    }
                    hx.xiuzhen();
                });
          
            yield return new WaitForSeconds(1);
            pan = true;
            shou.DOLocalMoveY(-150, 0.5f)
                .OnUpdate(() =>
                {
                    pos = (int)shou.anchoredPosition.y;
                    if (pos < -110 && pan)
                    {
                        Hbtn[3].set();
                        Hsx[2].set();
                        // On the last step hx is hidden instead of being given a new point.
                        hx.gameObject.SetActive(false);
                        Text[3].SetActive(true);
                    }
                    hx.xiuzhen();
                });
            yield return new WaitForSeconds(2);
            // After a two-second pause, all four buttons, the captions and the three lines are
            // cleared, and the hand goes back to x -350 for two more seconds before the loop
            // repeats.
            for (int i = 0; i < 4; i++)
            {
                Hbtn[i].clear();
                Text[i].SetActive(false);
            }
            for (int i = 0; i < 3; i++)
                Hsx[i].clear();

            shou.anchoredPosition = new Vector2(-350, 0);
            yield return new WaitForSeconds(2);
        }
     
    }

    public void skip()
    {
        transform.DOLocalMoveX(1000, 0.3f).OnComplete(() =>
        {
            ShareClass.zhepanl.SetActive(false);
            Destroy(gameObject);
        });
    }


    public void valuechange(Vector2 p)
    {
        Debug.LogError("change:"+p.x);
    }

   
}
