using UnityEngine;
using System.Collections;

public class DelayScriptOnFirstGameLoad : MonoBehaviour
{
    public GameObject obj;
    public float StartLoadDelay = 2f;
    public static bool DoOnce = false;

    /// <summary>
    /// The first load waits StartLoadDelay before activating obj; later loads activate it at once.
    /// </summary>
    public void Start()
    {
        if (!DoOnce)
        {
            StartCoroutine(StartDelay());
        }
        else
        {
            obj.SetActive(true);
        }
    }

    /// <summary>
    /// Sets DoOnce before waiting, which lets callers skip a second run. A delay of 0 activates obj
    /// without waiting.
    /// </summary>
    public IEnumerator StartDelay()
    {
        DoOnce = true;

        float t = 0;
        while (t < 1f && StartLoadDelay != 0)
        {
            // Advancing by deltaTime divided by the delay makes t reach 1 after StartLoadDelay
            // seconds, for example 2 s.
            t += Time.deltaTime / StartLoadDelay;
            yield return 0;
        }

        obj.SetActive(true);
    }
}
