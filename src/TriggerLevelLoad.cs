/*
 * Loads levelName either at once or, when async, through a coroutine that starts the fade to
 * black, waits about delay seconds and then calls LoadLevelAsync. The static LoadingScene flag
 * stops a second async request while one is waiting; it is cleared once the async load has begun.
 */
using System.Collections;
using UnityEngine;

public class TriggerLevelLoad : MonoBehaviour
{
    public string levelName;
    public float delay = 0;
    public bool async = true;
    public static bool LoadingScene = false;

    public void StartLoadLevel()
    {
        if (async)
        {
            if (!LoadingScene)
                StartCoroutine(LoadLevel());
        }
        else
        {
            Application.LoadLevel(levelName);
        }
    }

    public IEnumerator LoadLevel()
    {
        LoadingScene = true;

        FadeToBlackManager.TriggerFade();

        if (delay != 0)
        {
            float t = 0f;

            // The loop runs until t passes 1, so delay 2 waits just over two seconds.
            while (t <= 1f)
            {
                t += Time.deltaTime / delay;
                yield return 0;
            }
        }

        AsyncOperation operation = Application.LoadLevelAsync(levelName);

        LoadingScene = false;

        yield return operation;
    }
}
