/*
 * Shows a time-limited offer panel with a ten-minute countdown. On each enable, Salesflag checks
 * the window saved in PlayerPrefs under "Salesdate" and "Salestime". It starts a new window on
 * first run or once two or more calendar days have passed, and an expired window hides the panel
 * at once. timeActor depends on the time field that Salesflag sets, refreshing the mm:ss text
 * about once a second and pulsing the image until the buy button is pressed or the countdown
 * reaches zero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System;
public class SpecialPanl : MonoBehaviour {
    public Transform Imagetran;
    public Sales _sales;
    public Text timeText;
    public GameObject lizi;
    /// <summary>
    /// Static, so one press of the buy button stops the pulse on every instance; nothing here sets
    /// it back to false.
    /// </summary>
    public static bool Spflag = false;
    private string time;
    private Vector3 vec = new Vector3(1.05f, 1.05f, 1);
    private Vector2 vec1 = new Vector3(0.95f, 0.95f, 1);
    void OnEnable()
    {
        bool Flag = Salesflag();
        if (!Flag)
        {
            gameObject.SetActive(false);
        }
        else
        {
            StartCoroutine(timeActor());
        }
        
    }

    /// <summary>
    /// Returns whether the offer is open and leaves the window start in time as a side effect. A
    /// new window calls Sales.random() and saves both today's date and the exact start time.
    /// </summary>
    public bool Salesflag()
    {
        if (!PlayerPrefs.HasKey("Salesdate"))
        {
            Sales.random();
            PlayerPrefs.SetString("Salesdate", System.DateTime.Now.ToShortDateString());

            time = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            
            PlayerPrefs.SetString("Salestime", time);
            return true;
        }
        else
        {
            string preday = PlayerPrefs.GetString("Salesdate");

             time = PlayerPrefs.GetString("Salestime");
            string now = System.DateTime.Now.ToShortDateString();
            DateTime Predate = System.Convert.ToDateTime(preday);
            DateTime trueday = System.Convert.ToDateTime(time);
            TimeSpan sp = System.Convert.ToDateTime(now) - Predate;
            TimeSpan diff2 = System.DateTime.Now - trueday;
            
            // Within two calendar days of the saved date the same window is kept: started at 9:00,
            // it is open at 9:05 (300 s) and closed at 9:15 (900 s). From two days on, a fresh
            // window starts, so the offer can reappear.
            if (sp.Days < 2)
            {
                if (diff2.TotalSeconds > 600)
                {
                    return false;
                }
            }else
            {
                time = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                Sales.random();
                PlayerPrefs.SetString("Salestime", time);
                PlayerPrefs.SetString("Salesdate", System.DateTime.Now.ToShortDateString());
            }          
            return true;
            
        }
    }


    IEnumerator timeActor()
    {
        DateTime starttime = Convert.ToDateTime(time);
        while (true)
        {
            TimeSpan diff2 = System.DateTime.Now - starttime;
            // Remaining seconds, clamped at zero: 125 left shows as "02:05".
            int ss = 600 - (int)diff2.TotalSeconds;
            if (ss < 0)
            {
                ss = 0;
            }
            int mm = ss/ 60;
            int s = ss % 60;
            timeText.text = string.Format("{0:00}:{1:00}", mm, s);
            // Each pass of the loop waits about one second either way, which sets the tick rate of
            // the countdown text.
            if (!Spflag)
            {
                Imagetran.DOScale(vec, 0.5f);
                yield return new WaitForSeconds(0.5f);
                Imagetran.DOScale(vec1, 0.5f);
                yield return new WaitForSeconds(0.5f);    
            }
            else
            {
                Imagetran.DOScale(Vector3.one, 0.5f);
                yield return new WaitForSeconds(1f);    
            }
        
            // The zero check comes after the wait, so "00:00" is visible before the panel hides.
            if (ss==0)
            {
                gameObject.SetActive(false);
                break;
            }
        }
    }
    public void Salesbtn()
    {
        // Tags the next purchase, so ProcessPurchase logs this string as the success event for an
        // index between 6 and 9.
        UnityInAppsIntegration.specialstr = "[SpecialOff]specialbuysuccess";
        TORVONO.SingletonCrossSceneAutoCreate<TORVONO.FlurryAnalytics>.Instance.LogEvent("[SpecialOff]special");
        TORVONO.SingletonCrossSceneAutoCreate<TORVONO.FlurryAnalytics>.Instance.LogEvent("[SpecialSale]Total");
        PlaySound.Psound.playsound(0);
        Spflag = true;
        _sales.Doaction(true);
    }
}
