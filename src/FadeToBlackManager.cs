/*
 * Fades a full-screen texture from clear to opaque and an optional audio source from full volume
 * to silence over duration seconds, both eased with SmoothStep. Start stores the latest instance
 * statically so TriggerFade can be called from anywhere; with no instance it does nothing.
 */
using UnityEngine;
using System.Collections;

public class FadeToBlackManager : MonoBehaviour
{
    public static FadeToBlackManager _instance;

    public AudioSource audioclip;
    public UITexture texture;
    public float duration = 1f;

    public void Start()
    {
        _instance = this;
    }

    public static void TriggerFade()
    {
        if (_instance != null)
        {
            _instance.StartCoroutine(_instance.FadeToBlack());
        }
    }

    public IEnumerator FadeToBlack()
    {
        float t = 0;

        texture.alpha = 0;
        texture.enabled = true;

        while (t < 1f)
        {
            t += Time.deltaTime / duration;
            texture.alpha = Mathf.SmoothStep(0, 1, t);

            if (audioclip)
            {
                audioclip.volume = Mathf.SmoothStep(1, 0f, t);
            }

            yield return 0;
        }

        yield return 0;
    }
}
