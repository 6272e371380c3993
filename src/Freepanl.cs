/*
 * Builds and runs the free-coin panel. freeAction decides whether to offer a rewarded video, a
 * rating button or both, and clones this panel under the shared cover panel at a matching height.
 * It hands the clone to AD so the reward callback can reach it, then logs which offers were shown.
 * free and timeActor grey out the video button and count down the rest of one hour since the
 * stored "Freetime", enabling the button again at zero. ratebtn and jili record the choice, and
 * the panel shrinks and destroys itself on close.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DeadMosquito.AndroidGoodies;
using TORVONO;

public class Freepanl : MonoBehaviour
{
	//免费按键和事件
    public Image Freebtn;
    public Text freet;
    public Button jiliobj;
    public GameObject rateobj;
    Transform clone;
    Freepanl myf;
    string time;
    public void freeAction()
    {
        // The analytics label names the offers shown: video only, rating only, or both.
        string[] labels = new string[] { "jili", "rate", "all" };

        int n_n = -1;
        bool jiliflag, rateflag;
        jiliflag = true;//默认必须开启
        rateflag = true;
        int h = 500;
        // The rating offer appears only if no rating is recorded and more than 36 levels are
        // finished, at most four times as counted in "scted"; e.g. 3 becomes 4 and shows, while 4
        // hides it and sets height 300.
        if (!PlayerPrefs.HasKey("rted") && PlayerPrefs.GetInt("finishnum") > 36)
        {
            if (PlayerPrefs.HasKey("scted"))
            {
                int n = PlayerPrefs.GetInt("scted");
                if (n < 4)
                {
                    n = n + 1;
                    PlayerPrefs.SetInt("scted", n);
                    n_n = n_n + 1;
                }
                else
                {
                    rateflag = false;
                    h = 300;
                }
            }
            else
            {
                PlayerPrefs.SetInt("scted", 1);
                n_n = n_n + 1;
            }
        }
        else
        {
            rateflag = false;
            h = 300;
        }
        // Without a loaded video the video offer is dropped and cache starts a load for a later
        // opening.
        if (!AD.ad.hascash)
        {
            h = 400;
            AD.ad.cache();
            jiliflag = false;
            n_n = n_n + 2;
        }
        // With neither offer the cover panel is closed and no clone is made.
        if (!jiliflag && !rateflag)
        {
            DialogAnimationTool.zhepanl.SetActive(false);
            return;
        }

        if (jiliflag || rateflag)
        {
            AD.ad.is_space = false;
            // The clone, not this template, becomes the visible panel; it starts at scale zero and
            // Doaction(true) grows it.
            clone = Instantiate(this.transform, DialogAnimationTool.zhepanl.transform, true);
            clone.localPosition = Vector3.zero;
            clone.localScale = Vector3.zero;
            clone.GetComponent<RectTransform>().sizeDelta = new Vector2(700, h);
            myf = clone.GetComponent<Freepanl>();
            AD.ad.freePanl = myf;
            myf.jiliobj.gameObject.SetActive(jiliflag);
            myf.rateobj.SetActive(rateflag);
            Doaction(true);
            if (jiliflag)
            {
                myf.free();
            }
            var parameters = new Dictionary<string, string>();
            // Index 0 when rating is off, 2 when both offers show and 1 for rating alone; e.g. no
            // cached video with rating on logs "rate".
            parameters.Add("Freepanlload", labels[!rateflag ? 0 : jiliflag ? 2 : 1]);
            FlurryAnalytics.Instance.LogEventWithParameters("[Freepanl]", parameters);
        }
    }

    public void Doaction(bool n)
    {
        if (n)
        {
            clone.DOScale(Vector3.one, 0.3f);
        }
        else
        {
            // guanbi waits the same 0.3 s before destroying the object.
            transform.DOScale(Vector3.zero, 0.3f);
        }
    }
    public void backbtn()
    {
        Doaction(false);
        StartCoroutine(guanbi());
    }
    IEnumerator guanbi()
    {
        yield return new WaitForSeconds(0.3f);
        Destroy(gameObject);
        DialogAnimationTool.zhepanl.SetActive(false);
    }
    void OnDisable()
    {
        // Deactivating the panel, for instance through its parent, destroys it as well.
        Destroy(this.gameObject);
    }
    public void ratebtn()
    {
        FlurryAnalytics.Instance.LogEvent("[RT-2]FreePanl-Special");
        PlaySound.Psound.playsound(0);
        PlayerPrefs.SetInt("rted", 1);
        if (AndroidUtils.IsPackageInstalled("com.android.vending"))
        {
            Application.OpenURL("market://details?id=com.crazy.letter.wordsearch");
        }
        else
        {
            Application.OpenURL("http://play.google.com/store/apps/details?id=com.crazy.letter.wordsearch");
        }
        // Coins are granted once the store page is opened, then the panel closes.
        jinbi.single.Setcoin(5);
        backbtn();
    }
    public void jili()
    {
        jiliobj.interactable = false;
        Freebtn.color = new Color(200.0f / 255.0f, 200.0f / 255.0f, 200.0f / 255.0f, 100f / 255.0f);
        FlurryAnalytics.Instance.LogEvent("[Freehint]jilibtn");
        PlaySound.Psound.playsound(0);
        AD.ad.jili();
    }
    public void free()
    {//免费:为了保证此时刚刚载入播放的视频;为了判断当前时间进入动画
        if (PlayerPrefs.HasKey("Freetime"))
        {
            time = PlayerPrefs.GetString("Freetime");
            DateTime lastTime = Convert.ToDateTime(time);
            TimeSpan spanTime = DateTime.Now - lastTime;
            // The countdown runs only within an hour of the last reward; otherwise the button is
            // left as it is.
            if (spanTime.TotalSeconds < 3600)
            {//距离上次看视频间隔小于1小时
                StartCoroutine(timeActor());
            }
        }
    }
    //定时动画
    IEnumerator timeActor()
    {
        jiliobj.interactable = false;
        Freebtn.color = new Color(200.0f / 255.0f, 200.0f / 255.0f, 200.0f / 255.0f, 100f / 255.0f);
        DateTime lastTime = Convert.ToDateTime(time);
        TimeSpan spanTime = DateTime.Now - lastTime;
        // e.g. a reward 45 min 30 s ago leaves 3600 - 2730 = 870 s, shown as 00:14:30.
        int spanSecond = 3600 - (int)spanTime.TotalSeconds;///*方法一：规定时间为一小时
        int m = 0, s = 0, h = 0;
        while (spanSecond > 0)
        {
            h = spanSecond / 3600;
            m = spanSecond % 3600;
            s = m;
            m = m / 60;
            s = s % 60;
            freet.text = string.Format("{0:00}:{1:00}:{2:00}", h, m, s);
            // Ticks down by one per waited second instead of rereading the clock.
            spanSecond--;
            yield return new WaitForSeconds(1f);
        }
        freet.text = "FREE!";
        jiliobj.interactable = true;
        Freebtn.color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255f / 255.0f, 255f / 255f);
    }
}
