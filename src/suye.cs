/*
 * Tracks the leaf count and the tree's growth stage. On the first Awake of a session the count is
 * derived from the number of finished levels, and Grownum, a stage from 1 to 19, is set from it;
 * both are static and shared. Stage s begins when the count reaches levelnum[s-1], so the
 * properties give progress within the current stage and the size of the next one. addsuye raises
 * the count at once and lets leaf icons count the text up, and Growchange must be called to move
 * Grownum.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TORVONO;
using DG.Tweening;

public class suye : MonoBehaviour {
    public Text suyenum;
    private static int num =-1;
    public static int lznum
    {
        // Leaves needed for the whole current stage: with Grownum 5 it is 240 - 90 = 150.
        get { return levelnum[Grownum] - levelnum[Grownum-1]; }
    }
    public static int lnum
    {
        // Leaves earned within the current stage: 115 leaves at stage 5 gives 25.
        get { return num - levelnum[Grownum-1]; }
    }

    public static int nextlznum
    {
        get
        {
            // Returns 0 at stage 19, which has no following entry in levelnum.
            if (Grownum + 1 < levelnum.Length)
            {
                return levelnum[Grownum + 1] - levelnum[Grownum];
            }
            return 0;
        }
    }

    private static int Grownum = 1;
    public Transform yeArc;
    public static suye single;
    public Transform yeimage;
    void Awake()
    {
        single = this;
        int a = PlayerPrefs.GetInt("space_nowL");
        int b = PlayerPrefs.GetInt("space_finishnum");
        // Keeps the finished count at least as high as "space_nowL".
        if (a > b)
        {
            PlayerPrefs.SetInt("space_finishnum", a);
        }
        if (num == -1)
        {
            int nn = PlayerPrefs.GetInt("space_finishnum");
                // Leaves per finished level rise in tiers: 2 for the first 10, 3 up to 35, 4 up to
                // 195, 6 up to 435, then 8. So 40 finished levels give 95 + 5 × 4 = 115.
                if (nn<11)
                {
                    num = 2 * nn;
                }
                else if (nn<36)
                {
                    num = 20 + (nn - 10) * 3;
                }
                else if (nn < 196)
                {
                    num = 95 + (nn-35) * 4;
                }
                else if (nn < 436)
                {
                    num = 735 + (nn - 195) * 6;
                }
                else
                {
                    num = 2175 + (nn - 435) * 8;
                }
            Grownum = Grow();
        }
        suyenum.text = num.ToString();
    }
    public static Sprite Growsprite()
    {
        string str=null;
        if (Grownum>9)
        {
            str = "new2/shu";
        }
        else
        {
            str = "new2/shu0";
        }
        str += Grownum.ToString();
        Sprite sp = Resources.Load<Sprite>(str);
        return sp;
    }

    private static int Grow()
    {
        // Each comparison is one less than an entry of levelnum, so the stage matches those
        // thresholds: 115 leaves passes 89 and gives stage 5.
        int stage = 1;

        if (num > 4799)
        {
            stage = 19;
        }else if(num>4499)
        {
            stage = 18;
        }else if(num>4199)
        {
            stage = 17;
        }else if(num>3899)
        {
            stage = 16;
        }else if(num>3509)
        {
            stage = 15;
        }else if(num>3119)
        {
            stage = 14;
        }else if(num>2759)
        {
            stage = 13;
        }else if(num>2399)
        {
            stage = 12;
        }else if(num>2039)
        {
            stage = 11;
        }else if(num>1679)
        {
            stage = 10;
        }else if(num>1319)
        {
            stage = 9;
        }else if(num>959)
        {
            stage = 8;
        }else if(num>569)
        {
            stage = 7;
        }else if(num>239)
        {
            stage = 6;
        }else if(num>89)
        {
            stage = 5;
        }else if(num>29)
        {
            stage = 4;
        }else if(num>7)
        {
            stage = 3;
        }else if(num>1)
        {
            stage = 2;
        }
        return stage;
    }

    /// <summary>
    /// Returns true only when the stage has moved, and stores the new stage.
    /// </summary>
    public static bool Growchange()
    {
        int stage = Grow();
        if (stage != Grownum)
        {
            Grownum = stage;
            return true;
        }
        
        return false;
    }

    private static int[] levelnum = new int[] {0,2,8,30,90,240,570,960,1320,1680,2040,2400,2760,3120,3510,3900,
        4200,4500,4800,5055};
    /// <summary>
    /// _num takes the count before the gain. One icon per leaf, spaced 0.1 s apart, adds one to the
    /// text when it arrives; an n of 0 or less spawns none.
    /// </summary>
    public void addsuye(int n,Transform parent,float delay)
    {
        _num = num;
        for (int i = 0; i < n; i++)
        {
            delay += 0.1f;
            StartCoroutine(addactor(parent, delay));
        }
        // The count is raised before the icons land, so lnum and Growchange already see the new
        // total.
        num += n;

    }
    IEnumerator addactor(Transform parent, float time)
    {
        yield return new WaitForSeconds(time);
        Transform tran = Instantiate(yeArc);
        tran.SetParent(parent);
        tran.localScale = Vector3.one;
        tran.localPosition = Vector2.zero;
        tran.GetComponent<ArcMove>().end = yeimage.transform.position;
        yield return new WaitForSeconds(0.5f);
        _num++;
        suyenum.text = _num.ToString();
    }
    private int _num = 0;
}
