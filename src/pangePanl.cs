/*
 * Sets up one section of the pack map: its title, its pagelevel page numbers, its vertical offset
 * and whether it shows unlocked. The pack reached is computed the same way as in
 * space_PageControl.pagenum.
 */
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.Purchasing;

using UnityEngine.SceneManagement;
using KHD;
using DG.Tweening;

using DeadMosquito.AndroidGoodies;

public class pangePanl : MonoBehaviour {
	public  int num;
	public  Text titleT;
	public pagelevel[] pagel;
	public Image[] szx;
	public Sprite[] szxSp;

	private string[] title={"Baby","Child","Preschooler","Pupil","Junior","Teen" ,"Youth","Rookie","Layman","Trainee","Professional"};


	void Awake()
	{
		int n=PlayerPrefs.GetInt("space_finishnum");
		int p=0;
		if(n<10)
		{
			p=n/5;
			
		}else if(n<20)
		{
			p=2;
		}else if(n<35)
		{
			p=3;
		}else
		{
			p=4+(n-35)/20;
		}
		titleT.text=title[num];

		int h=0;
		int Ph=0;
		int pd=20;
		if(num>0)
		{
			// Later sections start at page (num-1)*4+2, e.g. num=2 starts at page 6 and sits at y
			// -1680.
			h=(num-1)*4+2;
			pd=(num-1)*1050+630;
		}
		Ph=h;
		for(int i=0;i<pagel.Length;i++)
		{
			pagel[i].page=h;
			h++;
		}
		if(h<=p)
		{
			transform.GetComponent<CanvasGroup>().alpha=1;
		}
		// The section holding the current pack also swaps in the szxSp sprites.
		if(p>=Ph && p<h)
		{
			transform.GetComponent<CanvasGroup>().alpha=1;
			
			for(int i=0;i<3;i++)
			{
				szx[i].sprite=szxSp[i];
			}
			
		}
		
		transform.GetComponent<RectTransform >().anchoredPosition=new Vector2(0,-pd);
	}
}
