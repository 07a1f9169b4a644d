// The host: plays the engine's part for a script of typed input. It sets what Unity's build
// settings would (the game, mobile or not, development build), runs frames at a fixed step and
// prints the log and the screen. It computes none of the game's results.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public class Host
{
    public readonly List<string> Lines = new List<string>();
    public Action<string> Echo;
    bool paused;

    public Host(Define.CurrentGameType game, bool mobile = false, string prefsFile = null, bool dev = false, int seed = 0)
    {
        Engine.Reset();
        Engine.Output = line =>
        {
            Lines.Add(line);
            if (Echo != null)
            {
                Echo(line);
            }
        };
        Define.CurrentGame = game;
        Application.isMobilePlatform = mobile;
        Application.hasQuit = false;
        Debug.isDebugBuild = dev;
        PlayerPrefs.FilePath = prefsFile;
        UnityEngine.Random.InitState(seed);
        Scenes.Register();
    }

    public void Run(TextReader script)
    {
        string line;
        while (!Application.hasQuit && (line = script.ReadLine()) != null)
        {
            Do(line);
        }
    }

    public void Run(string script)
    {
        Run(new StringReader(script));
    }

    /// <summary>One script line: scene, wait, press, hold, click, call, pause, type, drag, screen, quit.</summary>
    public void Do(string line)
    {
        string[] words = Split(line.Trim());
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }
        if (paused)
        {
            // The app comes back before the next command.
            paused = false;
            SendToAll("OnApplicationPause", false);
        }
        switch (words[0])
        {
            case "scene":
                Engine.LoadScene(words[1]);
                break;
            case "wait":
                Wait(Number(words[1]));
                break;
            case "press":
                Hold(Key(words[1]), Time.step);
                break;
            case "hold":
                Hold(Key(words[1]), Number(words[2]));
                break;
            case "click":
                Each(words[1], Click);
                break;
            case "call":
                Each(words[1], go => Call(go, words[2]));
                break;
            case "pause":
                paused = true;
                SendToAll("OnApplicationPause", true);
                break;
            case "type":
                Each(words[1], go => go.GetComponent<UILabel>().text = string.Join(" ", words.Skip(2)));
                break;
            case "drag":
                Each(words[1], go => Drag(go, new Vector2(Number(words[2]), Number(words[3]))));
                break;
            case "screen":
                Screen();
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Engine.Log("host: unknown command " + line);
                break;
        }
    }

    static string[] Split(string line)
    {
        // "quoted words" stay together, so object names may hold spaces.
        List<string> words = new List<string>();
        for (int i = 0; i < line.Length;)
        {
            if (line[i] == ' ')
            {
                i++;
                continue;
            }
            int end = line[i] == '"' ? line.IndexOf('"', i + 1) : line.IndexOf(' ', i);
            end = end < 0 ? line.Length : end;
            words.Add(line.Substring(line[i] == '"' ? i + 1 : i, end - i - (line[i] == '"' ? 1 : 0)));
            i = end + 1;
        }
        return words.ToArray();
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    static KeyCode Key(string name)
    {
        return (KeyCode)Enum.Parse(typeof(KeyCode), name);
    }

    public void Wait(float seconds)
    {
        int frames = (int)Math.Round(seconds / Time.step);
        for (int i = 0; i < frames && !Application.hasQuit; i++)
        {
            Engine.Step();
        }
    }

    public void Hold(KeyCode key, float seconds)
    {
        Input.Press(key);
        Wait(seconds);
        Input.Release(key);
    }

    /// <summary>The live object of that name (a clone's name without "(Clone)" too), active ones first.</summary>
    public static GameObject Find(string name)
    {
        return Engine.objects.Where(g => g.name == name || g.name == name + "(Clone)").OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault();
    }

    void Each(string name, Action<GameObject> act)
    {
        GameObject go = Find(name);
        if (go == null)
        {
            Engine.Log("host: no object " + name);
            return;
        }
        act(go);
    }

    /// <summary>The panels whose collider covers the screen while they are shown.</summary>
    static readonly string[] Modal = { "ContinueShield", "ExitScreen" };

    /// <summary>A tap: NGUI sends OnClick to a shown object only, and a shown modal panel takes a
    /// tap outside it; a SceneButton there runs its delegates.</summary>
    static void Click(GameObject go)
    {
        if (!go.activeInHierarchy)
        {
            Engine.Log("host: " + go.name + " is not shown");
            return;
        }
        GameObject cover = Modal.Select(Find).FirstOrDefault(m => m != null && m.activeInHierarchy && !Within(go.transform, m.transform));
        if (cover != null)
        {
            Engine.Log("host: " + go.name + " is under " + cover.name);
            return;
        }
        go.SendMessage("OnClick");
    }

    static bool Within(Transform child, Transform panel)
    {
        for (Transform t = child; t != null; t = t.parent)
        {
            if (t == panel)
            {
                return true;
            }
        }
        return false;
    }

    static void SendToAll(string message, bool value)
    {
        foreach (GameObject go in Engine.objects.Where(g => g.activeInHierarchy).ToList())
        {
            go.SendMessage(message, value);
        }
    }

    /// <summary>What a button's EventDelegate does: a public method of a component on the object.</summary>
    static void Call(GameObject go, string method)
    {
        Component target = go.GetComponents<Component>().FirstOrDefault(c => c.GetType().GetMethod(method, Type.EmptyTypes) != null);
        if (target == null)
        {
            Engine.Log("host: " + go.name + " has no method " + method);
            return;
        }
        Engine.Send(target, method);
    }

    /// <summary>What an NGUI drag sends: press, drag, release.</summary>
    static void Drag(GameObject go, Vector2 delta)
    {
        UICamera.currentTouchID = -1;
        go.SendMessage("OnPress", true);
        go.SendMessage("OnDrag", delta);
        go.SendMessage("OnPress", false);
    }

    /// <summary>Every active object with its position, labels, sprites, textures and panels.</summary>
    public void Screen()
    {
        Engine.Log("screen of " + Application.loadedLevelName);
        foreach (GameObject go in Engine.objects.Where(g => g.transform.parent == null && g.activeInHierarchy).ToList())
        {
            Print(go, 1);
        }
        foreach (string label in GUI.labels)
        {
            Engine.Output("  GUI \"" + label + "\"");
        }
    }

    static void Print(GameObject go, int depth)
    {
        string text = new string(' ', depth * 2) + go.name + " " + go.transform.localPosition;
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is UILabel)
            {
                text += string.Format(" label \"{0}\" alpha {1:0.00}", ((UILabel)c).text, ((UILabel)c).alpha);
            }
            else if (c is UISprite)
            {
                text += string.Format(" sprite {0} {1}{2}", ((UISprite)c).spriteName, ((UISprite)c).color, ((UISprite)c).enabled ? string.Empty : " (off)");
            }
            else if (c is UITexture)
            {
                text += string.Format(" texture alpha {0:0.00}{1}", ((UITexture)c).alpha, ((UITexture)c).enabled ? string.Empty : " (off)");
            }
            else if (c is UIPanel)
            {
                text += string.Format(" panel alpha {0:0.00}", ((UIPanel)c).alpha);
            }
        }
        Engine.Output(text);
        for (int i = 0; i < go.transform.childCount; i++)
        {
            if (go.transform.GetChild(i).gameObject.activeInHierarchy)
            {
                Print(go.transform.GetChild(i).gameObject, depth + 1);
            }
        }
    }
}
