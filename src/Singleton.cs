/*
 * Base for a component kept as one instance across scene loads. Awake stores the result of the
 * subclass's Init, or destroys the GameObject of a later duplicate.
 */
using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{

    protected Singleton()
	{

	}
    private static T _instance;
    private static object _lock = new object();
    private static bool applicationIsQuitting = false;
	public static T Instance {
		get 
		{
			return _instance;
		}
	}

    protected abstract T Init();
    public void OnDestroy()
	{
		applicationIsQuitting = true;
	}

	private void Awake ()
	{
		if (_instance != null && _instance != this )
		{
			Destroy (this.gameObject);
		}
		else
		{
			_instance = Init ();
		}
		
		DontDestroyOnLoad (this.gameObject);
	}
}
