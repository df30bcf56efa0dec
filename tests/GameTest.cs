using System;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds the start's scene on a new data folder, with the server stand-in when online, and drives it as
// the start does: typed commands, and frames of 1/60 s.
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// Each test gets its own folder under the temp path, so saved scores and settings never reach
    /// another test. Dispose deletes it.
    /// </summary>
    protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "rajni-tests", Guid.NewGuid().ToString());
    readonly StringWriter screen = new StringWriter();
    readonly TextWriter console = Console.Out;
    WebApplication server;

    protected GameTest(bool online = false)
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
        // Cleared before the check, so an offline test never runs with a proxy left set in the
        // process.
        Environment.SetEnvironmentVariable("WWW_PROXY", null);
        if (online)
        {
            // Port 0 lets the system pick a free port. The bound address is read back from Urls
            // once the server has started.
            server = GameServer.Build(new[] { "--urls", "http://127.0.0.1:0" });
            server.StartAsync().Wait();
            Environment.SetEnvironmentVariable("WWW_PROXY", server.Urls.First());
        }
        // Redirected before the first Restart, so that launch lines such as the analytics log land
        // in Screen.
        Console.SetOut(screen);
        Restart();
    }

    // A new start of the program on the same data folder.
    protected void Restart()
    {
        Scene.Build();
        Run(0.1f);
    }

    protected string Screen { get { return screen.ToString(); } }
    protected static GameManager Game { get { return GameManager.Instance; } }
    protected static GUIManager Gui { get { return GUIManager.Instance; } }

    protected void Play(params string[] commands)
    {
        foreach (string command in commands)
        {
            Run(Program.Command(command));
        }
    }

    // Frames; a request on its way is waited for, so that the server answers in the frame it is asked.
    protected void Run(float seconds)
    {
        // Seconds round to whole frames: 0.1 s at 1/60 s is 6 frames. A time under half a frame
        // runs none.
        for (int frames = (int)Math.Round(seconds / Program.FrameTime); frames > 0; frames--)
        {
            while (WWW.pending > 0)
            {
                Thread.Sleep(1);
            }
            Engine.Frame(Program.FrameTime);
        }
    }

    protected void RunUntil(Func<bool> condition)
    {
        for (int frames = 0; !condition(); frames++)
        {
            // 3600 frames of 1/60 s make the minute named in the message.
            Assert.True(frames < 3600, "still waiting after a minute of play");
            Run(Program.FrameTime);
        }
    }

    protected static bool Shown(string name) { return GameObject.Find(name) != null; }

    protected static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<TextComponent>().text;
    }

    // From the launch, through the menus, to the first ball of a match of that button.
    protected void StartMatch(string wicketButton, params string[] menus)
    {
        Play("wait 6");
        // With no menus given, the match is reached through normal mode.
        Play(menus.Length > 0 ? menus : new[] { "tap UINormalMode" });
        Play("wait 1", "tap " + wicketButton);
        RunUntil(() => Gui.CurrentScreenState == ScreenState.InGameScreen && Shown("InGameScreen"));
    }

    // One ball: a tap in that fifth of its flight (0 to 4), or none (null), up to its arrival.
    protected void Ball(int? part)
    {
        RunUntil(() => BatManager.Instance.CanPlayShot);
        if (part != null)
        {
            // The tap lands mid-fifth. For a 1 s flight and part 2, it waits 1/5 × 2.5 = 0.5 s.
            Run(BallManager.Instance.FlightTime / 5 * (part.Value + 0.5f));
            Play("tap");
        }
        RunUntil(() => !BatManager.Instance.CanPlayShot);
    }

    protected void PlayLeagueMatch(string team, int? part)
    {
        StartMatch("UIWicket1", "tap UINormalMode", "wait 1", "tap UIMode", "wait 1", "tap UILeagueMode", "wait 1", "tap " + team);
        Ball(part);
        PlayToGameOver();
    }

    protected void PlayToGameOver()
    {
        // Balls go by untapped until no wicket is left.
        while (Game.Wickets > 0)
        {
            Ball(null);
        }
        RunUntil(() => Shown("GameOverScreen"));
        Run(1.5f);
    }

    public void Dispose()
    {
        // Output goes back to the real console first, so nothing written during teardown is lost
        // in Screen.
        Console.SetOut(console);
        Engine.Reset();
        server?.StopAsync().Wait();
        Environment.SetEnvironmentVariable("WWW_PROXY", null);
        Directory.Delete(DataPath, true);
    }
}
