// Stand-in for the video player plug-in's MediaPlayerCtrl. It decodes no picture: Load reads the
// clip file's header for its length (an MP4 'moov/mvhd' box), and while playing the position moves
// on with Time.deltaTime; at the end OnEnd runs once, or the clip loops.
using System;
using System.IO;
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
    public enum MEDIAPLAYER_STATE
    {
        NOT_READY,
        READY,
        END,
        PLAYING,
        PAUSED,
        STOPPED,
        ERROR
    }

    public string m_strFileName;
    public bool m_bAutoPlay;
    public bool m_bLoop;
    public bool flip;
    public Action OnEnd;

    MEDIAPLAYER_STATE state = MEDIAPLAYER_STATE.NOT_READY;
    float duration;
    float position;

    public void Load(string strFileName)
    {
        m_strFileName = strFileName;
        string path = strFileName.StartsWith("file://") ? strFileName.Substring(7) : Path.Combine(Application.streamingAssetsPath, strFileName);
        try
        {
            duration = ReadDuration(File.ReadAllBytes(path));
            position = 0f;
            state = MEDIAPLAYER_STATE.READY;
        }
        catch (Exception e)
        {
            Debug.LogError("MediaPlayerCtrl: can't load " + strFileName + ": " + e.Message);
            state = MEDIAPLAYER_STATE.ERROR;
        }
    }

    /// <summary>Seconds from the movie header: the mvhd box's duration over its timescale.</summary>
    static float ReadDuration(byte[] data)
    {
        for (int at = 0; at + 8 <= data.Length;)
        {
            int size = (int)ReadUInt(data, at, 4);
            string type = System.Text.Encoding.ASCII.GetString(data, at + 4, 4);
            if (type == "moov")
            {
                at += 8;
                continue;
            }
            if (type == "mvhd")
            {
                bool wide = data[at + 8] == 1;
                int scaleAt = at + 12 + (wide ? 16 : 8);
                return (float)ReadUInt(data, scaleAt + 4, wide ? 8 : 4) / ReadUInt(data, scaleAt, 4);
            }
            if (size < 8)
            {
                break;
            }
            at += size;
        }
        throw new InvalidDataException("no movie header");
    }

    static ulong ReadUInt(byte[] data, int at, int count)
    {
        ulong value = 0;
        for (int i = 0; i < count; i++)
        {
            value = (value << 8) | data[at + i];
        }
        return value;
    }

    /// <summary>Starts, or resumes after Pause where the clip stands; the argument is not a position.</summary>
    public void Play(int option = 0)
    {
        if (state == MEDIAPLAYER_STATE.READY || state == MEDIAPLAYER_STATE.PAUSED)
        {
            Engine.Log((position == 0f ? "Clip start " : "Clip resume ") + m_strFileName + (flip ? " (mirrored)" : string.Empty));
            state = MEDIAPLAYER_STATE.PLAYING;
        }
    }

    public void Pause()
    {
        if (state == MEDIAPLAYER_STATE.PLAYING)
        {
            Engine.Log("Clip pause " + m_strFileName);
            state = MEDIAPLAYER_STATE.PAUSED;
        }
    }

    public void Stop()
    {
        if (state == MEDIAPLAYER_STATE.PLAYING || state == MEDIAPLAYER_STATE.PAUSED)
        {
            Engine.Log("Clip stop " + m_strFileName);
        }
        state = MEDIAPLAYER_STATE.STOPPED;
        position = 0f;
    }

    public void UnLoad()
    {
        Stop();
        duration = 0f;
    }

    public void SeekTo(int iSeek)
    {
        position = iSeek / 1000f;
    }

    /// <summary>The length in milliseconds.</summary>
    public int GetDuration()
    {
        return (int)(duration * 1000f);
    }

    public MEDIAPLAYER_STATE GetCurrentState()
    {
        return state;
    }

    void Update()
    {
        if (state != MEDIAPLAYER_STATE.PLAYING)
        {
            return;
        }
        position += Time.deltaTime;
        if (position >= duration)
        {
            if (m_bLoop)
            {
                position = 0f;
                return;
            }
            state = MEDIAPLAYER_STATE.END;
            Engine.Log("Clip end " + m_strFileName);
            if (OnEnd != null)
            {
                OnEnd();
            }
        }
    }
}
