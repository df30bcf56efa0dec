// Stand-in for the sharing plug-in: prints what would be shared.
using UnityEngine;

public class GeneralSharing
{
    public static GeneralSharing Instance { get; } = new GeneralSharing();

    public void OnMediaSharingTapped()
    {
        Debug.Log("Share: I scored " + GameManager.Instance.Runs + " runs in Rajni Cricket!");
    }
}
