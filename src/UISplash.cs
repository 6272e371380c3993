/*
 * Waits half a second after the scene starts, then loads the scene named main.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UISplash : MonoBehaviour
{
	private IEnumerator Start()
	{
		yield return new WaitForSeconds (0.5f);
		SceneManager.LoadScene("main");
	}
}
