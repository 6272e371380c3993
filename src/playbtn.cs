/*
 * While enabled, it loops a ripple on two images, each growing from scale one to its set scale and
 * then fading out. One cycle lasts 2.2 s, and img2 starts 0.3 s after img1.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
public class playbtn : MonoBehaviour
{
	public Image img1;
	public Image img2;
	void OnEnable()
	{
		StartCoroutine(playactor());
	}
	IEnumerator playactor()
	{
		while (true)
		{
			img1.transform.DOScale(Vector3.one, 1.5f).From();
			// The alpha is reset each cycle because the earlier DOFade left it at 0.
			img1.color = new Color(1,1,1,0.28627452f);
			yield return new WaitForSeconds(0.3f);
			img2.transform.DOScale(Vector3.one, 1.5f).From();
			img2.color = new Color(1,1,1,0.40784314f);
			yield return new WaitForSeconds(1f);
			img1.DOFade(0, 0.5f);
			yield return new WaitForSeconds(0.2f);
			img2.DOFade(0, 0.5f);
			yield return new WaitForSeconds(0.7f);
		}
	}
}
