/*
 * Tracks the bonus words of the level being played. init loads the level's candidate list and the
 * words already found from PlayerPrefs. containtype checks a submitted word and saves new finds.
 * Found words appear in a pooled grid inside a panel that dianji scales open and shut. init must
 * run before containtype, since it sets the per-level keys and the candidate list.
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


/// <summary>
/// 本类负责extra words 的板子 开关 ， 值得读取
/// </summary>
public class Epanl : MonoBehaviour {

	public Transform valuePanl;

	public Transform Etextp;
	/// <summary>
	/// 标记是否开启
	/// </summary>
	bool open=false;

	private List<Etextps> dangq=new List<Etextps>();

	private List<Etextps> yubei=new List<Etextps>();

	public static  int Ewnum=0;

	public Text Ewordnum;

	private string Ewkey;

	private string EwnumKey;

	private List<string> Ew=new List<string>();

	private  List<string> EwF=new List<string>();

	public GameObject ebtn;

	public void init()
	{
		Ewnum=0;

		// Bonus words only count on the level whose index equals the saved finished count. Any
		// other level clears both lists, so every check there returns 0.
		if(ShareClass.guan!=PlayerPrefs.GetInt("space_finishnum"))
		{
			Ew.Clear();
			EwF.Clear ();
		    ebtn.SetActive(false);
			return;
		}
		ebtn.SetActive(true);

		Ewkey="Ew"+ShareClass.guan.ToString();
		EwnumKey="Ewnum"+ShareClass.guan.ToString();
			if(space_ReadPuzzle.moreW!=null)
			{
				EwF.Clear ();
				// Candidates are ';'-separated, while found words are saved ','-joined under
				// Ewkey.
				Ew=new List<string>(space_ReadPuzzle.moreW.Split(';'));
				if(PlayerPrefs.HasKey(Ewkey))
				{
					string s =PlayerPrefs.GetString(Ewkey);
					EwF=new List<string>((s.Split(',')));
					foreach(string a in EwF)
					{
						addT(a);
					}
					
				}
				
				if(PlayerPrefs.HasKey(EwnumKey))
				{
					Ewnum= PlayerPrefs.GetInt(EwnumKey);
				}
					
			}



	}

	/// <summary>
	/// Containtypes the specified string.
	/// </summary>
	/// <returns>The containtype.</returns>
	/// <param name="str">String.</param>
	public  int containtype(string str)
	{
		// Returns 0 for no bonus word, 1 for a new find, and 2 for a word found before.
		int n=0;

		if(Ew.Contains(str))
		{
			 n=1;
			if(EwF.Contains(str))
			{
			  n=2;
			}
		}

		if(n==1)
		{
		   ystr=str;
			// The entry appears after 0.3 s plus 0.1 s per letter, e.g. 0.7 s for a four-letter
			// word.
			float f=(0.3f+0.1f*str.Length);
			Invoke("yanchiset",f);
			
			EwF.Add(str);
            Ewnum++;

			PlayerPrefs.SetInt(EwnumKey,Ewnum);
			     


		     string s=string.Join(",",EwF.ToArray());

		     PlayerPrefs.SetString(Ewkey,s);



		}




		return n;

	}
	private string ystr;

	private void yanchiset()
	{
		addT(ystr);

	}

	
	/// <summary>
	/// Dianjis the specified bool.
	/// </summary>
	/// <param name="btn">If set to <c>true</c> button.</param>
	public void dianji(bool btn)
	{
		if(btn)
		{
			PlaySound.Psound.playsound(0);
		}
		         valuePanl.DOComplete(false);
		// A button press only opens the panel; a call with false toggles it either way.
		if(btn &&open)
		{
			return;
		}
		
		if (!open) 
		{
			this.gameObject.SetActive(true);
			valuePanl.DOScale(Vector3.one,0.3f).SetEase(Ease.OutBack);
		}else
		{
			valuePanl.DOScale(Vector3.zero,0.3f).OnComplete(()=>{
				this.gameObject.SetActive(false);
			});
		}
		open=!open;

		ShareClass.Epanlf=open;
		
	}
	
	private void  addT(string str)
	{
		Etextps e;
		if (yubei.Count > 0) 
		{
			e = yubei [0];
			yubei.RemoveAt (0);
			e.gameObject.SetActive (true);
		} else 
		{
			e = Creat ();
		}
		
		e.text.text = str;
		int c = dangq.Count;
		// Entries fill five per column, so the seventh (c=6) goes to column 1, row 1, at
		// (304,-300).
		int col = c / 5;
		int row = c % 5;
		e.setposition(new Vector2(64+240*col,-220-80*row));
		
		dangq.Add(e);

		Ewordnum.text = dangq.Count.ToString ();
		
		
		
		
	}
	
	/// <summary>
	/// Creats a new entry.
	/// </summary>
	/// <returns>The creat.</returns>
	private Etextps Creat()
	{
		
		Transform en = Instantiate(Etextp);
		en.SetParent(valuePanl);
		
		en.localScale = Vector2.one;
		return en.GetComponent<Etextps>();
	}

	public void clear()
	{
		foreach (Etextps item in dangq) 
		{
			item.gameObject.SetActive(false);
			yubei.Add(item);
		}
		dangq.Clear();

		Ewordnum.text = null;

		// Only the count key is removed; the found list under Ewkey stays.
		PlayerPrefs.DeleteKey (EwnumKey);

	}

}
