/*
 * Runs a seven-day sign-in reward. rewardf compares today's short date with the stored "date" to
 * advance, keep or reset the stored day index "signNum", and it opens the dialog only on a new
 * day. Start marks earlier days as taken and highlights today. sign grants that day's coins and
 * closes the dialog after a second. The index n is static, so the value rewardf sets is what Start
 * and sign read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TORVONO;

public class Dailyreward : MonoBehaviour
{
    int[] coins;
    public Sprite[] image;
    public GameObject[] now, ze, tian;
    public Text[] ctext;
    public Button signbtn;
    static int n;
    void Start()
    {
        // Only that exact stored version value gets the rising rewards; every other value gets 1
        // coin a day.
        if (PlayerPrefs.GetFloat("lbanben") == 2.15f)
        {
            coins = new int[] { 1, 1, 1, 2, 2, 2, 3 };
        }
        else
        {
            coins = new int[] { 1, 1, 1, 1, 1, 1, 1 };
        }
        for (int i = 0; i < 7; i++)
        {
            ctext[i].text = "x " + coins[i].ToString();
        }
        // Days before n show as already taken.
        for (int i = 0; i < n; i++)
        {
            ze[i].SetActive(true);
            tian[i].SetActive(false);
        }

        now[n].GetComponent<Image>().sprite = image[1];

    }

    public void rewardf()
    {
        bool show = false;
        if (!PlayerPrefs.HasKey("date"))
        {//第一次启动
            PlayerPrefs.SetString("date", DateTime.Now.ToShortDateString());
            PlayerPrefs.SetInt("signNum", 0);
            n = 0;
            show = true;
        }
        else
        {
            n = PlayerPrefs.GetInt("signNum");
            string nowm, lastm;
            nowm = DateTime.Now.ToShortDateString();//当前时间
            lastm = PlayerPrefs.GetString("date");//上次签到时间
            DateTime nowTime = Convert.ToDateTime(nowm);
            DateTime lastTime = Convert.ToDateTime(lastm);
            TimeSpan spanTime = nowTime - lastTime;
            // e.g. last sign-in yesterday with signNum 6 gives 7, which wraps to 0; a gap of two
            // or more days also restarts at 0.
            if (spanTime.Days == 0)
            {//同一天
                show = false;
            }
            else if (spanTime.Days == 1)
            {
                n = n + 1;
                if (n == 7)
                {
                    n = 0;
                }
                PlayerPrefs.SetInt("signNum", n);
                show = true;
            }
            else
            {//隔天
                n = 0;
                PlayerPrefs.SetInt("signNum", n);
                show = true;
            }
            if (show)
            {//设置响应时间为当前时间
                // The date is saved only when the dialog opens, so a same-day launch keeps the old
                // date.
                PlayerPrefs.SetString("date", nowm);
            }
        }
        if (show)
        {
            DialogAnimationTool.Show(transform);
        }
    }
    public void sign()
    {
        signbtn.enabled = false;
        now[n].GetComponent<Image>().sprite = image[0];
        ze[n].SetActive(true);
        tian[n].SetActive(false);
        jinbi.addcoin(coins[n]);
        FlurryAnalytics.Instance.LogEvent("[Dailyreward]sign");
        StartCoroutine(Sn());
    }
    IEnumerator Sn()
    {
        now[n].GetComponent<Image>().sprite = image[0];
        yield return new WaitForSeconds(1f);

        DialogAnimationTool.Hide(transform);
    }
}
