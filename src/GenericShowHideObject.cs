/*
 * Cross-fades two sets of UI objects on click: the Hide objects' UIPanel alpha eases from 1 to 0
 * and they are deactivated, then the Show objects are activated and their panels ease from 0 to 1.
 * Both coroutines run on the static instance, set by the first component that starts with
 * UseThisAsInstance, so a click requires that instance to exist; hosting the coroutines there
 * keeps them running if this button's own object is among those deactivated.
 */
using UnityEngine;
using System.Collections;

public class GenericShowHideObject : MonoBehaviour
{
    public GameObject[] Show;
    public GameObject[] Hide;

    public bool IgnoreActivationToggle = false;

    public bool UseThisAsInstance = false;
    public static GenericShowHideObject instance;

    public void Start()
    {
        if (UseThisAsInstance && instance == null)
            instance = this;
    }

    public void OnClick()
    {
        // In Space Ace, the object named Play opens the parent menu's continue shield when a saved
        // scene other than "1" exists; a missing key reads as "1". The Show field itself is
        // replaced, so later clicks also show the shield.
        if (Define.CurrentGame == Define.CurrentGameType.SPACE_ACE && this.gameObject.name == "Play" && PlayerPrefs.GetString("SA_CurrentScene", "1") != "1")
        {
            MainMenuBackgroundController menu = GetComponentInParent<MainMenuBackgroundController>();
            menu.OpenContinueShield();
            Show = new GameObject[1] { menu.ContinueShield };
        }

        instance.StartCoroutine(FadeOut(Show, Hide));
    }

    public IEnumerator FadeOut(GameObject[] tempShow, GameObject[] tempHide)
    {
        float t = 0;
        // Each half lasts 0.5 seconds, or 0.2 in the attract-video scene, so a whole swap takes
        // about 1 or 0.4 seconds.
        float dur = 0.5f;

        if (Application.loadedLevelName == "Scene_3_3_DragonsLair2_AttractVideo")
        {
            dur = 0.2f;
        }

        while (t < 1f)
        {
            t += Time.deltaTime / dur;

            for (int i = 0; i < tempHide.Length; i++)
            {
                if (tempHide[i].GetComponent<UIPanel>() != null)
                {
                    // SmoothStep clamps t, so the ease stays at 0 once t passes 1; objects without
                    // a UIPanel get no alpha change and are only toggled.
                    tempHide[i].GetComponent<UIPanel>().alpha = Mathf.SmoothStep(1, 0, t);
                }
            }

            yield return 0;
        }

        for (int i = 0; i < tempHide.Length; i++)
        {
            if (tempHide[i].GetComponent<UIPanel>() != null)
            {
                tempHide[i].GetComponent<UIPanel>().alpha = 0;
            }
            // The faded-out panels are switched off.
            if (!IgnoreActivationToggle)
            {
                tempHide[i].SetActive(false);
            }
        }

        // The fade-in starts only after the whole Hide set is done, so the Show objects appear
        // after the others are gone.
        instance.StartCoroutine(FadeIn(tempShow));

        yield break;
    }

    public IEnumerator FadeIn(GameObject[] tempShow)
    {
        float t = 0;
        float dur = 0.5f;

        if (Application.loadedLevelName == "Scene_3_3_DragonsLair2_AttractVideo")
        {
            dur = 0.2f;
        }

        for (int i = 0; i < tempShow.Length; i++)
        {
            if (tempShow[i].GetComponent<UIPanel>() != null)
            {
                // Panels are set to alpha 0 before activation so they do not show at full alpha
                // for a frame.
                tempShow[i].GetComponent<UIPanel>().alpha = 0;
            }
            if (!IgnoreActivationToggle)
            {
                tempShow[i].SetActive(true);
            }
        }

        while (t < 1f)
        {
            t += Time.deltaTime / dur;

            for (int i = 0; i < tempShow.Length; i++)
            {
                if (tempShow[i].GetComponent<UIPanel>() != null)
                {
                    tempShow[i].GetComponent<UIPanel>().alpha = Mathf.SmoothStep(0, 1, t);
                }
            }

            yield return 0;
        }

        for (int i = 0; i < tempShow.Length; i++)
        {
            if (tempShow[i].GetComponent<UIPanel>() != null)
            {
                tempShow[i].GetComponent<UIPanel>().alpha = 1;
            }
        }

        yield break;
    }
}
