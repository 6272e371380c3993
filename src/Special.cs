/*
 * Shows a time-limited special offer with a countdown. The window is 15 minutes from the time
 * stored in "spetime". Once that has passed, a new window opens only for a player under 120 coins
 * and when the date checks allow it; otherwise the object hides. While counting, the timer pulses
 * the icon whenever the overlay is down.
 */
using System;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using KHD;
using DG.Tweening;
using DeadMosquito.AndroidGoodies;
using System.Collections.Generic;


public class Special : MonoBehaviour {

	public int time=0;

	public Text timeText;

	public Transform Imagetran;

	public GameObject lizi;
	private Vector3 vec=new Vector3(1.05f,1.05f,1f);
	private Vector2 vec1=new Vector3(0.95f,0.95f,1f);




	public static  Special single;


	void Start()
	{
		single=this;
		isSpecial ();
	}

	public void isSpecial()
	{
		if (!(PlayerPrefs.HasKey ("spetime"))) 
		{  
			//第一次普通天数加15分钟
			string str10=DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			PlayerPrefs.SetString("spetime",str10);

		}
		// A non-zero result from space_shangc.timeSecond() takes precedence; only zero runs the
		// local checks.
		time=space_shangc.timeSecond();
		if (time == 0) 
		{


			string str1=PlayerPrefs.GetString("spetime");
			DateTime d1=Convert.ToDateTime(str1);
			TimeSpan t1=DateTime.Now-d1;
			if(t1.TotalSeconds<(15*60))
			{

				// E.g. 5 minutes after the stored time, 900 - 300 leaves 600 s.
				time=(int)(15*60) - (int)t1.TotalSeconds;


			}else
			{
				//产生普通斯洛特的时间
				DateTime nTime=  d1.AddHours(4);
				DateTime t2=DateTime.Now.AddMinutes(15);
				/////   取得Special 点击的日期
					string spDataTime=PlayerPrefs.GetString("speDate");
				    
				    DateTime sp1=  Convert.ToDateTime(spDataTime).Date;


				if(PlayerPrefs.GetInt(ShareClass.SPACE_CPIN)<120)
				{

					
					// A new window needs spetime plus 4 h to fall on a date other than today, and
					// now plus 15 minutes to fall on a date other than the saved "speDate". It
					// then restarts the 15 minutes from now.
					if (nTime.Date!=DateTime.Now.Date&& t2.Date!=sp1) //判断日期
					{

						time=15*60;
						string str10=DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
						PlayerPrefs.SetString("spetime",str10);
						
					}else
					{
						time=0 ;
					}
				}





			}
		}


		if (time == 0) {
			this.gameObject.SetActive (false);
		} else {
			this.gameObject.SetActive (true);
			StartCoroutine(timerun());

		}
	}



	IEnumerator timerun()
	{

		while (time > 0) 
		{



			int h = time / (60 * 60);
			int qTime = time % (60 * 60);
			int m = (qTime) / (60);
			int s = qTime % (60);

			// E.g. 3725 s shows 1:02:05, and each pass of the loop lasts one second in either
			// branch.
			timeText.text=string.Format("{0}:{1:00}:{2:00}",h,m,s);	
			time --;
			if(!ShareClass.zhepanl.activeSelf)
			{
				lizi.SetActive(true);
				Imagetran.DOScale(vec,.5f);
				yield return new WaitForSeconds (.5f);
				
				Imagetran.DOScale(vec1,.5f);
				yield return new WaitForSeconds (.5f);

			}else
			{
				lizi.SetActive(false);
				Imagetran.DOScale(Vector3.one,.5f);
				yield return new WaitForSeconds (1);
			}
			




		}
		this.gameObject.SetActive (false);

	}


}
