/*
 * Bridges Unity to an Android ad library through JNI. initialize hands the current activity, a
 * fixed string, a JSON ad configuration and a parser list to a Java utility singleton, then
 * fetches three interstitial ads keyed inter0 to inter2 and loads each on the UI thread. showInter
 * later shows one ad by index, blocking its caller on a shared reset event until the UI-thread
 * check finishes. initialize must run first, since both methods share the static ad and listener
 * arrays.
 */
using UnityEngine;
using System.Threading;

public class ConfigUtilityClient
{
    private static UnityEngine.AndroidJavaRunnable em;
	/// <summary>
	/// Filled by initialize; slot i holds the ad requested with key "inter"+i.
	/// </summary>
	private static AndroidJavaObject[] interad = new AndroidJavaObject[3];
    /// <summary>
    /// Same indexing as interad; each listener is passed to its ad's load call.
    /// </summary>
    public static InterstitialAdListener[] interadListener = new InterstitialAdListener[3];
    /// <summary>
    /// Starts signaled; showInter resets it and waits on it to return a result computed on the UI
    /// thread.
    /// </summary>
    private static ManualResetEvent _mre = new ManualResetEvent(true);

    public static void initialize() {
		AndroidJavaClass utilityClass = new AndroidJavaClass("com.utility.ConfigUtility");
		AndroidJavaObject utilityInstance = utilityClass.CallStatic<AndroidJavaObject>("getInstance");

		AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");

		// A java.util.ArrayList so the Java side receives a List; add returns a bool, hence
		// Call<bool>.
		AndroidJavaObject parserList = new AndroidJavaObject("java.util.ArrayList");

		AndroidJavaObject googleParser = new AndroidJavaObject("com.utility.ad.google.GoogleAdAdParser");
		parserList.Call<bool>("add", googleParser);
        AndroidJavaObject priorityParser = new AndroidJavaObject("com.utility.ad.parser.PriorityAdParser");
		parserList.Call<bool>("add", priorityParser);
        Debug.Log("{\"ad\":{\"inter0\":{\"type\":\"priority\",\"ad\":[{\"type\":\"google\", \"id\":\"ca-app-pub-0000000000000000/0000000003\"},{\"type\":\"google\", \"id\":\"ca-app-pub-0000000000000000/0000000003\"}]},\"inter1\":{\"type\":\"priority\",\"ad\":[{\"type\":\"google\", \"id\":\"ca-app-pub-0000000000000000/0000000003\"},{\"type\":\"google\", \"id\":\"ca-app-pub-0000000000000000/0000000003\"}]},\"inter2\":{\"type\":\"priority\",\"ad\":[{\"type\":\"google\", \"id\":\"ca-app-pub-0000000000000000/0000000003\"},{\"type\":\"google\", \"id\":\"ca-app-pub-0000000000000000/0000000003\"}]}}}");
        // The configuration defines inter0, inter1 and inter2, each a priority list of three
        // google entries, matching the keys the loop below requests.
        utilityInstance.Call("initialize", currentActivity, "studio.example", "{\"ad\":{\"inter0\":{\"type\":\"priority\",\"ad\":[{\"type\":\"google\", \"id\":\"ca-app-pub-0000000000000000/0000000001\"},{\"type\":\"google\", \"id\":\"ca-app-pub-0000000000000000/0000000002\"},{\"type\":\"google\", \"id\":\"ca-app-pub-0000000000000000/0000000003\"}]},\"inter1\":{\"type\":\"priority\",\"ad\":[{\"type\":\"google\", \"id\":\"ca-app-pub-0000000000000000/0000000004\"},{\"type\":\"google\", \"id\":\"ca-app-pub-0000000000000000/0000000005\"},{\"type\":\"google\", \"id\":\"ca-app-pub-0000000000000000/0000000006\"}]},\"inter2\":{\"type\":\"priority\",\"ad\":[{\"type\":\"google\", \"id\":\"ca-app-pub-0000000000000000/0000000007\"},{\"type\":\"google\", \"id\":\"ca-app-pub-0000000000000000/0000000008\"},{\"type\":\"google\", \"id\":\"ca-app-pub-0000000000000000/0000000009\"}]}}}", parserList);

		AndroidJavaClass adClass = new AndroidJavaClass("com.utility.ad.AdManager");
        // Bound 3 matches the array sizes; for i = 1 the key is "inter1".
        for(int i=0;i<3;i++) {
            interadListener[i] = new InterstitialAdListener();
            interad[i] = adClass.CallStatic<AndroidJavaObject>("getInterstitialAd","inter"+i);
        }
        // Loading is posted to the Android UI thread after the loop above has filled both arrays.
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        { 
            for(int i=0;i<3;i++) {
                interad[i].Call("load",interadListener[i]);
            }
       }));
	}

    /// <summary>
    /// i must be 0, 1 or 2, otherwise indexing throws. Returns false when initialize has not filled
    /// the slot or the ad is not loaded; true once show was called.
    /// </summary>
    public static bool showInter(int i) {   
        // Reset before any exit so the wait below blocks until the runnable sets it.
        _mre.Reset();
        // Written by the lambda on the UI thread and read only after WaitOne returns.
        bool result = false;
        if (interad[i] == null)
        {
            Debug.Log("initial error");
            _mre.Set();
            return false;
        }
        AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            if (interad[i].Call<bool>("isLoaded")) {
                Debug.Log("success show initial");
                interad[i].Call<bool>("show");
                result = true;
            }        
            else {
                Debug.Log("initial not loaded");
            }
            // Set in both branches so the waiting caller always resumes.
            _mre.Set();
        }));

        _mre.WaitOne();
        return result;   
    }    
}
