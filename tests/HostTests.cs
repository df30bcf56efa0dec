/*
 * Drives the launch and the menus offline. The tests check which screens GameObject.Find sees,
 * GUIManager's state, the lines printed to the captured console, the mute flag and toast timing.
 * Each test begins from the launch that the base constructor has already run for a tenth of a
 * second.
 */
using UnityEngine;
using Xunit;

// The start: the menus, the exit popup, the sound and the toasts (GUIManager, AudioManager).
public class HostTests : GameTest
{
    [Fact]
    public void LaunchShowsTheGameTypesAfterFiveSeconds()
    {
        Assert.True(Shown("LandingScreen"));
        Assert.Contains("log Analytics: Game Launched", Screen);
        // These malformed commands print the command usage. The next two waits place the switch to
        // the game types between them, near five seconds.
        Play("wait", "wait five");
        Assert.Contains("commands: tap NAME, tap, back, wait SECONDS, quit", Screen);
        Play("wait 4.5");
        Assert.False(Shown("GameTypeSelectionScreen"));
        Play("wait 0.6");
        Assert.False(Shown("LandingScreen"));
        Assert.True(Shown("GameTypeSelectionScreen"));
        Assert.Equal(ScreenState.GameTypeSelectionScreen, Gui.CurrentScreenState);
    }

    [Fact]
    public void NormalModeMenusLeadToMatchSelectionAndBack()
    {
        Play("wait 6", "tap UINormalMode", "wait 1");
        Assert.True(Shown("MatchSelectionScreen"));
        Play("tap UIHome", "wait 1");
        Assert.True(Shown("GameTypeSelectionScreen"));
        Play("tap UINormalMode", "wait 1", "tap UIMode", "wait 1");
        Assert.Equal(ScreenState.ModeSelectionScreen, Gui.CurrentScreenState);
        // Choosing Rajni mode sets the team and returns to match selection.
        Play("tap UIRajniMode", "wait 1");
        Assert.True(Shown("MatchSelectionScreen"));
        Assert.Equal(Team.TeamRajni, Game.CurrentTeam);
    }

    [Fact]
    public void LeagueModeSetsTheTeamAndItsBackground()
    {
        Play("wait 6", "tap UINormalMode", "wait 1", "tap UIMode", "wait 1", "tap UILeagueMode", "wait 1");
        Assert.True(Shown("TeamSelectionScreen"));
        Play("tap UITeam3", "wait 1");
        Assert.Equal(Team.TeamBangalore, Game.CurrentTeam);
        Assert.Equal("Bangalore", Text("TeamName"));
        // Choosing a team also swaps the background sprite.
        Assert.Equal("BackgroundBangalore", Gui.BackgroundRenderer.sprite.name);
        Assert.True(Shown("MatchSelectionScreen"));
        // UIHomeFromTeam leads from team selection back to mode selection.
        Play("tap UIMode", "wait 1", "tap UILeagueMode", "wait 1", "tap UIHomeFromTeam", "wait 1");
        Assert.True(Shown("ModeSelectionScreen"));
    }

    [Fact]
    public void BackKeyGoesBackOrAsksToExit()
    {
        // Back on the game types asks to exit, while on later screens it goes back one screen.
        Play("wait 6", "back");
        Assert.True(Shown("ExitScreen"));
        Play("tap UIExitNo");
        Assert.False(Shown("ExitScreen"));
        Play("tap UINormalMode", "wait 1", "back", "wait 1");
        Assert.True(Shown("GameTypeSelectionScreen"));
        Play("tap UINormalMode", "wait 1", "tap UIMode", "wait 1", "back", "wait 1");
        Assert.True(Shown("MatchSelectionScreen"));
        // In a match, the first back pauses, the second asks to exit and the third closes that
        // popup again.
        Play("tap UIWicket1", "wait 6", "back");
        Assert.Equal(ScreenState.GamePauseScreen, Gui.CurrentScreenState);
        Play("back");
        Assert.True(Shown("ExitScreen"));
        Play("back");
        Assert.False(Shown("ExitScreen"));
        Play("back", "tap UIExitYes");
        Assert.True(Application.quitting);
    }

    [Fact]
    public void MuteIsKeptAcrossARestartAndSilencesSounds()
    {
        StartMatch("UIWicket1");
        Play("tap UIPause", "tap UIMuteUnmute");
        Assert.True(AudioListener.pause);
        Assert.Equal("SoundOff", GameObject.Find("UIMuteUnmute").GetComponent<SpriteRenderer>().sprite.name);
        Restart();
        Assert.True(AudioListener.pause);
        // Counting the printed sound lines before and after the menu taps shows that nothing was
        // played while muted.
        int sounds = Screen.Split("sound ").Length;
        Play("wait 6", "tap UINormalMode");
        Assert.Equal(sounds, Screen.Split("sound ").Length);
        Play("wait 1", "tap UIWicket1", "wait 6", "tap UIPause", "tap UIMuteUnmute");
        Assert.False(AudioListener.pause);
        // Once unmuted, the unmute tap's own click is the last line printed.
        Assert.EndsWith("sound ButtonClick", Screen.Trim());
    }

    [Fact]
    public void WalletOutsideDailyModeToastsForTwoAndAHalfSeconds()
    {
        Play("wait 6", "tap UINormalMode", "wait 1", "tap UIStatisticsMatch");
        Assert.Equal("Wallet is accessible from Daily Challenge Mode.", Text("ToastMessage"));
        // The toast is still up at 2.4 s and gone by 2.6 s.
        Play("wait 2.4");
        Assert.True(Shown("Toast"));
        Play("wait 0.2");
        Assert.False(Shown("Toast"));
    }

    [Fact]
    public void WicketButtonStartsThatMatchAfterTheInstructions()
    {
        // A best of 42 saved under 5 shows as Best when the five wicket match starts, after about
        // four seconds of instructions.
        SaveManager.SetBestScore(42, 5);
        Play("wait 6", "tap UINormalMode", "wait 1", "tap UIWicket5", "wait 1");
        Assert.Equal(Match.FiveWicket, Game.CurrentMatch);
        Assert.True(Shown("InstructionScreen"));
        Play("wait 4");
        Assert.True(Shown("InGameScreen"));
        Assert.Equal("5", Text("WicketsText"));
        Assert.Equal("42", Text("BestText"));
    }
}
