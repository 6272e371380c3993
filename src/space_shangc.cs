/*
 * Runs the coin shop panel with a time-limited special offer. Awake registers the instance in
 * single and hides it, and shangcbtn opens it over ShareClass.zhepanl. OnEnable asks timeSecond
 * how long the special has left; if that is positive, it shows the taller layout and timerun
 * counts it down. buyAction starts a purchase and closes the panel, while back closes it and hands
 * over to freep.freeAction.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using KHD;

public class space_shangc : MonoBehaviour {
    /// <summary>
    /// Coin amounts are indexed by the buyAction argument, which also selects product id n + 10.
    /// </summary>
    int[] coin = new int[] { 1000, 250, 750, 1375, 3000, 6500, 18750 };

    public space_Freepanl freep;

    public RectTransform sc;

    int time;

    public GameObject special;
    public Text timeText;

    public Image zuo;
    public Image you;
    public Sprite[] deng;


    public static space_shangc single;

    private void Awake()
    {
        single = this;

        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// Returns the seconds left in a four-hour (14400 s) window started at "sctime". With no start
    /// stored it gives 14400, and 3600 s elapsed gives 10800. Once past four hours it gives 14400
    /// again only on the day stored in "speDate", and 0 otherwise.
    /// </summary>
    public static int timeSecond()
    {
        int sc = 0;

        if (PlayerPrefs.HasKey("sctime"))
        {
            string time = PlayerPrefs.GetString("sctime");
            DateTime t = Convert.ToDateTime(time);
            TimeSpan tspan = DateTime.Now - t;
            if (tspan.TotalSeconds > 4 * 60 * 60)
            {
                string date = PlayerPrefs.GetString("speDate");
                DateTime t2 = Convert.ToDateTime(date);
                if (t2.Date == DateTime.Now.Date)
                {
                    sc = 4 * 60 * 60;
                }
                else
                {
                    sc = 0;
                }
            }
            else
            {
                sc = 4 * 60 * 60 - (int)tspan.TotalSeconds;
            }
        }
        else
        {
            sc = 4 * 60 * 60;
        }
       

        // A full 14400 starts a new window: the next date is set 3 to 6 days ahead, since
        // Random.Range excludes its upper int bound, and the start is set to now.
        if (sc == 4*60*60)
        {
            int time2 = UnityEngine.Random.Range(3, 7);
            string date = DateTime.Now.AddDays(time2).ToShortDateString();
            PlayerPrefs.SetString("speDate", date);

            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            PlayerPrefs.SetString("sctime", now);
        }
        return sc;
        
    }
    private void OnEnable()
    {
        int num = 0;
        time = space_shangc.timeSecond();
        
        if (time > 0)
        {
            sc.sizeDelta = new Vector2(960, 1680);
            special.SetActive(true);
            StartCoroutine(timerun());
            num = 1;
        }
        else
        {
            special.SetActive(false);
            sc.sizeDelta = new Vector2(960, 1370);
        }
        // deng[1] is used while the special is live, deng[0] otherwise.
        zuo.sprite = deng[num];
        you.sprite = deng[num];
    }

    IEnumerator timerun()
    {
        while (time > 0)
        {
            int hh = time / 3600;
            int mm = time % 3600;
            int ss = mm;
            mm = mm / 60;
            ss = ss % 60;
            // Hours are not padded, so 14399 shows as 3:59:59.
            timeText.text = string.Format("{0}:{1:00}:{2:00}", hh, mm, ss);
            time--;
            yield return new WaitForSeconds(1);
        }
        special.SetActive(false);
        sc.sizeDelta = new Vector2(960, 1370);
    }

    public void shangcbtn()
    {
        FlurryAnalytics.Instance.LogEvent("[Shangc]" + ShareClass.scen);
        FlurryAnalytics.Instance.LogEvent("[Shangc]Total");
        if(ShareClass.scen == "Game")
            FlurryAnalytics.Instance.LogEventWithParameters("[Space_Guan]sc", space_GameControl.flurrDic);
        PlaySound.Psound.playsound(0);

        int num = PlayerPrefs.GetInt("Tosc");
        // "Tosc" counts how often the shop is opened.
        PlayerPrefs.SetInt("Tosc", ++num);

        

        ShareClass.zhepanl.SetActive(true);
        gameObject.SetActive(true);


        // buyAction and back leave sc at scale 0, and this tween grows it back from there.
        sc.DOScale(1, 0.3f);





    }

    public void buyAction(int n)
    {
        Spesale.speflag = false;
        UnityInAppsIntegration.Appcoin = coin[n];
        UnityInAppsIntegration.THIS.BuyProductID(n + 10);
        PlaySound.Psound.playsound(0);
        sc.DOScale(0, 0.3f).OnComplete(() =>
        {
            gameObject.SetActive(false);
            ShareClass.zhepanl.SetActive(false);
        });
    }

    public void back()
    {
        PlaySound.Psound.playsound(0);

        sc.DOScale(0, 0.3f).OnComplete(() =>
        {
            gameObject.SetActive(false);
            // freeAction either shows the free panel on the overlay or hides the overlay, so the
            // overlay is left to it here.
            freep.freeAction();
        });
        


    }


}
