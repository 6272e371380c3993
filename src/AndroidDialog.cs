/*
 * Shows a native Android alert dialog and maps the button the user picks to a DialogResult. Show
 * always creates a new GameObject carrying this component. Only on Android does it post a call to
 * a static Java helper onto the UI thread. The reply comes back as a string in
 * OnMessagePopUpCallBack, which forwards it to OnComplete.
 */
using System;
using UnityEngine;

public enum DialogResult { OK, NO, NEUTRAL }

public class AndroidDialog : MonoBehaviour {
    private static Action<DialogResult> hm;
    /// <summary>
    /// Starts as an empty handler, so a reply can be forwarded even if no caller has assigned one.
    /// </summary>
    public Action<DialogResult> OnComplete = (a) => {};
    public static AndroidDialog Show(string title, string message, string yes, string no, string neutral)
    {
        var dialog = new GameObject("AndroidDialog").AddComponent<AndroidDialog>();
        if (Application.platform == RuntimePlatform.Android)
        {
			AndroidJavaClass utilsClass = new AndroidJavaClass("com.example.mylibrary.ActivityUtil");
            var UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            // Find the current Android activity so that we can run the Android Alert Dialog on that activity(Main thread).
            var currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            // Handover it to currently active Activity(Main thread for Android)
            currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
				utilsClass.CallStatic("showAlterDialog", title, message, yes, no, neutral);
            }));
        }
        
        return dialog;
    }
    
    public void OnMessagePopUpCallBack(string arg)
    {
        // A string other than "-1", "1" or "0" matches no case, and OnComplete is not called.
        switch (arg)
        {
            case "-1":
                OnComplete(DialogResult.NEUTRAL);
                break;
            case "1":
                OnComplete(DialogResult.OK);
                break;
            case "0":
                OnComplete(DialogResult.NO);
                break;
        }
    }
}
