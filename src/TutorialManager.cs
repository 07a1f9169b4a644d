/*
 * Runs a timed-input tutorial over a video. Cues are read from an XML resource, and while the clip
 * plays Update advances TimePased and checks input against the cue at subtitle_Index. A cue must
 * get its action between startTime and endTime: the right key passes it, while a wrong key or a
 * window that closes unpassed swaps in that cue's death clip. Subtitle text, its fade and the
 * highlighted icon follow the current cue, and ResetClip clears this shared state for each new
 * clip. After FinishedDeathClip the tutorial restarts by reloading its scene.
 */
using System;
using UnityEngine;
using I2.Loc;
using System.Xml;
using System.Collections.Generic;

public class TutorialManager : MonoBehaviour
{
    public static bool HasCompletedTutorial = false;

    /// <summary>
    /// Index of the cue being checked; once it reaches the cue count, all cue logic is off.
    /// </summary>
    public int subtitle_Index;


    [System.Serializable]
    public struct SubTitle
    {
        public string key;
        public float startTime;
        public float endTime;
        public Define.ActionKeyType action;
        public string DeathClip;
        public bool Fade;
    }

    public List<SubTitle> current_subtitles = new List<SubTitle>();
    public string xmlpath = string.Empty;
    public string TutoiralClip = "DragonsLair/Tutorial.mp4";

    public Localize subtitleKey;
    public UILabel subtitleLabel;
    public Transform clipParent;

    [HideInInspector]
    public GameObject clipObj;

    public EventDelegate OnVideoFinishedPlaying;
    public EventDelegate OnPlayerFailed;

    /// <summary>
    /// Counts seconds only while the clip reports it is playing, so loading time and pauses do not
    /// count toward cue windows.
    /// </summary>
    public float TimePased = 0;
    public bool keyframeActive = false;
    public bool keyframePassed = false;
    public bool doingDeathClip = false;
    public bool failedAction = false;
    public bool showingSubtitles = false;
    public UISprite _UpIcon;
    public UISprite _DownIcon;
    public UISprite _LeftIcon;
    public UISprite _RightIcon;
    public UISprite _AttackIcon;

    /// <summary>
    /// ResetClip zeroes the index and flags before anything else; the completion flag is read per
    /// game from a key such as SPACE_ACE_HasCompletedTutorial.
    /// </summary>
    public void Start()
    {
        ResetClip();

        HasCompletedTutorial = PlayerPrefsX.GetBool(Define.CurrentGame.ToString() + "_HasCompletedTutorial");

        LoadTutorialData();

        CreateTutorialClip();

        Debug.LogError("Hit");
    }

    public UILabel timer;

    /// <summary>
    /// Expects a root whose children each hold key, startTime, endTime, action, DeathClip and Fade
    /// elements; a missing element throws on InnerText and an unknown action name makes Enum.Parse
    /// throw. Cues are checked in file order.
    /// </summary>
    public void LoadTutorialData()
    {
        XmlDocument xmlDoc = new XmlDocument(); // xmlDoc is the new xml document.
        // With no resolver, external resources referenced by the XML are not fetched.
        xmlDoc.XmlResolver = null;
        TextAsset xmlSrc = (TextAsset)Resources.Load(xmlpath, typeof(TextAsset));
        xmlDoc.LoadXml(xmlSrc.text); // load the file.

        current_subtitles = new List<SubTitle>();

        foreach (XmlNode node in xmlDoc.DocumentElement.ChildNodes)
        {
            SubTitle subtitle = new SubTitle();

            subtitle.key = node.SelectSingleNode("key").InnerText;

            // Invariant culture reads "2.5" the same on every device locale; text that fails to
            // parse leaves the time at 0.
            float.TryParse(node.SelectSingleNode("startTime").InnerText, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out subtitle.startTime);
            float.TryParse(node.SelectSingleNode("endTime").InnerText, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out subtitle.endTime);

            subtitle.action = (Define.ActionKeyType)System.Enum.Parse(typeof(Define.ActionKeyType), node.SelectSingleNode("action").InnerText);

            subtitle.DeathClip = node.SelectSingleNode("DeathClip").InnerText;

            // Only the exact lowercase text "true" turns fading on.
            subtitle.Fade = node.SelectSingleNode("Fade").InnerText == "true";

            current_subtitles.Add(subtitle);
        }
    }

    private bool restartscene = false;

    /// <summary>
    /// Each frame runs in order: input marks the cue passed or failed, a failure becomes a death
    /// clip, the window flag is recomputed, the UI follows it, and only then is an expired window
    /// judged.
    /// </summary>
    public void Update()
    {
        //Keyboard 
        if (Input.GetKey(KeyCode.UpArrow) || Input.GetAxis("Vertical") > 0)
            OnUp();

        // GetKey is true on every held frame, so a key already held when a window opens counts at
        // once; the axes count any non-zero tilt.
        if (Input.GetKey(KeyCode.DownArrow) || Input.GetAxis("Vertical") < 0)
            OnDown();

        if (Input.GetKey(KeyCode.LeftArrow) || Input.GetAxis("Horizontal") < 0)
            OnLeft();

        if (Input.GetKey(KeyCode.RightArrow) || Input.GetAxis("Horizontal") > 0)
            OnRight();

        if (Input.GetKey(KeyCode.Space) || Input.GetKeyDown(KeyCode.KeypadEnter))
            OnAttack();

        // Escape and joystick button 7 also count as the attack action.
        if (Input.GetKey(KeyCode.Escape) || Input.GetKeyDown(KeyCode.JoystickButton7))
            OnAttack();

        timer.text = TimePased.ToString();


        if (clipObj != null && clipObj.GetComponent<GeneralPlayVideoClip>().Playing())
        {
            TimePased += Time.deltaTime;
        }

        if (failedAction)
        {
            Destroy(clipObj);
            CreateDeathClip();
        }

        if (subtitle_Index < current_subtitles.Count)
        {
            // The window is inclusive at both ends: startTime 2 and endTime 3 is active for
            // TimePased from 2.0 through 3.0.
            keyframeActive = current_subtitles[subtitle_Index].startTime <= TimePased && TimePased <= current_subtitles[subtitle_Index].endTime;
        }
        else
        {
            keyframeActive = false;
        }

        UpdateSubtitleAlpha();
        UpdateSubTitleText();
        UpdateFeedback();

        if (subtitle_Index < current_subtitles.Count)
        {
            if (current_subtitles[subtitle_Index].action == Define.ActionKeyType.NONE)
            {
                // NONE cues pass automatically, so they only show text.
                keyframePassed = true;
            }

            // With endTime 3, at TimePased 3.02 a passed cue moves the index on and clears the
            // flag, while an unpassed one plays the death clip.
            if (TimePased > current_subtitles[subtitle_Index].endTime)
            {
                if (keyframePassed)
                {
                    subtitle_Index = subtitle_Index + 1;
                    keyframePassed = false;
                }
                else
                {
                    Destroy(clipObj);
                    CreateDeathClip();
                }
            }
        }
    }

    float _alpha_t = 0;
    /// <summary>
    /// A full subtitle fade in or out takes 0.35 seconds, tracked apart from the label so ResetClip
    /// can zero it.
    /// </summary>
    float _alpha_dur = 0.35f;

    public void UpdateSubtitleAlpha()
    {
        if (keyframeActive)
        {
            _alpha_t += Time.deltaTime / _alpha_dur;
            _alpha_t = Mathf.Min(1f, _alpha_t);
        }
        else
        {
            _alpha_t -= Time.deltaTime / _alpha_dur;
            _alpha_t = Mathf.Max(0f, _alpha_t);
        }

        subtitleLabel.alpha = _alpha_t;
    }

    /// <summary>
    /// Fade cues change the term only while the label is fully transparent, so the old text fades
    /// out before the new text shows; other cues switch at once. An empty key also blanks the
    /// label.
    /// </summary>
    public void UpdateSubTitleText()
    {
        if (subtitle_Index < current_subtitles.Count)
        {
            if (current_subtitles[subtitle_Index].Fade)
            {
                if (subtitleLabel.alpha == 0)
                {
                    if (subtitleKey.Term != current_subtitles[subtitle_Index].key)
                        subtitleKey.SetTerm(current_subtitles[subtitle_Index].key);
                    if (current_subtitles[subtitle_Index].key == string.Empty && subtitleLabel.text != string.Empty)
                        subtitleLabel.text = string.Empty;
                }
            }
            else
            {
                if (subtitleKey.Term != current_subtitles[subtitle_Index].key)
                    subtitleKey.SetTerm(current_subtitles[subtitle_Index].key);
                if (current_subtitles[subtitle_Index].key == string.Empty && subtitleLabel.text != string.Empty)
                    subtitleLabel.text = string.Empty;
            }
        }
    }

    public void OnUp()
    {
        DidAction(Define.ActionKeyType.UP);
    }

    public void OnDown()
    {
        DidAction(Define.ActionKeyType.DOWN);
    }

    public void OnLeft()
    {
        DidAction(Define.ActionKeyType.LEFT);
    }

    public void OnRight()
    {
        DidAction(Define.ActionKeyType.RIGHT);
    }

    public void OnAttack()
    {
        DidAction(Define.ActionKeyType.ATTACK);
    }

    public void DidAction(Define.ActionKeyType action)
    {
        // Input counts only inside the open window of a cue that needs an action and has not
        // passed; anything else is ignored. A wrong key sets failedAction, which Update turns into
        // the death clip.
        if (keyframeActive)
        {
            if (current_subtitles[subtitle_Index].action != Define.ActionKeyType.NONE && !keyframePassed)
            {
                if (current_subtitles[subtitle_Index].action == action)
                {
                    keyframePassed = true;
                }
                else
                {
                    failedAction = true;
                }
            }
        }
    }

    /// <summary>
    /// While a window waits for input, only the required action's icon turns yellow; otherwise all
    /// five return to Define.InactiveColor. The inequality checks skip reassigning a colour already
    /// set.
    /// </summary>
    public void UpdateFeedback()
    {
        Color colorToUse = Color.yellow;
        Color colorToRevert = Define.InactiveColor;

        if (keyframeActive && !keyframePassed)
        {
            if (current_subtitles[subtitle_Index].action == Define.ActionKeyType.UP && _UpIcon.color != colorToUse)
            {
                _UpIcon.color = colorToUse;
            }

            if (current_subtitles[subtitle_Index].action == Define.ActionKeyType.DOWN && _DownIcon.color != colorToUse)
            {
                _DownIcon.color = colorToUse;
            }

            if (current_subtitles[subtitle_Index].action == Define.ActionKeyType.LEFT && _LeftIcon.color != colorToUse)
            {
                _LeftIcon.color = colorToUse;
            }

            if (current_subtitles[subtitle_Index].action == Define.ActionKeyType.RIGHT && _RightIcon.color != colorToUse)
            {
                _RightIcon.color = colorToUse;
            }

            if (current_subtitles[subtitle_Index].action == Define.ActionKeyType.ATTACK && _AttackIcon.color != colorToUse)
            {
                _AttackIcon.color = colorToUse;
            }
        }
        else
        {
            if (_UpIcon.color != colorToRevert)
            {
                _UpIcon.color = colorToRevert;
            }

            if (_DownIcon.color != colorToRevert)
            {
                _DownIcon.color = colorToRevert;
            }

            if (_LeftIcon.color != colorToRevert)
            {
                _LeftIcon.color = colorToRevert;
            }

            if (_RightIcon.color != colorToRevert)
            {
                _RightIcon.color = colorToRevert;
            }

            if (_AttackIcon.color != colorToRevert)
            {
                _AttackIcon.color = colorToRevert;
            }
        }
    }

    /// <summary>
    /// Any existing clip is destroyed before a new one is instantiated from the VideoClipPrefab
    /// resource under clipParent. Death clips report completion through OnPlayerFailed, the
    /// tutorial clip through OnVideoFinishedPlaying.
    /// </summary>
    public void CreateClip(string path, bool isDeathClip)
    {
        if (clipObj != null)
        {
            Destroy(clipObj);
        }

        clipObj = Instantiate(Resources.Load("Prefabs/VideoClipPrefab")) as GameObject;
        clipObj.transform.parent = clipParent;
        clipObj.transform.localPosition = Define.DragonsLairDefaultPos;
        clipObj.transform.localScale = Define.DragonsLairDefaultScale;
        clipObj.name = path;

        clipObj.GetComponent<GeneralPlayVideoClip>().MP4_Path = path;
        clipObj.GetComponent<GeneralPlayVideoClip>().PreLoadStream = true;
        clipObj.GetComponent<GeneralPlayVideoClip>().playOnStart = true;
        clipObj.GetComponent<GeneralPlayVideoClip>().pauseOnComplete = true;
        clipObj.GetComponent<GeneralPlayVideoClip>().DoFadeOut = true;
        clipObj.GetComponent<GeneralPlayVideoClip>().TriggerOnFinishwhenPaused = true;

        if (isDeathClip)
        {
            clipObj.GetComponent<GeneralPlayVideoClip>().onFinishedPlayingVideoClip.Add(OnPlayerFailed);
        }
        else
        {
            clipObj.GetComponent<GeneralPlayVideoClip>().onFinishedPlayingVideoClip.Add(OnVideoFinishedPlaying);
        }
    }

    public void CreateTutorialClip()
    {
        // After a death the tutorial is not replayed in place: LoadSceneOnStart.newScene is
        // pointed at the tutorial scene, _reloadScene starts loading, and this component removes
        // itself.
        if (restartscene)
        {
            Destroy(clipObj);

            LoadSceneOnStart.newScene = "Scene_2_3_DragonsLair_Tutorial";
            _reloadScene.StartLoadLevel();
            Destroy(this);
            return;
        }

        CreateClip(TutoiralClip, false);

        ResetClip();
    }

    public TriggerLevelLoad _reloadScene;

    public void CreateDeathClip()
    {
        // The death clip path is read before ResetClip sets subtitle_Index back to 0; swapping
        // these steps would play the first cue's death clip.
        CreateClip(current_subtitles[subtitle_Index].DeathClip, true);
        
        failedAction = false;

        ResetClip();

        doingDeathClip = true;

        // Parks the index on the last cue, so cue checks during the death clip look only at that
        // cue.
        subtitle_Index = current_subtitles.Count - 1;
    }

    /// <summary>
    /// Setting restartscene first sends CreateTutorialClip into its scene-reload branch.
    /// </summary>
    public void FinishedDeathClip()
    {
        doingDeathClip = false;

        restartscene = true;

        CreateTutorialClip();
    }

    /// <summary>
    /// Returns every per-run field to its start state, so TimePased, subtitle fading and cue checks
    /// begin afresh with each new clip.
    /// </summary>
    public void ResetClip()
    {
        subtitle_Index = 0;
        subtitleLabel.alpha = 0;
        _alpha_t = 0;
        TimePased = 0;
        keyframeActive = false;
        keyframePassed = false;
        doingDeathClip = false;
        failedAction = false;
        showingSubtitles = false;
    }
}
