/*
 * Loads the puzzle, theme, layout and prize text assets once into static arrays, split into
 * non-empty lines. It also sets isindia from the time zone and system language. readGuan loads one
 * level's words and grid rows into the static word and linec. ischoul then uses word to find a
 * prize word's letter offset for ValueObj.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ReadPuzzle : MonoBehaviour {
	private static string[] levelword;
	//主题数组
	public static string[] themes;
	public static bool isindia=false;

	//抽奖对应关卡抽奖次数数组
	public static Dictionary<int ,string> choudic=new Dictionary<int, string>();

	//题目的排列形状
	public static string[] pailie;

	//存储当前关卡的单词
	public static string word;
	public static string linec;
	void Awake () {
		TextAsset resText =Resources.Load("puzzle") as TextAsset;
		char[] newlines={'\r','\n'};
		levelword = resText.text.Split(newlines,System.StringSplitOptions.RemoveEmptyEntries);

		//主题读取
		resText = Resources.Load("themes") as TextAsset;
		themes = resText.text.Split(newlines,System.StringSplitOptions.RemoveEmptyEntries);

		//排列形状读取
		resText = Resources.Load("pailie") as TextAsset;
		pailie = resText.text.Split(newlines,System.StringSplitOptions.RemoveEmptyEntries);
		//抽奖
		resText = Resources.Load("chouj") as TextAsset;
		string[] cs=resText.text.Split(newlines,System.StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < cs.Length; i++) {
			// Each line is "level;word". A bad number throws from Parse; the map is static, so a
			// second load sets the same levels again.
			string[] cj = cs[i].Split (';');
			choudic [int.Parse (cj [0])] = cj [1];
		}
		// Only the hour part is compared, so a +5:30 offset also counts as 5.
		int tn = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).Hours;
		string langu = Application.systemLanguage.ToString();
		if (tn == 5 && langu.Equals("English")) {
			isindia = true;   //是优惠地区
		}
	}

	//读取关卡网格
	public static void readGuan(int guan){
		// Fields 1 and 2 of the line hold the comma-separated words and grid rows, upper-cased for
		// matching.
		string[] guanstr = levelword[guan].Split(';');
		word=guanstr[1].ToUpper();
		linec=guanstr[2].ToUpper();
	}

	//是否抽奖关卡
	public static bool ischoul(int guan){
		ValueObj.cnum = -1;
		// Levels at or below "choujL" never award again.
		if (guan <= PlayerPrefs.GetInt ("choujL")) {
			return false;
		}
		if (!choudic.ContainsKey(guan)) {
			return false;
		}
		string[] ss=word.Split(',');  //谜题排好词序
		int j=0;
		// j sums the earlier word lengths. For example, words CAT,DOG,BIRD with prize DOG give
		// cnum 3 and cleng 3. If no word matches, the method still returns true with cnum -1.
		for(int i=0;i<ss.Length;i++){
			if(ss[i]==choudic[guan]){
				ValueObj.cleng=ss[i].Length;    //抽奖单词长度
				ValueObj.cnum=j;     //抽奖单词开头编号
				break;
			}
			j+=ss[i].Length;
		}
		return true;
	}
}
