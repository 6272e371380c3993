using Assets.Scripts.main;
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
/// <summary>
/// Main screen view: shows the current pack's progress ring and the overall progress marker, and
/// routes back and play to other scenes.
/// </summary>
public class UIMain : MonoBehaviour {

    private UISettingDialog settingDialog;

    private UIRadiusRectangle PlayBtnBg1;
    private UIRadiusRectangle PlayBtnBg2;

    public Image PackCircleBg;
    public Image PackCircle;
    public Image PackIcon;
    public float BigCircleRadius;

    public GameObject StartStar;
    public Transform EndStar;
    public Text PercentText;

    public GameObject ArcProgress;
    public Image ArcProgressBg;
    public Image ArcProgressIcon;

    public Vector3 StartPoint;
    public Vector3 EndPoint;
    public Vector3 MiddlePoint;

    public GameObject zhepanl;
    public BezierLine BezierLine;

    public Dailyreward day;

    // Use this for initialization
    void Start () {
        ShareClass.scen = "serchstart";
        DialogAnimationTool.zhepanl = zhepanl;
        MainPresenter mp = new MainPresenter(this);
        mp.onStart();
        day.rewardf();

    }

    public void ShowPackProgress(int groupIndex,float percent,float totalPercent)
    {
        // A pack with nothing solved hides both stars instead of drawing a zero-length ring; the
        // overall marker moves either way.
        if (percent > 0)
        {

            PackCircle.fillAmount = percent;

            var color = GameResources.GetPackColors(groupIndex);
            PackCircleBg.color = color;

            var icon = GameResources.GetPackIcon(groupIndex);
            PackIcon.overrideSprite = icon;
            // F0 rounds to a whole percent, so 0.456 shows as "46%".
            PercentText.text = string.Format("{0:F0}%", percent * 100);

            moveArcProgress(icon,color,totalPercent);

            // The fill set above is overwritten at once by the animation, which restarts it from
            // its first step near zero.
            StartCoroutine(ShowProgressAnimation(percent));
        }
        else
        {
            StartStar.SetActive(false);
            EndStar.gameObject.SetActive(false);
            moveArcProgress(GameResources.GetPackIcon(groupIndex), GameResources.GetPackColors(groupIndex), totalPercent);
        }
        
    }

    private void moveArcProgress(Sprite icon, Color color, float percent)
    {
        
        ArcProgressBg.color = color;
        ArcProgressIcon.overrideSprite = icon;
        

        // The marker's position on the curve comes from the share of all packs completed, not from
        // this pack's share.
        ArcProgress.transform.localPosition = BezierLine.getPoint(percent);
    }

    private IEnumerator ShowProgressAnimation(float percent)
    {
        // 100 steps of 0.02 seconds make about two seconds of animation. The last step is i = 99,
        // so the ring ends at the full target fill.
        for (int i = 0; i < 100; i++)
        {
            PackCircle.fillAmount = (i + 1) * percent / 100.0f;
            EndStar.localPosition = getEndStarPosition(PackCircle.fillAmount);
            yield return new WaitForSeconds(0.02f);
        }
    }


    /// <summary>
    /// Maps a fill fraction to a point on the ring, starting at the top and moving clockwise. With
    /// fraction 0.25 the angle is 0, giving (BigCircleRadius, 0), the right side of the ring.
    /// </summary>
    private Vector3 getEndStarPosition(float percent)
    {
        float x = BigCircleRadius * Mathf.Cos((float)(-percent * 2 * System.Math.PI + System.Math.PI / 2.0));
        float y = BigCircleRadius * Mathf.Sin((float)(-percent * 2 * System.Math.PI + System.Math.PI / 2.0));

        return new Vector3(x, y);
    }

    // Update is called once per frame
    void Update () {
        // On Android the Escape key is the system back button, so back leaves this screen like the
        // back button does.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            backbtn();
        }

    }

    public void backbtn() {
        PlaySound.Psound.playsound(0);
        SceneManager.LoadScene("SlectGame");
    }

    public void play() {
        PlaySound.Psound.playsound(0);
        SceneManager.LoadScene("directory");
    }


 
}
