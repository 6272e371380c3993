/*
 * Calls Epanl.dianji(false) on each left-button release that did not begin with a press on this
 * object's collider.
 */
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using KHD;
using DG.Tweening;
using DeadMosquito.AndroidGoodies;


public class Evaluepanl : MonoBehaviour {

	private bool press;

	public  Epanl e;


	void Update()
	{
		if(Input.GetMouseButtonUp(0))
		{
			if(!press)
			{
				e.dianji(false);
			}else
			{
				press=false;
			}
		}
	}

	void OnMouseDown()
	{
		press=true;
	}
	
}
