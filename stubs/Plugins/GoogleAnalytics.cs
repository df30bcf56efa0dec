// Stand-in for the Google Analytics plug-in: LogScreen prints the screen name.
using UnityEngine;

public class GoogleAnalytics
{
    public static GoogleAnalytics Instance { get; } = new GoogleAnalytics();

    public void LogScreen(string title)
    {
        Debug.Log("Analytics: " + title);
    }
}
