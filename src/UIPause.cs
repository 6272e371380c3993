/*
 * Pause overlay for the word-search scene. Its "home" button goes back to the directory scene, and
 * its "play" button raises PlayerClick, which UIGame handles by hiding the overlay, showing the
 * game and restarting the timer. The native banner is shown in Start and hidden before every exit
 * or resume, including the Escape key.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using static AD;

public class UIPause : MonoBehaviour
{

    public event EventHandler PlayerClick;

    void Start()
    {
        EventTriggerListener.Get(gameObject.transform.Find("home").gameObject).onClick = onBtnClick;
        EventTriggerListener.Get(gameObject.transform.Find("play").gameObject).onClick = onBtnClick;
        ad.showNativebaner();
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ad.hideNativebaner();
            SerchData.Gameback = true;
            SceneManager.LoadScene("directory");
        }
    }

    internal void show()
    {
        gameObject.SetActive(true);
    }

    private void onBtnClick(GameObject go)
    {
        ad.hideNativebaner();
        switch (go.name)
        {
            case "home":
                SerchData.Gameback = true;
                SceneManager.LoadScene("directory");
                break;
            case "play":
                if (PlayerClick != null)
                {
                    // Sends null event args; UIGame's handler uses neither argument.
                    PlayerClick(this,null);
                }
                break;
        }
    }

   

    internal void hide()
    {
        gameObject.SetActive(false);
    }
}
