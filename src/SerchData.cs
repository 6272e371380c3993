/*
 * Keeps static state that the game, win and directory scenes share: the selected puzzle group and
 * child, best and last game times, and a flag for returning to the directory. It also keeps
 * counters saved in PlayerPrefs. The total win count is read once in the static constructor and
 * written back on each win. The launch count and time are read directly from storage.
 */
using System.Collections.Generic;
using UnityEngine;
using WSUtils;

public class SerchData
{

    private static int _totalWinCount;
    public static bool Gameback;


    /// <summary>
    /// Counted in memory only; it is not saved.
    /// </summary>
    private static int _roundCount;

    public static int TotalWinCount
    {
        get
        {
            return _totalWinCount;
        }
    }

    static SerchData()
    {
        _totalWinCount = PlayerPrefs.GetInt("total_win_count", 0);
    }
    public static List<string> Words { get; set; }
    public static int BestTime { get; set; }
    public static int GroupIndex { get; set; }
    public static int ChildIndex { get; set; }

    public static int GameTime { get; set; }

    public static void PlusRoundCount()
    {
        _roundCount++;
    }

    public static void Lanuch()
    {
        // Records the current time and adds one to the stored launch count; GamePrsenter calls
        // this once per round started.
        PlayerPrefsPlus.SetTimeSeconds("lanuch_time", CommonUtil.CurrentTimeSeconds());
        int lanuchCount = PlayerPrefs.GetInt("lanuch_count",0);
        PlayerPrefs.SetInt("lanuch_count", lanuchCount + 1);
    }

    public static int LanuchCount
    {
        get
        {
            return PlayerPrefs.GetInt("lanuch_count",0);
        }
    }

    public static long LanuchTimeInSeconds
    {
        get
        {
            // Falls back to the current time when no launch time has been stored yet.
            return PlayerPrefsPlus.GetTimeSeconds("lanuch_time", CommonUtil.CurrentTimeSeconds());
        }
    }

    public static void AddWinCount()
    {
        _totalWinCount++;
        PlayerPrefs.SetInt("total_win_count", _totalWinCount);
    }

}
