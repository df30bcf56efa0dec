/*
 * Keeps the player's statistics in PlayerPrefs and fetches every player's totals from a web
 * service. Totals under "Total" plus a name are added to, while last-match values under
 * "LastMatch" plus a name are overwritten. GetStatisticsData must run before DisplayStatisticData
 * and DisplayLastMatchData, which copy the cached arrays into the screen's texts index by index;
 * before it the arrays are empty and nothing is written. Start fetches the global totals once, and
 * PostTargetsData sends a league result and takes the reply as the new global totals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

public class GlobalDataManager : MonoBehaviour
{
    static int instances;
    static GlobalDataManager myInstance = null;
    public static GlobalDataManager Instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(GlobalDataManager)) as GlobalDataManager;
            }
            return myInstance;
        }
    }

    // The player's totals over all matches and the last match, as GameManager.EndGame names them,
    // in the order of the statistics screen's texts.
    public static readonly string[] TotalNames = { "GamesPlayed", "OneWicket", "ThreeWicket", "FiveWicket", "BallesFaced",
        "Sixes", "Fours", "Threes", "Twos", "Ones", "Duck", "WicketFallen", "Fifties", "Hundreds", "DoubleHundreds",
        "TeamChennai", "TeamMumbai", "TeamBangalore", "TeamDelhi", "TeamKolkata", "TeamPunjab", "TeamRajasthan", "TeamHyderabad" };
    public static readonly string[] LastMatchNames = { "Runs", "BallesFaced", "Sixes", "Fours", "Threes", "Twos", "Ones", "Duck", "WicketFallen" };

    public TextMesh[] StatisticTexts;
    public TextMesh[] LastMatchTexts;
    int[] totals = new int[0];
    int[] lastMatch = new int[0];

    // The totals of all players, from the server.
    IDictionary globalTotals = new Dictionary<string, object>();

    void Start()
    {
        try
        {
            instances++;
            if (instances > 1)
            {
                Debug.Log("Warning: There are more than one GlobalDataManager at the level");
            }
            else
            {
                myInstance = this;
            }
            StartCoroutine(downloadGlobalTotals("GetGlobalTotals"));
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    public void SetTotal(string name, int value)
    {
        // Adds to the stored value: a total of 10 followed by SetTotal(name, 3) gives 13. A name
        // never stored reads as 0.
        PlayerPrefs.SetInt("Total" + name, GetTotal(name) + value);
        PlayerPrefs.Save();
    }

    public int GetTotal(string name)
    {
        return PlayerPrefs.GetInt("Total" + name);
    }

    public void SetLastMatchValue(string name, int value)
    {
        PlayerPrefs.SetInt("LastMatch" + name, value);
        PlayerPrefs.Save();
    }

    public void GetStatisticsData()
    {
        // ConvertAll keeps the order of the names, so totals[i] belongs to TotalNames[i] and to
        // StatisticTexts[i].
        totals = Array.ConvertAll(TotalNames, GetTotal);
        lastMatch = Array.ConvertAll(LastMatchNames, name => PlayerPrefs.GetInt("LastMatch" + name));
    }

    public void DisplayStatisticData()
    {
        // The loop runs over totals, so StatisticTexts needs at least as many entries; Scene makes
        // one per name.
        for (int i = 0; i < totals.Length; i++)
        {
            StatisticTexts[i].text = totals[i].ToString();
        }
    }

    public void DisplayLastMatchData()
    {
        for (int i = 0; i < lastMatch.Length; i++)
        {
            LastMatchTexts[i].text = lastMatch[i].ToString();
        }
    }

    public int GetGlobalTotal(string name)
    {
        // Before a reply, or for an unknown name, this gives 0. Convert.ToInt32 also accepts the
        // long values that the JSON parser produces.
        return globalTotals.Contains(name) ? Convert.ToInt32(globalTotals[name]) : 0;
    }

    // The league team's runs of the match just ended; none in Rajni mode.
    public void PostTargetsData()
    {
        if (GameManager.Instance.CurrentTeam != Team.TeamRajni)
        {
            // For TeamChennai and 42 runs, this requests
            // "PostTargetsData?Parameters[0]=@Team~~TeamChennai&Parameters[1]=@Runs~~42", because
            // the enum prints its member name.
            StartCoroutine(downloadGlobalTotals("PostTargetsData?Parameters[0]=@Team~~" + GameManager.Instance.CurrentTeam + "&Parameters[1]=@Runs~~" + GameManager.Instance.Runs));
        }
    }

    private IEnumerator downloadGlobalTotals(string method)
    {
        WWW request = new WWW("http://promo-api.example/GenericWebApi/api/v1/" + method);
        yield return request;
        try
        {
            if (request.error == null)
            {
                // The reply replaces the whole dictionary. On a request error, the previous one
                // stays.
                globalTotals = (IDictionary)Json.Deserialize(request.text);
            }
            else
            {
                Debug.Log("Error G : " + request.error);
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }
}
