// Stand-in for the Unity Ads plug-in: a rewarded ad that finishes at once and gives its reward.
using UnityEngine;

public class UnityAdsManager
{
    public static void showad()
    {
        Debug.Log("Ad: rewarded video watched");
        GUIManager.Instance.AddSuperBall();
    }
}
