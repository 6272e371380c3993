/*
 * Drives a purchase panel. Doaction(true) counts the opening, animates the panel in and logs
 * analytics events. buyAction fills UnityInAppsIntegration's static label and coin amount, calls
 * BuyProductID and shrinks the panel away. addflag chooses between a fixed "+Game" tag and the
 * current ShareClass.scen in both the logged event names and the purchase label.
 */
using UnityEngine;
using DG.Tweening;
using TORVONO;
using UnityEngine.UI;
public class Shangcheng : MonoBehaviour
{

    public Freepanl freep;
    public bool addflag = false;
    public Text jiage;
    public GameObject Adobject;
    /// <summary>
    /// Coins per product index n in buyAction; n must be between 0 and 5, and index 5 yields 0.
    /// </summary>
    private int[] coin = new int[] { 10, 45, 125, 200, 550, 0 };
    // Use this for initialization
    void Start()
    {
        // Replaces the price label's text only when ReadPuzzle.isindia is set; otherwise the label
        // keeps its scene text.
        if (ReadPuzzle.isindia)
        {
            jiage.text = "$2.99";
        }
    }
    private void OnEnable()
    {
        // When the stored "hsales" value is 2, Adobject is hidden and the panel is resized to 960
        // by 1190.
        if (PlayerPrefs.GetInt("hsales") == 2)
        {
            Adobject.SetActive(false);
            transform.GetComponent<RectTransform>().sizeDelta = new Vector2(960, 1190);
        }
    }
    public void buyAction(int n)
    {
        ShareClass.Pause = true;
        if (addflag)
        {
            UnityInAppsIntegration.scstr = "[Shangc]+Gamebuysuccess";
        }
        else
        {
            UnityInAppsIntegration.scstr = "[Shangc]" + ShareClass.scen + "buysuccess";
        }
        // Both static fields on UnityInAppsIntegration are assigned before BuyProductID(n) is
        // called.
        UnityInAppsIntegration.Appcoin = coin[n];
        UnityInAppsIntegration.THIS.BuyProductID(n);
        // The panel closes at once, without waiting for the purchase result, and the zhepanl
        // overlay is hidden along with it.
        transform.DOScale(0, 0.3f).OnComplete(() =>
        {
            gameObject.SetActive(false);
            DialogAnimationTool.zhepanl.SetActive(false);
        });


    }
    public void Doaction(bool n)
    {
        if (n)
        {
            // Keeps a running count of openings under "Tosc"; a missing key reads as 0, so the
            // first opening stores 1.
            int sctimes=PlayerPrefs.GetInt("Tosc");
            PlayerPrefs.SetInt("Tosc", sctimes + 1);
            DialogAnimationTool.Show(transform, 0.67f);
            if (addflag)
            {
                SingletonCrossSceneAutoCreate<FlurryAnalytics>.Instance.LogEvent("[Shangc]+Game");
            }
            else
            {
                SingletonCrossSceneAutoCreate<FlurryAnalytics>.Instance.LogEvent("[Shangc]" + ShareClass.scen);
            }
            SingletonCrossSceneAutoCreate<FlurryAnalytics>.Instance.LogEvent("[Shangc]Total");
        }
        else
        {
            // Unlike buyAction, this close leaves zhepanl as it is and calls freep.freeAction
            // after the 0.3 s shrink.
            transform.DOScale(Vector3.zero, 0.3f).OnComplete(() =>
            {
                gameObject.SetActive(false);
                freep.freeAction();
            });
            // Cleared right away, before the shrink finishes, so the next opening uses the scene
            // tag unless addflag is set again.
            addflag = false;
        }
    }
    public void shangcbtn()
    {
        PlaySound.Psound.playsound(0);
        Doaction(true);
    }
    public void back()
    {
        Doaction(false);
    }

}
