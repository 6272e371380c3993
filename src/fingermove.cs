/*
 * Keeps this object under a single touch, placed 100 units in front of the main camera. It plays
 * the particle system while the finger moves and stops it when the touch ends or is cancelled. All
 * input is ignored while zhepanl is active.
 */
using UnityEngine;

public class fingermove : MonoBehaviour
{
	public RectTransform finger;
	public ParticleSystem lizi;
	bool isplay;
	Vector3 position;
	public GameObject zhepanl;
	void Stat()
	{
		isplay = false;
	}
	void Update()
	{
		if (zhepanl.activeSelf)
		{
			return;
		}
		if (Input.touchCount == 1)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				// The z of 100 is the distance from the camera used to turn screen coordinates
				// into world coordinates.
				position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
				transform.position = position;
			}
			if (Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				// isplay keeps Play from restarting the particles on every Moved frame.
				if (!isplay)
				{
					lizi.Play();
					isplay = true;
				}
				position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
				transform.position = position;
			}
			if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
			{
				isplay = false;
				lizi.Stop();
			}
		}
	
	}
}
