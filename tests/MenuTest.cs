using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh on its own save, runs example/'s scene as a user would and reads
// what it draws and prints.
public abstract class MenuTest
{
    protected Scene scene;
    protected StringWriter output = new StringWriter();
    protected string savePath;

    protected MenuTest()
    {
        GoogleIAB.testPrices.Clear();
        GoogleIAB.bTestPaid = false;
    }

    protected void Start(string save = "", bool bOnline = true)
    {
        savePath = Path.Combine(Path.GetTempPath(), "menu-test-" + Guid.NewGuid() + ".txt");
        File.WriteAllText(savePath, save.Replace(' ', '\n'));
        Environment.SetEnvironmentVariable("PLAYERPREFS", savePath);
        GameManager.settings = new GameSettings();
        Application.internetReachability = bOnline ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        Console.SetOut(output);
        scene = new Scene();
    }

    // Start, and wait for the intro to end
    protected void StartMain(string save = "", bool bOnline = true)
    {
        Start(save, bOnline);
        scene.Run("wait 11");
    }

    protected void Run(params string[] commands)
    {
        foreach (string command in commands) scene.Run(command);
    }

    // Taps, in turn, the centre of the first thing drawn whose line holds each part (its call, style or text)
    protected void Tap(params string[] parts)
    {
        foreach (string part in parts) TapOne(part);
    }

    void TapOne(string part)
    {
        string line = scene.lastFrame.First(l => l.Contains(part));
        float[] r = line.Substring(line.IndexOf('(', line.LastIndexOf('"')) + 1).Split(')')[0].Split(',').Select(float.Parse).ToArray();
        scene.Run(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", r[0] + r[2] / 2, r[1] + r[3] / 2));
        scene.Run("wait 1");
    }

    protected bool Drawn(string part)
    {
        return scene.lastFrame.Any(l => l.Contains(part));
    }

    protected string Saved()
    {
        return File.ReadAllText(savePath);
    }
}
