/*
 * Checks whether the letters picked so far can still lead to one of a level's stored answers.
 * jieinit reads the answers from a PlayerPrefs string, splitting words on ';' and letters on ',',
 * caches that list per level and builds a fresh working copy. panduan prunes that copy letter by
 * letter, so jieinit has to run before each check.
 */
using System.Collections.Generic;
using UnityEngine;

public class Canfinish
{
    List<string> jie;
    int g = -1;
    List<List<string>> now = new List<List<string>>();
    public void jieinit(int guan)
    {
        // Below level 200 nothing is loaded and now keeps whatever it held before.
        if (guan < 200)
        {
            //200关之前，找不到
            return;
        }
        if (g != guan)
        {
            g = guan;
            jie = new List<string>(PlayerPrefs.GetString("jie" + guan.ToString()).Split(';'));
        }
        now.Clear();
        foreach (string str in jie)
        {
            Debug.LogError(str);
			//注意深拷贝
            now.Add(new List<string>(str.Split(',')));
        }
    }
    /// <summary>
    /// e.g. answers "C,A,T" and "C,O,W" with letters C, A: both survive C, only the first survives
    /// A, leaving "T", so the result is true.
    /// </summary>
    public bool panduan(List<string> letters)
    {
        //已选择的单词
        foreach (string letter in letters)
        {
			//已选择的每个字母				
            for (int i = now.Count - 1; i >= 0; i--)				
            {
				//存储单词，遍历，检索
                if (now[i].Count > 0 && now[i][0] == "-1")
                {
                    // A leading "-1" entry is dropped before the comparison.
                    now[i].RemoveAt(0);
                }
                if (now[i].Count == 0 || now[i][0] != letter)
                {	//目标字母没有出现在存储单词中就删除它
                    now.RemoveAt(i);
                }
                else
                {//相同的话就打乱索引：去掉已经检索过的
                    now[i].RemoveAt(0);
                }
            }

        }
        if (now.Count > 0)
        {
            for (int i = 0; i < now.Count; i++)
            {
                Debug.LogError(string.Join(",", now[i].ToArray()));
            }
            return true;
        }
        return false;
    }
}
