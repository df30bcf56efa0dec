// Stand-in for the AdMob plug-in: RequestInterstitial loads an interstitial, ShowInterstitial shows (prints) a loaded one.
using UnityEngine;

public class AdmobManager
{
    bool loaded;

    public static AdmobManager Instance { get; } = new AdmobManager();

    public void RequestInterstitial()
    {
        loaded = true;
        Debug.Log("Ad: interstitial loaded");
    }

    public void ShowInterstitial()
    {
        if (loaded)
        {
            loaded = false;
            Debug.Log("Ad: interstitial shown");
        }
    }
}
