// Stand-in for the Facebook sign-in plug-in: signs in as FACEBOOK_ID (default local-player).
using System;

public class FacebookManager
{
    public static FacebookManager Instance { get; } = new FacebookManager();

    public void Login()
    {
        GameManager.Instance.FBID = Environment.GetEnvironmentVariable("FACEBOOK_ID") ?? "local-player";
        GUIManager.Instance.ShowDailyChallengeUI();
    }
}
