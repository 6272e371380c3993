using UnityEngine;

/// <summary>
/// The listener ConfigUtilityClient hands to the Java interstitial ads.
/// </summary>
public class InterstitialAdListener : AndroidJavaProxy
{
    public InterstitialAdListener() : base("com.utility.ad.interstitial.InterstitialAdListener")
    {
    }
}
