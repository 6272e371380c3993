using UnityEngine;

/// <summary>
/// Rating prompts: a prompt is due every 10 finished levels in the wood mode and every 5 wins in
/// the word search mode, until the player has rated.
/// </summary>
public class RtUtil
{
    /// <summary>
    /// The last level won for the first time; GameControl sets it.
    /// </summary>
    public static int level;

    public static void popupDialog()
    {
        if (PlayerPrefs.GetInt("rted") == 1 || RatePanl.single == null)
        {
            return;
        }
        int shown = PlayerPrefs.GetInt("rateSnum");
        bool due;
        if (jinbi.isSerch)
        {
            due = SerchData.TotalWinCount >= 5 * (shown + 1);
        }
        else
        {
            due = PlayerPrefs.GetInt("finishnum") >= 10 * (shown + 1);
        }
        if (due)
        {
            PlayerPrefs.SetInt("rateSnum", shown + 1);
            RatePanl.single.normalflag = true;
            RatePanl.single.rate();
        }
    }

    public static void rtUs(bool normal)
    {
        ShareClass.rate();
    }

    public static void mailUs()
    {
        ShareClass.Email();
    }
}
