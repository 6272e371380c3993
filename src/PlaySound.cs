/*
 * Keeps a single sound player alive across scenes and plays its clips when the "Sound" setting is
 * 1.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour {
    public static PlaySound Psound;  //音频单列
    public AudioSource AS; //音频容器
    public AudioClip[] soundtype = new AudioClip[4];  //音频数组

	void Awake () {
        // The first instance is kept and survives scene loads, and later copies are destroyed at
        // once. Psound therefore stays the one used everywhere.
        if (Psound == null)
        {
            Psound = gameObject.GetComponent<PlaySound>();
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

	public void playsound(int type){//游戏音效枚举：click、light、remove、draw
		// The setting is read on every call, so turning sound off takes effect immediately.
		if (PlayerPrefs.GetInt("Sound")==1) {	
            AS.PlayOneShot(soundtype[type]);
		}
	}
}
