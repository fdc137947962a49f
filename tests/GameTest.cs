using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Player;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh install: an empty PERSISTENT_DATA_PATH, a new DataManager, an empty engine.
// The host's text and the sounds (♪ lines) go to `output`; Debug lines (analytics among them) to `logs`.
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter output = new StringWriter();
    protected readonly List<string> logs = new List<string>();
    protected readonly Host host;
    private readonly TextWriter _console;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory("rubbish-test").FullName);
        ForgetData();
        GameState.curLevel = 0;
        GameState.curMode = GameMode.QUEST;
        GameState.lastPopupAdShowTime = 0;
        GameOverDialog.isFromTitle = false;
        Engine.Reset();
        _console = Console.Out;
        Console.SetOut(output);
        Application.logMessageReceived += OnLog;
        host = new Host(output);
    }

    public void Dispose()
    {
        Engine.Reset();
        Application.logMessageReceived -= OnLog;
        Console.SetOut(_console);
    }

    private void OnLog(string message, string stack, LogType type) { logs.Add(message); }

    protected static GameData Data { get { return DataManager.GetInstance().GetData(); } }

    protected static GameController Game { get { return Find<GameController>(); } }

    // The next Data read loads the saves from disk, as a new run would.
    protected static void ForgetData()
    {
        typeof(DataManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    // Every once-per-install guide marked as seen.
    protected static void NoGuides()
    {
        foreach (string key in new[] { MyPrefs.PREFS_GUIDE_QUEST_MODE, MyPrefs.PREFS_GUIDE_SORT_MODE, MyPrefs.PREFS_GUIDE_TRASH_INFO, MyPrefs.PREFS_GUIDE_USE_ITEM })
        {
            MyPrefs.SetBool(key, true);
        }
    }

    protected void Boot(string scene) { Host.Boot(scene); }

    protected static void Wait(float seconds) { Engine.Run(seconds); }

    protected string Screen() { return host.Show(); }

    // The tappable object, as `show` lists it, named so or labelled so by its text.
    protected static GameObject Tappable(string label)
    {
        foreach (GameObject root in Engine.roots)
        {
            foreach (Transform t in root.GetComponentsInChildren<Transform>())
            {
                GameObject go = t.gameObject;
                if (go.GetComponent<Selectable>() == null && go.GetComponent<EventTrigger>() == null) continue;
                Text text = go.GetComponentInChildren<Text>();
                if (go.name == label || (text != null && text.text == label)) return go;
            }
        }
        throw new Xunit.Sdk.XunitException("nothing tappable labelled " + label);
    }

    protected void Tap(string label) { host.Tap(Tappable(label)); }

    protected void Tap(GameObject go) { host.Tap(go); }

    protected static T Find<T>() where T : Component
    {
        return Engine.roots.SelectMany(r => r.GetComponentsInChildren<T>()).FirstOrDefault();
    }

    protected static T[] FindAll<T>() where T : Component
    {
        return Engine.roots.SelectMany(r => r.GetComponentsInChildren<T>()).ToArray();
    }

    // Starts a level of a mode from the title and waits until it is open to taps.
    protected void StartLevel(GameMode mode, int storedLevel = 0)
    {
        if (storedLevel > 0) Data.SetLevel(mode, storedLevel);
        Boot("TitleScene");
        Tap(mode == GameMode.QUEST ? "任务模式" : "分类模式");
        Wait(6);
    }

    protected string Sounds() { return output.ToString(); }

    protected int Count(string text, string part) { return (text.Length - text.Replace(part, "").Length) / part.Length; }
}
