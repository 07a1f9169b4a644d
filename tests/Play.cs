using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a fresh run of the host for a test, as a fresh start of the program would: the game's
/// static state back to its initial values, empty PlayerPrefs in a file of its own.
/// </summary>
static class Play
{
    static Dictionary<FieldInfo, object> initial;

    public static Host New(Define.CurrentGameType game = Define.CurrentGameType.DRAGONS_LAIR, bool mobile = false, bool dev = false, int seed = 1, string prefs = null)
    {
        if (initial == null)
        {
            initial = typeof(GameManager).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
        }
        foreach (KeyValuePair<FieldInfo, object> field in initial)
        {
            // Collections are copied, so what a run adds to them is gone in the next.
            object value = field.Value;
            if (value is Array)
            {
                value = ((Array)value).Clone();
            }
            else if (value is ICollection)
            {
                value = Activator.CreateInstance(value.GetType(), value);
            }
            field.Key.SetValue(null, value);
        }
        if (prefs == null)
        {
            prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
        }
        return new Host(game, mobile, prefs, dev, seed);
    }

    public static string Log(this Host host)
    {
        return string.Join("\n", host.Lines);
    }

    public static VideoImporter.ActionData CurrentAction()
    {
        VideoController clip = GameManager.ActiveVideoController;
        return clip.clipData.actions[clip.currentActionIndex];
    }

    /// <summary>Waits for the current action's window and takes it with the given key.</summary>
    public static void Take(this Host host, KeyCode key)
    {
        VideoController clip = GameManager.ActiveVideoController;
        host.Wait(CurrentAction().startFrame - clip.timePassed + 0.1f);
        host.Hold(key, Time.step);
    }

    public static KeyCode KeyOf(Define.ActionKeyType action)
    {
        switch (action)
        {
            case Define.ActionKeyType.UP: return KeyCode.UpArrow;
            case Define.ActionKeyType.DOWN: return KeyCode.DownArrow;
            case Define.ActionKeyType.LEFT: return KeyCode.LeftArrow;
            case Define.ActionKeyType.RIGHT: return KeyCode.RightArrow;
            default: return KeyCode.Space;
        }
    }

    public static T Get<T>(string name)
    {
        return Host.Find(name).GetComponent<T>();
    }
}

static class FirstGame
{
    /// <summary>A run of the first game's scene that starts at the given scene, as from a checkpoint.</summary>
    public static Host StartAt(string scene)
    {
        Host host = Play.New();
        GameManager.ResetArcadeVals();
        GameManager.CheckPtScene = scene;
        GameManager.LastUsedScene = scene;
        host.Run("scene Scene_2_1_DragonsLair_Game\nwait 0.04");
        return host;
    }
}
