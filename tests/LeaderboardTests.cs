/*
 * Platform services here print their work to the captured console, as lines starting with
 * leaderboard, achievements, log, open or sound, so these tests assert on that text. LastLine is
 * the final printed line, trimmed.
 */
using System;
using UnityEngine;
using Xunit;

// Leaderboards and achievements, ads, sharing, rate us, blood and punch.
public class LeaderboardTests : GameTest
{
    string LastLine { get { return Screen.Trim().Split('\n')[^1].Trim(); } }

    [Fact]
    public void GameOverPostsTheBestScoreAndShowsBoardsAndAchievements()
    {
        StartMatch("UIWicket1");
        // Three taps in the last fifth of the flight hit three sixes for 18 runs. This posts to
        // the one wicket board and unlocks the three sixes achievement.
        Ball(4);
        Ball(4);
        Ball(4);
        PlayToGameOver();
        Play("tap UILeaderBoard");
        Assert.Contains("leaderboard leaderboard_one_wicket: leaderboard_one_wicket 18\n", Screen);
        Play("tap UIAchivements");
        Assert.Contains("achievements: achievement_three_sixes_in_a_row\n", Screen);
        // A three wicket match with no taps posts 0, and the all-boards view lists both scores.
        Play("tap UIReplay", "tap UIWicket3");
        PlayToGameOver();
        Play("tap UILeaderBoardAll");
        Assert.Contains("leaderboard all: leaderboard_one_wicket 18, leaderboard_three_wickets 0\n", Screen);
    }

    [Fact]
    public void UnlockAchivementsReportsEachFlagThatIsSet()
    {
        Game.nelsonScored = Game.noWickets1000 = Game.sixThreeInRowScored = true;
        LeaderboardManager.Instance.UnlockAchivements();
        Game.fastest50Scored = true;
        // The second call adds only the new flag, and each achievement appears once, in the order
        // reported.
        LeaderboardManager.Instance.UnlockAchivements();
        Social.ShowAchievementsUI();
        Assert.Equal("achievements: achievement_nelson, achievement_no_wicket_1000, achievement_six_threes_in_a_row, achievement_fastest_50", LastLine);
    }

    [Fact]
    public void RewardedAdAddsSuperBalls()
    {
        StartMatch("UIWicket1");
        Play("tap UIEarnSuperBall");
        Assert.Contains("log Ad: rewarded video watched", Screen);
        Assert.Equal("1", Text("SuperBallText"));
        Assert.Equal(1, SaveManager.GetSuperBallCount());
    }

    [Fact]
    public void InterstitialIsRequestedAtTheLastWicketAndShownAfterGameOver()
    {
        StartMatch("UIWicket1");
        // In a one wicket match the first unplayed ball takes the last wicket, which is when the
        // interstitial loads. It is shown only after the game over screen.
        Ball(null);
        Assert.Contains("log Ad: interstitial loaded", Screen);
        PlayToGameOver();
        Assert.True(Screen.IndexOf("log Ad: interstitial shown") > Screen.IndexOf("show GameOverScreen"));
    }

    [Fact]
    public void SharingAndRateUsArePrintedAndLogged()
    {
        Play("wait 6", "tap UIRateUs");
        // The Rate Us event is logged just before the store link opens, and the share text carries
        // the 6 runs of one six.
        Assert.Contains("log Analytics: Rate Us Tapped\nopen market://details?id=com.rajni.cricket", Screen);
        StartMatch("UIWicket1", "tap UINormalMode");
        Ball(4);
        PlayToGameOver();
        Play("tap UIFacebook");
        Assert.Contains("log Share: I scored 6 runs in Rajni Cricket!\nlog Analytics: Screen Shot Shared", Screen);
    }

    [Fact]
    public void WicketWithRunsShowsBloodForASecondAndPlaysThePunch()
    {
        StartMatch("UIWicket3");
        // An early tap first puts runs on the board. The next unplayed ball's wicket then shows
        // blood and plays the punch, and the blood is gone again a second later.
        Ball(0);
        Ball(null);
        Play("wait 0.1");
        Assert.True(Shown("Blood"));
        Assert.Contains("sound Punch", Screen);
        Play("wait 1");
        Assert.False(Shown("Blood"));
    }

    [Fact]
    public void PunchAudioManagerPlaysAndStopsItsClips()
    {
        StartMatch("UIWicket1");
        var batsman = (PunchAudioManager)UnityEngine.Object.FindObjectOfType(typeof(PunchAudioManager));
        AudioSource source = batsman.GetComponent<AudioSource>();
        batsman.PlayDish();
        Assert.Equal("sound Dish", LastLine);
        batsman.PlayBackground();
        Assert.Equal("sound Background", LastLine);
        batsman.PlayRandomSound();
        // PlayRandomSound picks among the three clips, so any of them may be the last line.
        Assert.Contains(LastLine, new[] { "sound Dish", "sound Punch", "sound Background" });
        batsman.StopAudio();
        Assert.False(source.isPlaying);
    }
}
