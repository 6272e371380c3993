/*
 * Offers a free-reward panel with a rewarded-video button and a rating button. freeAction runs on
 * a template: it reads PlayerPrefs and ad state to choose which offers to show, clones the
 * template under the ShareClass.zhepanl overlay, sizes the clone, scales it in and logs the
 * choice. The buttons then act on the clone: ratebtn and backbtn close it, and free and timeActor
 * keep the video button locked for an hour after the time stored in "Freetime". Disabling any
 * instance destroys it.
 */
using DG.Tweening;
using KHD;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class space_Freepanl : MonoBehaviour
{

    public Image Freebtn;
    public Text freet;
    public Button jiliobj;
    public GameObject rateobj;

    private Transform clone;
    private space_Freepanl myf;
    private string time;

    private void OnDisable()
    {
        Destroy(gameObject);
    }
     
    public void freeAction ()
    {
        // The analytics label names the offers shown: video only, rating only, or both.
        string[] pan = { "jili","rate","all"};
        int num = -1;

        bool showJili = true;
        bool showRate = true;

        int high = 810;
        // Below 60 on "space_finishnum" the panel does not show and the overlay is hidden.
        if (PlayerPrefs.GetInt("space_finishnum") < 60)
        {
            ShareClass.zhepanl.SetActive(false);
            return;
        }



        if (!PlayerPrefs.HasKey("rted"))
        {
         
            // "scted" counts how often the rating offer was shown: an absent key becomes 1, values
            // 1 to 3 step up to 2 to 4, and 4 hides the offer, so it shows at most four times
            // while "rted" is unset.
            if (PlayerPrefs.HasKey("scted"))
            {
                int sct = PlayerPrefs.GetInt("scted");
                if (sct < 4)
                {
                    sct++;
                    PlayerPrefs.SetInt("scted", sct);
                    num++;
                }
                else
                {
                    showRate = false;
                    // Panel height drops from 810 to 610 whenever one offer is left out.
                    high = 610;
                }

            }
            else
            {
                PlayerPrefs.SetInt("scted", 1);
                num++;
            }
        }
        else
        {
            showRate = false;
            high = 610;
        }

        if (!AD.ad.hascash)
        {
            high = 610;
            // With no ad cached, a cache is requested and the video offer is left out this time.
            AD.ad.cache();

            showJili = false;
            num += 2;
        }

        // With neither offer available the panel is not shown.
        if ((!showJili && !showRate))
        {
            ShareClass.zhepanl.SetActive(false);
            return;
        }

        AD.ad.is_space = true;



        // The clone starts at the overlay centre with zero scale, so Doaction(true) grows it in
        // over 0.3 seconds.
        clone = Instantiate<Transform>(transform, ShareClass.zhepanl.transform, true);

        clone.localPosition = Vector3.zero;
        clone.localScale = Vector3.zero;
        clone.GetComponent<RectTransform>().sizeDelta = new Vector2(900, high);

        myf = clone.GetComponent<space_Freepanl>();
        AD.ad.spce_free = myf;

        myf.jiliobj.gameObject.SetActive(showJili);
        myf.rateobj.SetActive(showRate);

        Doaction(true);

        // free runs on the clone, so the countdown coroutine and its button belong to the shown
        // panel.
        if (showJili)
        {
            myf.free();
        }

        Dictionary<string, string> dic = new Dictionary<string, string>();

        dic.Add("Freepanlload", pan[!showRate ? 0 : showJili ? 2 : 1]);

        FlurryAnalytics.Instance.LogEventWithParameters("[Freepanl]", dic);
    }
    /// <summary>
    /// Opening scales the clone; closing scales this instance, so backbtn must be
    /// called on the clone.
    /// </summary>
    public void Doaction(bool n)
    {
        if (n)
        {
            clone.DOScale(Vector3.one, 0.3f);
        }
        else
        {
            transform.DOScale(Vector3.zero, 0.3f);
        }
    }
    public void backbtn()
    {
        Doaction(false);

        PlaySound.Psound.playsound(0);

        StartCoroutine(guanbi());
    }

    /// <summary>
    /// Waits out the 0.3-second scale-down before destroying the panel and hiding the overlay.
    /// </summary>
    IEnumerator guanbi()
    {
        yield return new WaitForSeconds(0.3f);

        Destroy(gameObject);
        ShareClass.zhepanl.SetActive(false);
    }
    public void ratebtn()
    {
        FlurryAnalytics.Instance.LogEvent("[RT-2]FreePanl-Special");
        PlaySound.Psound.playsound(0);

        // Setting "rted" keeps the rating offer from showing again, and the reward is 200 coins.
        PlayerPrefs.SetInt("rted", 1);

        ShareClass.rate();
        scjinbi.single.addcoin(200);

        backbtn();
    }

    public void jili()
    {
        PlaySound.Psound.playsound(0);

        // The button is locked and greyed at once; in this class only timeActor unlocks it again.
        jiliobj.interactable = false;
        Freebtn.color = new Color(200/255f, 200 / 255f, 200 / 255f,100/255f);
        freet.color = Color.white;

        FlurryAnalytics.Instance.LogEvent("[Freehint]jilibtn");

        PlaySound.Psound.playsound(0);


        AD.ad.jili();
    }

    public void free()
    {
        if (PlayerPrefs.HasKey("Freetime"))
        {
            time = PlayerPrefs.GetString("Freetime");
            DateTime t = Convert.ToDateTime(time);

            TimeSpan tspan = DateTime.Now - t;

            // Only a stored time less than an hour old starts the countdown; otherwise the button
            // is left as it is.
            if (tspan.TotalSeconds < 3600)
            {
                StartCoroutine(timeActor());
            }
        }
    }

    IEnumerator timeActor()
    {
        jiliobj.interactable = false;
        Freebtn.color = new Color(200 / 255f, 200 / 255f, 200 / 255f,100/255f);

        DateTime t = Convert.ToDateTime(time);
        TimeSpan tspan = DateTime.Now - t;

        // The remaining seconds are computed once and then counted down one per second: 600
        // seconds elapsed gives 3000, shown as 00:50:00.
        int times = 3600 - (int)tspan.TotalSeconds;

        int mm = 0;
        int ss = 0;
        int hh = 0;

        while (times > 0)
        {
            hh = times / 3600;
            mm = times % 3600;
            ss = mm;
            mm = mm / 60;
            ss = ss % 60;
            freet.text = string.Format("{0:00}:{1:00}:{2:00}", hh, mm, ss);

            times--;
            yield return new WaitForSeconds(1);
        }

        // At zero the button is unlocked and its colours are restored.
        freet.text = "Watch a video";

        jiliobj.interactable = true;
        Freebtn.color = new Color(1, 1, 1, 1);
        freet.color = new Color(26 / 255f, 101 / 255f, 145 / 255f);
    }
}
