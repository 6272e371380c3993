/*
 * Sets up the home screen. It registers the dialog overlay and records "Home" as the scene name
 * used in purchase analytics. It shows the saved score "fen" with a tree sprite that matches it,
 * and routes the back key and the buttons to scene loads or the shop panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class StartControl : MonoBehaviour {
    public GameObject zhengPanl;
    public GameObject sales;
    public Text fen;
    public Image shu;

    public Shangcheng sc;
    public Dailyreward day;
	void Start () {
        DialogAnimationTool.zhepanl = zhengPanl;
        ShareClass.scen = "Home";
        int score = PlayerPrefs.GetInt("fen");
        fen.text = score.ToString();
        string path = "new2/shu20";
        // The sprite comes from the first index whose threshold exceeds the score: a score of 7
        // stops at i=2 and loads "new2/shu03", while 10000 or more keeps "new2/shu20".
        int[] thresholds = new int[] {2,5,10,20,35,60,100,165,270,420,640,950,1350,1750,2250,2700,3250,3600,10000};
        for (int i = 0; i < 19; i++)
        {
            if (score<thresholds[i])
            {
                if(i<9) path = "new2/shu0" + (i +1);
                else path="new2/shu"+(i+1);
                    break;
            }
        }
        shu.sprite = Resources.Load<Sprite>(path);

        day.rewardf();
    }
	
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            backbtn();
        }
	}

    public void backbtn()
    {
        PlaySound.Psound.playsound(0);
        SceneManager.LoadScene("SlectGame");
    }
    public void selectLevel()
    {
        PlaySound.Psound.playsound(0);
         SceneManager.LoadScene("LevelPageScene");
    }
    public void Shangchengbtn()
    {
        PlaySound.Psound.playsound(0);
        sc.gameObject.SetActive(true);
        sc.Doaction(true);
    }
}
