/*
 * Drives daily challenge mode with the local server running, so sign-in, today's challenge and
 * wallet syncs go over WWW to the server GameTest starts. OpenDailyMode and MeetTodaysChallenge
 * play the menus and a three wicket match as a player would. The theory skips play: Set writes
 * fields by reflection and CheckDailyAchievementValues is then called directly. Offline cases
 * clear WWW_PROXY, in some tests followed by Restart on the same data folder.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Daily challenge mode and the wallet (DailyAchievementsManager, AchievementsAndWallets, the sign-in stand-in).
public class DailyChallengeTests : GameTest
{
    public DailyChallengeTests() : base(online: true) { }

    static DailyAchievementsManager Daily { get { return DailyAchievementsManager.Instance; } }

    void OpenDailyMode()
    {
        // Six seconds carries play past the landing screen to the game types, and the last second
        // lets the daily screen open.
        Play("wait 6", "tap UIDailyChallengeMode", "wait 1");
    }

    // Today's challenge: two fours in a 3 wicket match, for 50 points.
    void MeetTodaysChallenge()
    {
        OpenDailyMode();
        Play("tap MessageDaily");
        RunUntil(() => Shown("InGameScreen"));
        // A tap in the fourth fifth of the flight scores a four, as the day counts test shows, so
        // these two taps meet the challenge.
        Ball(3);
        Ball(3);
        // The third ball is left alone, and the short wait lets the completion prompt appear
        // before the caller checks it.
        Ball(null);
        Play("wait 0.1");
    }

    [Fact]
    public void DailyModeSignsInAndOffersTodaysChallenge()
    {
        // Sign-in reads this variable while the mode opens. It is cleared straight after, since
        // environment variables are process wide and would otherwise reach the next test.
        Environment.SetEnvironmentVariable("FACEBOOK_ID", "fb-42");
        OpenDailyMode();
        Environment.SetEnvironmentVariable("FACEBOOK_ID", null);
        Assert.Equal("fb-42", Game.FBID);
        Assert.True(Game.GameModeDailyChallenge);
        Assert.Equal("Hit 2 fours in a 3 wicket", Text("DailyMessageTextPart1"));
        Assert.Equal("match - Reward 50 Pts", Text("DailyMessageTextPart2"));
        Play("tap MessageDaily");
        Assert.Equal(Match.ThreeWicket, Game.CurrentMatch);

        // Without the proxy the rebuilt scene cannot reach the server, so tapping the challenge
        // only toasts and stays on match selection.
        Environment.SetEnvironmentVariable("WWW_PROXY", null);
        Restart();
        OpenDailyMode();
        Play("tap MessageDaily");
        Assert.Equal("You are offline, Check your internet connection", Text("ToastMessage"));
        Assert.True(Shown("MatchSelectionScreen"));
    }

    [Fact]
    public void MeetingTheChallengePaysTheWalletOnceADay()
    {
        MeetTodaysChallenge();
        Assert.Equal("Daily Challenge Completed !", Text("MessageText0"));
        Assert.True(Shown("DailyChallengeComplPrompt"));
        Assert.Equal(50, SaveManager.GetWalletPoints());
        Assert.Equal(50, SaveManager.GetLastWalletPoints());
        PlayToGameOver();
        // Once paid, the challenge is no longer offered, and Restart shows that this is kept in
        // the data folder.
        Play("tap UIReplay");
        Assert.Equal("No challenges left for today.", Text("ToastMessage"));
        Assert.False(Shown("MessageDaily"));
        Restart();
        OpenDailyMode();
        Assert.Equal("No challenges left for today.", Text("ToastMessage"));
    }

    [Fact]
    public void DayCountsAreSummedOverTodaysMatchesAndZeroedOnANewDay()
    {
        StartMatch("UIWicket1");
        Ball(3);
        PlayToGameOver();
        Play("tap UIReplay", "tap UIWicket1", "wait 1");
        Ball(1);
        Play("tap UIDaysStat");
        Assert.True(Shown("PauseScreen"));
        // A four in the first match and a two in the second give runs 4 + 2 = 6, ones 0, twos 1
        // and fours 1.
        Assert.Equal(new[] { "6", "0", "1", "1" }, new[] { "DayRuns", "Day1s", "Day2s", "Day4s" }.Select(Text));
        Play("tap UIResume");
        Assert.False(Shown("DaysTotalPopup"));
        // Backdating the stored day, in the same yyyy-MM-dd form, makes the next match treat the
        // saved counts as another day's and start them from zero.
        PlayerPrefs.SetString("TodaysDataDate", DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"));
        Play("tap UIPause", "tap UIPauseReplay", "tap UIWicket1", "wait 1", "tap UIDaysStat");
        Assert.Equal(new[] { "0", "0", "0" }, new[] { "DayRuns", "Day2s", "Day4s" }.Select(Text));
    }

    [Fact]
    public void WalletShowsEarnedChallengesBalanceAndSyncs()
    {
        MeetTodaysChallenge();
        PlayToGameOver();
        Play("tap UIWallet");
        Assert.Equal("Earned (50)", Text("EarnedButtonText"));
        Assert.Equal("Hit 2 fours in a 3 wicket match", Text("Message"));
        Play("tap UIWalletTab", "wait 0.1");
        Assert.Equal("Balance : 50 Pts", Text("WalletBalance"));
        Play("tap UIChallengesTab");
        Assert.Equal(9, UnityEngine.Object.FindObjectsOfType(typeof(ChallengeRowManager)).Length);
        Play("tap UISync");
        Assert.Equal("No data to sync", Text("ToastMessage"));
        // Setting wallet points to 20 gives something to sync. After the sync, last wallet points
        // are 70, the 50 already held plus 20.
        SaveManager.SetWalletPoints(20);
        // The second tap comes while the first sync is still under way, and only toasts that the
        // wallet is loading.
        Play("tap UISync", "tap UISync");
        Assert.Equal("Please wait wallet is loading.", Text("ToastMessage"));
        Play("wait 0.1");
        Assert.Equal("Points synced to your wallet.", Text("ToastMessage"));
        Assert.Equal(70, SaveManager.GetLastWalletPoints());
        Play("tap UIWalletBack");
        Assert.True(Shown("GameOverScreen"));
        SaveManager.SetWalletPoints(5);
        // The proxy is cleared without Restart, and the sync of the 5 points then reports no
        // connection.
        Environment.SetEnvironmentVariable("WWW_PROXY", null);
        Play("tap UIWallet", "tap UISync");
        Assert.Equal("Unable to proceed, Check your internet connection", Text("ToastMessage"));
    }

    /// <summary>
    /// Each row gives a kind, the challenge's fields, values that meet it and values that fall
    /// short. InOvers64321 with Overs=2 passes at 12 balls and fails at 13. InDay64321 adds today's
    /// stored fours to the match's, so 8 + 2 passes and 7 + 2 fails.
    /// </summary>
    [Theory]
    [InlineData(AchievementKind.InMatch64321, "Fours=2 Sixes=1", "FourHitCount=2 SixHitCount=1", "FourHitCount=2")]
    [InlineData(AchievementKind.RunsInMatch, "Runs=30", "Runs=30", "Runs=29")]
    [InlineData(AchievementKind.RunsBy64321, "Sixes=-1 Runs=24", "SixHitCount=4 Runs=24", "SixHitCount=3 FourHitCount=2 Runs=26")]
    [InlineData(AchievementKind.InOvers64321, "Sixes=3 Overs=2", "SixHitCount=3 BallsBowled=12", "SixHitCount=3 BallsBowled=13")]
    [InlineData(AchievementKind.RunsInOvers, "Runs=25 Overs=2", "Runs=25 BallsBowled=12", "Runs=25 BallsBowled=13")]
    [InlineData(AchievementKind.PlayOverInMatch, "Overs=2", "BallsBowled=12", "BallsBowled=11")]
    [InlineData(AchievementKind.PlayOverInMatch, "Overs=1 InWickets=1", "BallsBowled=6 Wickets=5", "BallsBowled=6 Wickets=4")]
    [InlineData(AchievementKind.InDay64321, "Fours=10", "Todays4=8 FourHitCount=2", "Todays4=7 FourHitCount=2")]
    [InlineData(AchievementKind.NumberOf5o1oo2oo, "Fifties=2", "Todays50=1 Runs=60", "Todays50=1 Runs=49")]
    [InlineData(AchievementKind.RunsInDay, "Runs=150", "TodaysRuns=100 Runs=50", "TodaysRuns=100 Runs=49")]
    public void EachKindOfChallengeIsCheckedAgainstTheMatchAndTheDay(AchievementKind kind, string challenge, string met, string notMet)
    {
        Game.CurrentMatch = Match.FiveWicket;
        Daily.TodaysAchievement = new DailyAchievement { AchievementType = kind };
        Set(Daily.TodaysAchievement, challenge);
        // The not-met values are written first and the met ones on top, so a field named only in
        // notMet keeps its value: in the RunsBy64321 row, FourHitCount stays 2 while the check
        // passes.
        Set(Game, notMet);
        Assert.False(Game.CheckDailyAchievementValues());
        Set(Game, met);
        Assert.True(Game.CheckDailyAchievementValues());
    }

    // Fields by name; today's counts into PlayerPrefs.
    static void Set(object target, string values)
    {
        foreach (string[] pair in values.Split(' ').Select(v => v.Split('=')))
        {
            // Names such as Todays4 or TodaysRuns are day counts kept in PlayerPrefs, not fields.
            if (pair[0].StartsWith("Todays"))
            {
                PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
            }
            else
            {
                // GetField finds public fields only. Any other name yields null, and the SetValue
                // call throws.
                target.GetType().GetField(pair[0]).SetValue(target, int.Parse(pair[1]));
            }
        }
    }
}
