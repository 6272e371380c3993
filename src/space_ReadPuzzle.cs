/*
 * Loads the level list and two word maps from text resources into static fields. readGuan then
 * picks one level's line, plus its extra and special words, by the key before the line's first
 * '-'. Start must have run before readGuan, which indexes levelword directly, so guan has to be
 * below the loaded line count.
 */
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.Purchasing;

using UnityEngine.SceneManagement;
using KHD;
using DG.Tweening;

using DeadMosquito.AndroidGoodies;
using System.Collections.Generic;





public class space_ReadPuzzle : MonoBehaviour {

	private static  Dictionary<string, string> Dic = new Dictionary<string, string>();
	private static  Dictionary<string, string> sDic = new Dictionary<string, string>();


	private static  string[] levelword;

	public static  string puzzleW;

	public static  string moreW;

	public static  string sW;

	void  Start()
	{
		TextAsset textAsset = Resources.Load ("level words") as TextAsset;
		string text = textAsset.text;
		// Blank lines are dropped, so level indexes count only non-empty lines.
		levelword = (text.Split (new char[]{'\r','\n'}, StringSplitOptions.RemoveEmptyEntries));
		
		textAsset = Resources.Load ("extra words") as TextAsset;
		text = textAsset.text;
		string[] extraLines = (text.Split (new char[]{'\r','\n'}, StringSplitOptions.RemoveEmptyEntries));
		for (int i = 0; i < extraLines.Length; i++) {
			// Only parts[1] is kept, so anything after a second '-' on a line is dropped.
			string[] parts = extraLines [i].Split (new char[]{'-'});
			// Each line must contain '-'; the maps are static, so a second load sets the same keys again.
			Dic [parts [0]] = parts [1];
		}

		textAsset = Resources.Load ("Special words") as TextAsset;
		text = textAsset.text;
		string[] specialLines = (text.Split (new char[]{'\r','\n'}, StringSplitOptions.RemoveEmptyEntries));
		for (int i = 0; i < specialLines.Length; i++) {
			string[] parts = specialLines [i].Split (new char[]{'-'});
			sDic [parts [0]] = parts [1];
		}

	}

	public static void readGuan(int guan)
	{

		// Both are reset first, so a level with no entry leaves them null, and Epanl.init then
		// skips bonus words.
		moreW=null;
		sW=null;
		string[] s = levelword [guan].Split (new char[]{'-'});
		puzzleW=levelword[guan];
		if (Dic.ContainsKey (s [0])) 
		{
			moreW=Dic[s[0]];
		}
		if (sDic.ContainsKey (s [0])) 
		{
			sW=sDic[s[0]];
		}


	
	}


}
