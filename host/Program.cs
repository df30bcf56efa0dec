// The start: builds the scene, runs frames of 1/60 s in real time and reads commands from standard input:
// tap NAME, tap (open ground), back (the Escape key), wait SECONDS, quit.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public const float FrameTime = 1f / 60f;

    public static void Main()
    {
        Scene.Build();
        // Console.ReadLine blocks, so it runs on its own thread while frames keep going.
        // CompleteAdding at end of input lets the loop below stop once every line is taken.
        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                lines.Add(line);
            }
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        Stopwatch clock = Stopwatch.StartNew();
        float due = 0;
        while (!Application.quitting)
        {
            // A command is taken only when the last wait has passed in game time. At 1/60 s a
            // frame, "wait 2" spans 120 frames.
            if (Time.time >= due && lines.TryTake(out string command))
            {
                due = Time.time + Command(command);
                // Commands that wait 0 run back to back, with no frame between them.
                continue;
            }
            // Ends only when input has closed and no wait is pending.
            if (Time.time >= due && lines.IsCompleted)
            {
                break;
            }
            Engine.Frame(FrameTime);
            // Frame n is due at n/60 s of real time. After 120 frames at 1.9 s it sleeps 0.1 s;
            // when behind it just skips the sleep.
            double ahead = Time.frameCount * FrameTime - clock.Elapsed.TotalSeconds;
            if (ahead > 0)
            {
                Thread.Sleep(TimeSpan.FromSeconds(ahead));
            }
        }
        PlayerPrefs.Save();
    }

    // Carries out one command; answers how long the next one waits.
    public static float Command(string line)
    {
        // At most two parts, so a NAME may hold spaces.
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        switch (words.Length == 0 ? string.Empty : words[0])
        {
            case "tap":
                Tap(words.Length > 1 ? words[1].Trim() : null);
                return 0;
            case "back":
                Input.escape = true;
                Engine.Frame(FrameTime);
                return 0;
            // A wait with a missing or unreadable number falls to default and prints the usage.
            case "wait" when words.Length > 1 && float.TryParse(words[1], CultureInfo.InvariantCulture, out float seconds):
                return seconds;
            case "quit":
                Application.quitting = true;
                return 0;
            case "":
                return 0;
            default:
                Console.WriteLine("commands: tap NAME, tap, back, wait SECONDS, quit");
                return 0;
        }
    }

    // A UI button is clicked; anything else is pressed and released at the pointer, or open ground without a name.
    static void Tap(string name)
    {
        GameObject target = name == null ? null : GameObject.Find(name);
        if (name != null && target == null)
        {
            Console.WriteLine(name + " is not on screen");
            return;
        }
        if (target != null && target.GetComponent<Button>() != null)
        {
            target.GetComponent<Button>().onClick.Invoke();
            return;
        }
        // Press and release come on separate frames, so code watching for either sees it.
        Input.target = target;
        Input.down = true;
        Engine.Frame(FrameTime);
        Input.up = true;
        Engine.Frame(FrameTime);
        Input.target = null;
    }
}
