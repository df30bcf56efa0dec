/*
 * Tracks the daily challenge and the player's progress towards it. Start reads the achievements
 * already earned from a JSON file under persistentDataPath and downloads the challenge list into
 * DailyAchievements.json. LoadTodaysAchievement reads that file back later, so it finds a list
 * only once a download has succeeded, in this run or an earlier one. The day's counts sit in
 * PlayerPrefs beside the date they belong to. ResetTodaysData zeroes them on a new day, and
 * SaveTodaysData adds each finished match onto them. WriteEarnedAchievement appends today's
 * challenge and rewrites the whole earned file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using MiniJSON;
using UnityEngine;

public class DailyAchievementsManager : MonoBehaviour
{
    static int instances;
    static DailyAchievementsManager myInstance = null;
    public static DailyAchievementsManager Instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(DailyAchievementsManager)) as DailyAchievementsManager;
            }
            return myInstance;
        }
    }

    public bool DailyChallengeEnabled;
    /// <summary>
    /// Starts as done, so no challenge counts as open until LoadTodaysAchievement finds one dated
    /// today.
    /// </summary>
    public bool TodayAchievementDone = true;
    public DailyAchievement TodaysAchievement = new DailyAchievement();
    public List<DailyAchievement> AllTodayAchievements = new List<DailyAchievement>();
    public List<EarnedAchievement> EarnedAchievements = new List<EarnedAchievement>();

    // Today's counts over the day's matches, in PlayerPrefs.
    static readonly string[] TodaysNames = { "Todays1", "Todays2", "Todays3", "Todays4", "Todays6", "Todays50", "Todays100", "Todays200", "TodaysRuns" };
    /// <summary>
    /// Read from PlayerPrefs on every access, giving 0 until the key is first set.
    /// </summary>
    public int Todays1 { get { return PlayerPrefs.GetInt("Todays1"); } }
    public int Todays2 { get { return PlayerPrefs.GetInt("Todays2"); } }
    public int Todays3 { get { return PlayerPrefs.GetInt("Todays3"); } }
    public int Todays4 { get { return PlayerPrefs.GetInt("Todays4"); } }
    public int Todays6 { get { return PlayerPrefs.GetInt("Todays6"); } }
    public int Todays50 { get { return PlayerPrefs.GetInt("Todays50"); } }
    public int Todays100 { get { return PlayerPrefs.GetInt("Todays100"); } }
    public int Todays200 { get { return PlayerPrefs.GetInt("Todays200"); } }
    public int TodaysRuns { get { return PlayerPrefs.GetInt("TodaysRuns"); } }

    static string Today
    {
        // The same yyyy-MM-dd form is used for the dates stored in PlayerPrefs, which are compared
        // as strings, and for the dates in both JSON files.
        get { return DateTime.Today.ToString("yyyy-MM-dd"); }
    }

    static string DataPath(string fileName)
    {
        return Path.Combine(Application.persistentDataPath, fileName);
    }

    void Start()
    {
        try
        {
            instances++;
            if (instances > 1)
            {
                Debug.Log("Warning: There are more than one DailyAchievementsManager at the level");
            }
            else
            {
                myInstance = this;
            }
            if (File.Exists(DataPath("EarnedAchievements.json")))
            {
                // Each row needs Message, Points and a yyyy-MM-dd Date. A row that fails to
                // convert throws into the catch below, which leaves the earlier rows added and
                // also skips the download that follows.
                foreach (IDictionary row in (IList)Json.Deserialize(File.ReadAllText(DataPath("EarnedAchievements.json"))))
                {
                    EarnedAchievement earned = new EarnedAchievement();
                    earned.Message = row["Message"].ToString();
                    // Convert accepts whichever numeric type the JSON parser returns for Points.
                    earned.Points = Convert.ToInt32(row["Points"]);
                    earned.Date = DateTime.ParseExact(row["Date"].ToString(), "yyyy-MM-dd", CultureInfo.InvariantCulture);
                    EarnedAchievements.Add(earned);
                }
            }
            StartCoroutine(GetDailyAchievements());
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    private IEnumerator GetDailyAchievements()
    {
        WWW request = new WWW("http://promo-api.example/GenericWebApi/api/v1/GetDailyAchievements");
        yield return request;
        try
        {
            // Only a successful reply replaces the file; on an error the previously saved list
            // stays in use.
            if (request.error == null)
            {
                File.WriteAllText(DataPath("DailyAchievements.json"), request.text);
            }
            else
            {
                Debug.Log("Error D : " + request.error);
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    public void LoadAllTodaysAchievement()
    {
        // Starts from a fresh list, so loading again does not duplicate entries, and a missing
        // file leaves the list empty.
        AllTodayAchievements = new List<DailyAchievement>();
        if (!File.Exists(DataPath("DailyAchievements.json")))
        {
            return;
        }
        foreach (IDictionary row in (IList)Json.Deserialize(File.ReadAllText(DataPath("DailyAchievements.json"))))
        {
            DailyAchievement achievement = new DailyAchievement();
            achievement.Message = row["Message"].ToString();
            // An AchievementType that names no AchievementKind value makes Enum.Parse throw, and
            // nothing here catches it.
            achievement.AchievementType = (AchievementKind)Enum.Parse(typeof(AchievementKind), row["AchievementType"].ToString());
            // Every public int field of DailyAchievement is filled from the key of the same name,
            // so adding an int field means the JSON must carry that key.
            foreach (FieldInfo field in typeof(DailyAchievement).GetFields())
            {
                if (field.FieldType == typeof(int))
                {
                    field.SetValue(achievement, Convert.ToInt32(row[field.Name]));
                }
            }
            achievement.DateOfAchievement = DateTime.ParseExact(row["DateOfAchievement"].ToString(), "yyyy-MM-dd", CultureInfo.InvariantCulture);
            AllTodayAchievements.Add(achievement);
        }
    }

    // Today's challenge; done where none is dated today or it was met today.
    public void LoadTodaysAchievement()
    {
        LoadAllTodaysAchievement();
        TodayAchievementDone = true;
        // There is no break, so when several challenges are dated today the last one wins.
        foreach (DailyAchievement achievement in AllTodayAchievements)
        {
            if (achievement.DateOfAchievement == DateTime.Today)
            {
                TodaysAchievement = achievement;
                // The challenge is done only if SetLastAchievement has run on this same date.
                TodayAchievementDone = PlayerPrefs.GetString("LastAchievementDate") == Today;
            }
        }
    }

    public void ResetTodaysData()
    {
        // Runs at most once per date. The first call on a new day zeroes all nine counts and
        // stamps the date.
        if (PlayerPrefs.GetString("TodaysDataDate") != Today)
        {
            foreach (string name in TodaysNames)
            {
                PlayerPrefs.SetInt(name, 0);
            }
            PlayerPrefs.SetString("TodaysDataDate", Today);
            PlayerPrefs.Save();
        }
    }

    // Adds the match just ended to today's counts.
    public void SaveTodaysData()
    {
        GameManager game = GameManager.Instance;
        // Ordered index by index with TodaysNames. Only the band the match reached gets a 1: 120
        // runs gives 0, 1, 0 for the 50, 100 and 200 counts, and 250 gives 0, 0, 1.
        int[] match = { game.OneHitCount, game.TwoHitCount, game.ThreeHitCount, game.FourHitCount, game.SixHitCount,
            game.Runs >= 50 && game.Runs < 100 ? 1 : 0, game.Runs >= 100 && game.Runs < 200 ? 1 : 0, game.Runs >= 200 ? 1 : 0, game.Runs };
        // Nothing here checks the date, so on a new day ResetTodaysData must run first or the
        // match is added onto yesterday's counts.
        for (int i = 0; i < TodaysNames.Length; i++)
        {
            PlayerPrefs.SetInt(TodaysNames[i], PlayerPrefs.GetInt(TodaysNames[i]) + match[i]);
        }
        PlayerPrefs.Save();
    }

    public void SetLastAchievement()
    {
        // Marks today's challenge as met for LoadTodaysAchievement.
        PlayerPrefs.SetString("LastAchievementDate", Today);
        PlayerPrefs.Save();
    }

    public void WriteEarnedAchievement()
    {
        EarnedAchievement earned = new EarnedAchievement();
        earned.Message = TodaysAchievement.Message;
        earned.Points = TodaysAchievement.WalletPoints;
        earned.Date = DateTime.Today;
        EarnedAchievements.Add(earned);

        List<object> rows = new List<object>();
        foreach (EarnedAchievement achievement in EarnedAchievements)
        {
            rows.Add(new Dictionary<string, object> { { "Message", achievement.Message }, { "Points", achievement.Points }, { "Date", achievement.Date.ToString("yyyy-MM-dd") } });
        }
        // Rewrites the whole file from the in-memory list, including rows read at Start.
        File.WriteAllText(DataPath("EarnedAchievements.json"), Json.Serialize(rows));
    }
}
