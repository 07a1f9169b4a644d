// Stand-in for the NGUI user-interface kit: the widgets (UILabel, UISprite, UITexture), UIPanel,
// TweenPosition, NGUITools, EventDelegate, UICamera and Localization, with the members the game's
// scripts use. Nothing is drawn; the host prints the widgets' state.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;

    /// <summary>The colour's alpha.</summary>
    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
}

/// <summary>Moves its object from 'from' to 'to' over 'duration' seconds, then disables itself.</summary>
public class TweenPosition : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
    public float duration = 1f;
    float factor;

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = go.GetComponent<TweenPosition>();
        if (tween == null)
        {
            tween = go.AddComponent<TweenPosition>();
        }
        tween.from = go.transform.localPosition;
        tween.to = pos;
        tween.duration = duration;
        tween.factor = 0f;
        tween.enabled = true;
        return tween;
    }

    void Update()
    {
        factor = duration > 0f ? Mathf.Min(1f, factor + Time.deltaTime / duration) : 1f;
        transform.localPosition = Vector3.Lerp(from, to, factor);
        if (factor >= 1f)
        {
            enabled = false;
        }
    }
}

public static class NGUITools
{
    public static void DestroyChildren(Transform t)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            UnityEngine.Object.Destroy(t.GetChild(i).gameObject);
        }
    }

    public static bool GetActive(GameObject go)
    {
        return go && go.activeInHierarchy;
    }
}

/// <summary>Runs a public method of a component by name, or a callback.</summary>
public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;
    readonly Action callback;

    public EventDelegate(Action call)
    {
        callback = call;
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    public void Execute()
    {
        if (callback != null)
        {
            callback();
        }
        else if (target)
        {
            Engine.Send(target, methodName);
        }
    }
}

public class UICamera : MonoBehaviour
{
    public enum ClickNotification
    {
        None,
        Always,
        BasedOnDelta
    }

    public class MouseOrTouch
    {
        public ClickNotification clickNotification = ClickNotification.Always;
    }

    /// <summary>-1 is the left mouse button, 0 and up are fingers; the host sets these for a drag.</summary>
    public static int currentTouchID = -1;
    public static MouseOrTouch currentTouch = new MouseOrTouch();
}

/// <summary>Texts by key from the Resources file "Localization" (lines of KEY,Text).</summary>
public static class Localization
{
    static Dictionary<string, string> texts;

    public static string Get(string key)
    {
        if (texts == null)
        {
            texts = new Dictionary<string, string>();
            TextAsset file = Resources.Load("Localization", typeof(TextAsset)) as TextAsset;
            foreach (string line in file == null ? new string[0] : file.text.Split('\n'))
            {
                int comma = line.IndexOf(',');
                if (comma > 0)
                {
                    texts[line.Substring(0, comma)] = line.Substring(comma + 1).TrimEnd('\r');
                }
            }
        }
        string text;
        return key != null && texts.TryGetValue(key, out text) ? text : key;
    }
}
