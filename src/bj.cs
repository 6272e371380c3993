/*
 * Adds a copy of bjxing under this object once a second, 20 in all, resetting each copy's scale
 * after reparenting.
 */
using UnityEngine;
using System.Collections;

public class bj :MonoBehaviour
{
	public Transform bjxing;
	void Start()
	{
		StartCoroutine(xingxing());
	}
	IEnumerator xingxing()
	{
		
		for (int i=0;i<20;i++)
		{
			Transform star= Instantiate(bjxing);
			star.transform.SetParent(transform);
			star.transform.localScale = Vector3.one;
			yield return new WaitForSeconds(1);		
		}
		
	}
}
