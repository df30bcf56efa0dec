/*
 * Plays whole matches through the host's commands and checks the texts, animator values and
 * GameManager state they leave. Ball(n) swings in the nth fifth of the flight, Ball(null) lets the
 * ball pass, and Play runs raw commands with their waits. The checks lean on BallManager's timing
 * table: fifths 0 to 4 score 1, 2, 3, 4 and 6.
 */
using UnityEngine;
using Xunit;

// A match from its first ball to game over (BallManager, BatManager, StumpManager, SaveManager, GameManager).
public class BattingTests : GameTest
{
    /// <summary>
    /// Reads the animator's Action value on the named object, which is 0 while it has never been
    /// set.
    /// </summary>
    static int Action(string name) { return GameObject.Find(name).GetComponent<Animator>().GetInteger("Action"); }

    [Fact]
    public void MatchRunsFromFirstBallToGameOverAndKeepsTheBestPerMatchType()
    {
        StartMatch("UIWicket3");
        // The fourth fifth scores 4: one four, and one ball gives 0.1 overs.
        Ball(3);
        Assert.Equal("4", Text("RunsText"));
        Assert.Equal("1", Text("Hit4s"));
        Assert.Equal("0.1", Text("OversText"));
        // A miss costs one of the three wickets and sets the stumps' Action to 1 and the player's
        // Action to 15.
        Ball(null);
        Assert.Equal("2", Text("WicketsText"));
        Assert.Equal(1, Action("Stumps"));
        Assert.Equal(15, Action("Rajni(Clone)"));
        Ball(null);
        Assert.Equal("Last Wicket", Text("MessageText0"));
        Ball(null);
        Assert.Equal("Game Over", Text("MessageText0"));
        RunUntil(() => Shown("GameOverScreen"));
        Assert.Equal("4", Text("GameOverScore"));
        Assert.Equal("GameOverMessage0", Gui.GameOverMessageRenderer.sprite.name);

        // The best score is kept per match type: 4 for three wickets, while one wicket still shows
        // 0.
        Restart();
        StartMatch("UIWicket3");
        Assert.Equal("4", Text("BestText"));
        Play("tap UIPause", "tap UIPauseReplay", "tap UIWicket1", "wait 1");
        Assert.Equal("0", Text("BestText"));
    }

    [Fact]
    public void RunsComeFromTheTimingOfTheSwing()
    {
        StartMatch("UIWicket5");
        int[] runs = { 1, 2, 3, 4, 6 };
        for (int part = 0; part < 5; part++)
        {
            int before = Game.Runs;
            // Cleared before each ball so that a super ball, started once enough runs have built
            // up, cannot turn the timed runs into sixes.
            Game.IsSuperBall = false;
            Ball(part);
            Assert.Equal(runs[part], Game.Runs - before);
        }
        Assert.Equal(new[] { 1, 1, 1, 1, 1 }, new[] { Game.OneHitCount, Game.TwoHitCount, Game.ThreeHitCount, Game.FourHitCount, Game.SixHitCount });
        Assert.Equal(5, Game.BallsBowled);
    }

    [Fact]
    public void MissWithNoRunsIsADuckAndTheNextBallWaitsForIt()
    {
        StartMatch("UIWicket3");
        Ball(null);
        // A wicket with no runs on the board sets Action 16, where a wicket after runs set 15.
        Assert.Equal(16, Action("Rajni(Clone)"));
        Assert.Equal(2, Game.Wickets);
        // The player's Action is still 16 at 2.6 s and back to 0 by 2.8 s, before the next ball is
        // bowled.
        Play("wait 2.6");
        Assert.Equal(16, Action("Rajni(Clone)"));
        Play("wait 0.2");
        Assert.Equal(0, Action("Rajni(Clone)"));
        Ball(4);
        Assert.Equal(6, Game.Runs);
        Assert.Equal(0, Action("Stumps"));
    }

    [Fact]
    public void PlayShowsHighScoreAndInARowMessages()
    {
        // A stored best below the first ball's 4 runs makes that ball a new high score.
        SaveManager.SetBestScore(3, 1);
        StartMatch("UIWicket1");
        Ball(3);
        Assert.Equal("New High Score Created !", Text("MessageText0"));
        Ball(3);
        // Cleared so the third four scores by timing, making three fours in a row.
        Game.IsSuperBall = false;
        Ball(3);
        Assert.Equal("4's, Its Easy !", Text("MessageText0"));
        // Three sixes in a row give their own message and set both in-a-row flags.
        Ball(4);
        Ball(4);
        Ball(4);
        Assert.Equal("Daily Pratice You See !", Text("MessageText0"));
        Assert.True(Game.threeFourInRowScored && Game.threeSixInRowScored);
    }

    [Fact]
    public void SuperBallAfterItsRunsGivesSixesUntilTheNextWicket()
    {
        StartMatch("UIWicket3");
        Ball(4);
        Assert.False(Shown("FireballInGame"));
        // The super ball starts once 10 runs are on the board, and while it lasts an early swing
        // (Ball(0)) still scores 6.
        Ball(3);
        Assert.True(Shown("FireballInGame"));
        Ball(0);
        Assert.Equal(16, Game.Runs);
        // A wicket ends the super ball, so the next early swing scores 1 again.
        Ball(null);
        Assert.False(Game.IsSuperBall || Shown("FireballInGame"));
        Ball(0);
        Assert.Equal(17, Game.Runs);
    }

    [Fact]
    public void StoredSuperBallIsUsedOrNoneIsLogged()
    {
        StartMatch("UIWicket1");
        // With no stored super balls the tap only logs a message.
        Play("tap UIUserSuperBall");
        Assert.Contains("log No Super Balls", Screen);
        Assert.False(Game.IsSuperBall);
        SaveManager.SetSuperBallCount(2);
        // With two stored, starting a new match and tapping uses one, leaving 1 in both the text
        // and storage.
        Play("tap UIPause", "tap UIPauseReplay", "tap UIWicket1", "wait 1", "tap UIUserSuperBall");
        Assert.True(Game.IsSuperBall && Shown("FireballInGame"));
        Assert.Equal("1", Text("SuperBallText"));
        Assert.Equal(1, SaveManager.GetSuperBallCount());
    }

    [Fact]
    public void PauseStopsTheBallAndResumeGoesOn()
    {
        StartMatch("UIWicket1");
        // Pauses while a ball is in flight. The ball is then never counted and sits at its start
        // height, and the player's Action is 11.
        RunUntil(() => BatManager.Instance.CanPlayShot);
        Play("tap UIPause", "wait 10");
        Assert.Equal(0, Game.BallsBowled);
        Assert.Equal(BallManager.Instance.origPos.y, BallManager.Instance.transform.position.y);
        Assert.Equal(11, Action("Rajni(Clone)"));
        Play("tap UIResume");
        Ball(2);
        Assert.Equal(3, Game.Runs);
    }

    [Fact]
    public void ReplayLeavesForMatchSelectionAndTheNextMatchStartsAtOnce()
    {
        StartMatch("UIWicket1");
        Play("tap UIPause", "tap UIPauseReplay");
        Assert.True(Shown("MatchSelectionScreen"));
        // Replay from pause returns to match selection with the ball and the player hidden.
        Assert.False(Shown("Ball") || Shown("Rajni(Clone)"));
        Play("tap UIWicket1", "wait 1");
        Assert.True(Shown("InGameScreen"));
        // A match started after a replay skips the instruction screen.
        Assert.False(Shown("InstructionScreen"));
        PlayToGameOver();
        Play("tap UIReplay");
        Assert.True(Shown("MatchSelectionScreen"));
        Assert.False(Shown("GameOverScreen"));
        // Three seconds cover the 2.5 s gap between balls, so a shot window is open by then.
        Play("tap UIWicket3", "wait 3");
        Assert.True(BatManager.Instance.CanPlayShot);
    }

    [Fact]
    public void IncreaseScoreSetsTheFastestAndNoWicketFlags()
    {
        StartMatch("UIWicket3");
        // 18 balls are three overs: 50 runs by then, with no wicket lost, set both 50 flags.
        Game.BallsBowled = 18;
        Game.IncreaseScore(50);
        Assert.True(Game.fastest50Scored && Game.noWickets50);
        // Reaching 100 after 36 balls with two wickets lost sets neither 100 flag.
        Game.Wickets = 2;
        Game.BallsBowled = 36;
        Game.IncreaseScore(50);
        Assert.False(Game.fastest100Scored || Game.noWickets100);
        // Once the match is OneWicket, the next run sets noWickets100 even though Wickets stays 2.
        Game.CurrentMatch = Match.OneWicket;
        Game.IncreaseScore(1);
        Assert.True(Game.noWickets100);
    }

    [Fact]
    public void InARowCountsResetOnOtherRuns()
    {
        StartMatch("UIWicket3");
        // The sixes stop at two when the 4 comes and the threes stop at five when the 1 comes, so
        // neither of those flags is set. The six twos in a row set sixTwoInRowScored.
        foreach (int runs in new[] { 6, 6, 4, 6, 6, 3, 3, 3, 3, 3, 1, 3, 2, 2, 2, 2, 2, 2 })
        {
            Game.IncreaseScore(runs);
        }
        Assert.False(Game.threeSixInRowScored || Game.sixThreeInRowScored);
        Assert.True(Game.sixTwoInRowScored);
        for (int i = 0; i < 6; i++)
        {
            Game.IncreaseScore(6);
        }
        Assert.True(Game.threeSixInRowScored && Game.sixSixInRowScored);
    }

    [Fact]
    public void SuperBallRunCountStopsDuringASuperBallAndDrawsTheNextTarget()
    {
        StartMatch("UIWicket3");
        // The count builds towards the first super ball. 6 and then 4 make 10, which starts it,
        // zeroes the count and draws a new target between 15 and 24.
        Game.IncreaseScore(6);
        Assert.Equal(6, Game.SuperBallRunCount);
        Game.IncreaseScore(4);
        Assert.True(Game.IsSuperBall);
        Assert.Equal(0, Game.SuperBallRunCount);
        Assert.InRange(Game.SuperBallRandomRun, 15, 24);
        // Runs scored during a super ball do not add to the count.
        Game.IncreaseScore(6);
        Assert.Equal(0, Game.SuperBallRunCount);
    }
}
