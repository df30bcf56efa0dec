/*
 * Checks the statistics and league screens after real play, and GlobalDataManager's methods called
 * directly. Totals live in the data folder, so they survive Restart. LeagueTotalsTests runs
 * online, where league figures come from the server's totals rather than only the player's own.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The player's statistics and the league totals (GlobalDataManager).
public class StatisticsTests : GameTest
{
    [Fact]
    public void StatisticsShowTheLastMatchAndTheTotalsKeptAcrossRestarts()
    {
        StartMatch("UIWicket1");
        Ball(4);
        PlayToGameOver();
        Play("tap UIStatistics");
        Assert.False(Shown("GameOverScreen"));
        // One six, then a wicket: 6 runs from 2 balls, 1 six and 1 wicket. The 6 also goes to the
        // one wicket total.
        Assert.Equal(new[] { "6", "2", "1", "1" }, new[] { Text("LastRuns"), Text("LastBallesFaced"), Text("LastSixes"), Text("LastWicketFallen") });
        Assert.Equal(new[] { "1", "6", "0" }, new[] { Text("TotalGamesPlayed"), Text("TotalOneWicket"), Text("TotalDuck") });
        Play("tap UIStatsBack");
        Assert.True(Shown("GameOverScreen"));

        Restart();
        StartMatch("UIWicket3");
        PlayToGameOver();
        Play("tap UIStatistics");
        // Three unplayed balls in a three wicket match give 0 runs and three ducks. The totals
        // then read 2 games, wickets 1 + 3 = 4 and balls faced 2 + 3 = 5.
        Assert.Equal(new[] { "0", "3", "3" }, new[] { Text("LastRuns"), Text("LastDuck"), Text("TotalDuck") });
        Assert.Equal(new[] { "2", "6", "4", "5" }, new[] { Text("TotalGamesPlayed"), Text("TotalOneWicket"), Text("TotalWicketFallen"), Text("TotalBallesFaced") });
    }

    [Fact]
    public void OfflineLeagueScoresAreThePlayersOwnAndZeros()
    {
        PlayLeagueMatch("UITeam1", 4);
        Assert.True(Shown("LeagueScores"));
        // Offline the league's today figure stays 0 while the player's own 6 is shown, and the bar
        // read here has zero width.
        Assert.Equal(new[] { "0", "6", "6" }, new[] { Text("TodayChennai"), Text("MatchRuns"), Text("YourTeamTotal") });
        Assert.Equal(0f, Gui.LeagueTeamBars[8].transform.localScale.x);
    }

    [Fact]
    public void SetTotalAddsWhereSetLastMatchValueReplaces()
    {
        GlobalDataManager.Instance.SetTotal("Sixes", 2);
        // SetTotal adds, 2 + 3 = 5, while SetLastMatchValue keeps only the last value, 3. The
        // display calls then fill the text slots read below.
        GlobalDataManager.Instance.SetTotal("Sixes", 3);
        GlobalDataManager.Instance.SetLastMatchValue("Sixes", 2);
        GlobalDataManager.Instance.SetLastMatchValue("Sixes", 3);
        GlobalDataManager.Instance.GetStatisticsData();
        GlobalDataManager.Instance.DisplayStatisticData();
        GlobalDataManager.Instance.DisplayLastMatchData();
        Assert.Equal("5", GlobalDataManager.Instance.StatisticTexts[5].text);
        Assert.Equal("3", GlobalDataManager.Instance.LastMatchTexts[2].text);
    }

    [Fact]
    public void EndGameCountsFiftiesHundredsAndDoubleHundreds()
    {
        // Each score counts in one band only: 50 and 99 are fifties, 100 and 199 are hundreds, 200
        // and 350 are double hundreds and 49 is none, giving 2 of each.
        foreach (int runs in new[] { 49, 50, 99, 100, 199, 200, 350 })
        {
            Game.Runs = runs;
            Game.EndGame();
        }
        Assert.Equal(new[] { 2, 2, 2 }, new[] { "Fifties", "Hundreds", "DoubleHundreds" }.Select(GlobalDataManager.Instance.GetTotal));
    }
}

public class LeagueTotalsTests : GameTest
{
    public LeagueTotalsTests() : base(online: true) { }

    [Fact]
    public void LeagueScoresAreAllPlayersTotalsFromTheServer()
    {
        PlayLeagueMatch("UITeam1", 4);
        Assert.Equal(new[] { "6", "6", "Your Score for Chennai" }, new[] { Text("TodayChennai"), Text("YourTeamTotal"), Text("YourScoreFor") });
        // Bars scale against the leading total. One bar reaches 1 with Chennai's 6 alone, and
        // Mumbai's 3 later gives 0.5.
        Assert.Equal(1f, Gui.LeagueTeamBars[8].transform.localScale.x);
        Play("tap UIReplay");
        Play("tap UIMode", "wait 1", "tap UILeagueMode", "wait 1", "tap UITeam2", "wait 1", "tap UIWicket1");
        RunUntil(() => Shown("InGameScreen"));
        Ball(2);
        PlayToGameOver();
        // The toggle hides today's scores to show the totals, and a second tap brings them back.
        Play("tap UIIPLToggle");
        Assert.False(Shown("TodaysScores"));
        Assert.Equal(new[] { "6", "3", "3" }, new[] { Text("Chennai"), Text("Mumbai"), Text("YourTeamTotal") });
        Assert.Equal(0.5f, Gui.LeagueTeamBars[1].transform.localScale.x);
        Play("tap UIIPLToggle");
        Assert.True(Shown("TodaysScores"));
    }

    [Fact]
    public void RajniMatchPostsNoTeamTotal()
    {
        StartMatch("UIWicket1");
        Ball(4);
        PlayToGameOver();
        Restart();
        // A match without a league team posts no team total, so after Restart every team's global
        // total reads 0.
        Assert.All(Enum.GetNames(typeof(Team)), team => Assert.Equal(0, GlobalDataManager.Instance.GetGlobalTotal(team)));
        Assert.False(Shown("LeagueScores"));
    }
}
