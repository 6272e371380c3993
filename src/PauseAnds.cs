/*
 * A pause menu that slides in from above over the shared overlay. It offers a sound toggle,
 * rating, support mail, help, and quit, which loads the Space_Guan scene. Sound state is kept in
 * PlayerPrefs "Sound" as 1 or 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
///This program is PuaseGame;
///On the game menu
using DG.Tweening;


public class PauseAnds : MonoBehaviour
{
	public  GameObject soundobj;

	private int type;

	public space_Help h;

	void Start()//进入菜单声音开启或关闭
	{
		// A missing key reads as 0, so soundobj stays hidden until the first toggle.
		type=PlayerPrefs.GetInt("Sound");
		if (type==0) {
			soundobj.SetActive(false);
		}
	}

	public void sound()//声音开启或关闭
	{
		PlaySound.Psound.playsound(0);//播放声音
		if (type==1) {	
			type=0;
			soundobj.SetActive(false);
		} else 
		{
			type=1;
			soundobj.SetActive(true);
		}
		PlayerPrefs.SetInt("Sound",type);
	}


	public  void Opentn()
	{
		transform.DOComplete(false);
		PlaySound.Psound.playsound(0);
		ShareClass.zhepanl.SetActive(true);
		this.gameObject.SetActive(true);
		transform.DOLocalMoveY (1500, 0.3f).From ().SetEase (Ease.OutBack);
		
	}
	
	public void guan()//关闭退出菜单
	{
		PlaySound.Psound.playsound(0);
		transform.DOLocalMoveY (1500, 0.3f).OnComplete (() => {
				ShareClass.zhepanl.SetActive(false);
				// Resetting to the centre lets the next Opentn From() tween land there.
				transform.localPosition = Vector3.zero;
				gameObject.SetActive (false);
		});



	}

	public void rate()//分享时的  rate
	{
		PlaySound.Psound.playsound(0);
		ShareClass.rate();
	
	}
	
	public  void quit()//退出到菜单
	{
		PlaySound.Psound.playsound(0);
		SceneManager.LoadScene ("Space_Guan");
	}

	public void Help()//help
	{
		PlaySound.Psound.playsound(0);
		transform.DOLocalMoveY(1500,.3f).OnComplete(()=>
		                                            {
													gameObject.SetActive(false);
														transform.localPosition=Vector3.zero;
													// Help opens only after the menu has slid away, and
													// the overlay is left on.
													h.Helpbtn();
		
			                                         
			
		                                            }
		                                            );
	}
	
	public void Connect()//write us cilck;
	{
		PlaySound.Psound.playsound(0);
		ShareClass.Email();
		
	}
	
	
	
}
