// Stand-in for the AdMob demo script, an ad service that is not rebuilt here: it loads one
// interstitial at a time and prints when it shows.
using System;
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    bool loaded;

    public void RequestInterstitial()
    {
        Console.WriteLine("AdMob: interstitial loaded");
        loaded = true;
    }

    public void ShowInterstitial()
    {
        if (!loaded) return;
        Console.WriteLine("AdMob: interstitial shows");
        loaded = false;
    }
}
