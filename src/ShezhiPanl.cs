/*
 * Runs a settings panel that slides in from 2000 units above and slides back up to close, with a
 * sound toggle, a rate button and a support mail button. The sound setting lives in PlayerPrefs
 * "Sound", and soundbtnImage mirrors it both when the panel opens and on each toggle. setRt is
 * cached in Start and reset to the origin after every slide-out, because the opening tween
 * animates toward the current position. Game() swaps this panel for Mgame, which slides in from
 * the left.
 */
using System.Collections;
using System.Collections.Generic;
using DeadMosquito.AndroidGoodies;
using DG.Tweening;
using TORVONO;
using UnityEngine;

public class ShezhiPanl : MonoBehaviour
{
    public GameObject soundbtnImage;
    private RectTransform setRt;
    public GameObject Mgame;
    // Use this for initialization
    void Start()
    {
        setRt = gameObject.GetComponent<RectTransform>();
    }
    public void sound()
    {
        PlaySound.Psound.playsound(0);
        int soundfalg = PlayerPrefs.GetInt("Sound");
        // Toggling turns 1 into 0 and any other value into 1, including the 0 that a missing key
        // reads as.
        if (soundfalg == 1)
        {
            soundfalg = 0;
        }
        else
        {
            soundfalg = 1;
        }
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("type", soundfalg.ToString());
        SingletonCrossSceneAutoCreate<FlurryAnalytics>.Instance.LogEventWithParameters("[Sound]btn", dic);
        PlayerPrefs.SetInt("Sound", soundfalg);
        if (soundfalg == 1)
        {
            soundbtnImage.SetActive(true);
        }
        else
        {
            soundbtnImage.SetActive(false);
        }
    }
    public void Game()
    {
        PlaySound.Psound.playsound(0);
        // The coroutine must wait out the tween before it deactivates the panel, so it cannot run
        // as a plain method.
        StartCoroutine(GameActor());
    }
    IEnumerator GameActor()
    {
        transform.DOLocalMoveY(2000, 0.5f);
        yield return new WaitForSeconds(0.5f);
        // Unlike setbackAc, this leaves zhepanl as it is when switching to Mgame.
        gameObject.SetActive(false);
        // Puts back the position moved by the slide-out; setbtn's From() tween ends at the current
        // position, so without this reset the panel would reopen off screen.
        setRt.anchoredPosition = Vector2.zero;
        Mgame.SetActive(true);
        // From() starts Mgame 1200 units to the left and eases it back to its current local x.
        Mgame.transform.DOLocalMoveX(-1200, 0.5f).From().SetEase(Ease.OutBack);
    }
    public void setbtn()
    {
        PlaySound.Psound.playsound(0);
        DialogAnimationTool.zhepanl.SetActive(true);
        gameObject.SetActive(true);

        // A missing "Sound" key reads as 0, so the image stays hidden until the toggle first
        // stores 1.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            soundbtnImage.SetActive(false);
        }
        else
        {
            soundbtnImage.SetActive(true);
        }
        // Tweens from 2000 units up down to the current local position, which the previous close
        // reset to the origin.
        gameObject.transform.DOLocalMoveY(2000, 0.5f).From().SetEase(Ease.OutBack);
    }
    public void setBack()
    {
        PlaySound.Psound.playsound(0);
        StartCoroutine(setbackAc());
    }
    IEnumerator setbackAc()
    {
        gameObject.transform.DOLocalMoveY(2000, 0.5f);
        // Matches the 0.5 s tween, so the panel is deactivated only after it has left the screen.
        yield return new WaitForSeconds(0.5f);
        setRt.anchoredPosition = Vector2.zero;
        gameObject.SetActive(false);
        DialogAnimationTool.zhepanl.SetActive(false);

    }
    public void Rate()
    {
        SingletonCrossSceneAutoCreate<FlurryAnalytics>.Instance.LogEvent("[RT-2]Setting-Normal");
        PlaySound.Psound.playsound(0);
        // Stores 1 under "rted" before either store page is opened.
        PlayerPrefs.SetInt("rted", 1);
        if (AndroidUtils.IsPackageInstalled("com.android.vending"))
        {
            Application.OpenURL("market://details?id=com.crazy.letter.wordsearch");
        }
        else
        {
            Application.OpenURL("http://play.google.com/store/apps/details?id=com.crazy.letter.wordsearch");
        }
    }
    public void Email()
    {
        PlaySound.Psound.playsound(0);
        // Opens a mail composer through AndroidShare with a fixed recipient, subject and body.
        AndroidShare.SendEmail(new[] { "support@example.com" }, "Game Support", "Edit Your Suggestion", true, "Send mail...");
    }
}
