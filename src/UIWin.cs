/*
 * Win scene. Start shows the cost time from SerchData.GameTime as mm:ss and sets three star images
 * from GameScore for that time. It plays a sound, may show an ad and shows the native banner. A
 * shown ad resets UIGame.Adt, so the next game's start ad waits 30 seconds. onBtnClick returns to
 * the directory or loads the next puzzle.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static AD;
using System;

public class UIWin : MonoBehaviour
{

    public Image[] xing;
    public Text time;


    void Start()
    {

        time.text = Language.LanguageService.Instance.GetStringByKey("time_cost", string.Empty) + string.Format("{0:00}:{1:00}", SerchData.GameTime / 60, SerchData.GameTime % 60);
        GameScore gameScore = new GameScore();
        Sprite[] sprites = gameScore.getScoreStars(SerchData.GameTime);
        PlaySound.Psound.playsound(3);
        // Expects at least three star images and three sprites.
        for (int i = 0; i < 3; i++)
        {
            xing[i].sprite = sprites[i];
        }

        if (ad.adshow(2)){
			Debug.Log ("SearchWin ADshow");
            ShareClass.Pause = true;

            UIGame.Adt = DateTime.Now;
        }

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


    public void onBtnClick(bool ishome)
    {
        ad.hideNativebaner();
        int groupIndex = SerchData.GroupIndex;
        int childIndex = SerchData.ChildIndex;
        // The next group and child indexes are worked out on local copies; only the "next" branch
        // stores them back.
        Singleton<GameModel>.Instance.GetNextPuzzle(ref groupIndex, ref childIndex);
        if (ishome)
        {
            SerchData.Gameback = true;
            SceneManager.LoadScene("directory");
        }
        else
        {
            SerchData.GroupIndex = groupIndex;
            SerchData.ChildIndex = childIndex;
            // The reloaded scene reads GroupIndex and ChildIndex from SerchData, so they must be
            // set before this call.
            SceneManager.LoadScene("WordSearch");
        }
    }

}
