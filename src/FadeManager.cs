/*
 * Runs one fade per GameObject by attaching itself as a temporary component. A static trigger adds
 * a FadeManager to the target, copies in the texture, renderer or sprite and the duration with
 * SetValues, and starts the matching coroutine on that new component. The coroutine moves from the
 * faded-in to the faded-out look, or back, over _dur seconds, clears fading, waits one more frame
 * and destroys the component. Each trigger does nothing while a FadeManager is already on the
 * object, so a new fade can start only after the running one has removed itself.
 */
using UnityEngine;
using System.Collections;

public class FadeManager : MonoBehaviour
{
    /// <summary>
    /// SetValues fills these right after AddComponent, and the single-target triggers pass null for
    /// the two they do not use.
    /// </summary>
    public Renderer _renderer;
    public UITexture _texture;
    public UISprite _sprite;
    public float _dur = 1f;
    /// <summary>
    /// True from the first frame of a fade until its loop ends; it is cleared one frame before the
    /// component destroys itself.
    /// </summary>
    public bool fading = false;

    public void SetValues(UITexture texture, Renderer renderer, UISprite sprite, float dur)
    {
        _renderer = renderer;
        _texture = texture;
        _sprite = sprite;
        _dur = dur;
    }

    /// <summary>
    /// Only the first non-null target, in the order texture, renderer, sprite, is faded: that call
    /// adds the FadeManager, so the later calls find it and return. With all three null nothing
    /// happens.
    /// </summary>
    public static void TriggerFadeOut(GameObject obj, UITexture texture, Renderer renderer, UISprite sprite, float dur = 1f)
    {
        if (texture != null)
        {
            TriggerFadeOut(obj, texture, dur);
        }

        if (renderer != null)
        {
            TriggerFadeOut(obj, renderer, dur);
        }

        if (sprite != null)
        {
            TriggerFadeOut(obj, sprite, dur);
        }
    }


    public static void TriggerFadeOut(GameObject obj, UITexture texture, float dur = 1f)
    {
        // This presence check is what keeps fades from overlapping: a trigger on an object that is
        // still fading, in or out, is ignored rather than queued or restarted.
        if (obj.GetComponent<FadeManager>() == null)
        {
            obj.AddComponent<FadeManager>().SetValues(texture, null, null, dur);
            obj.GetComponent<FadeManager>().StartCoroutine(obj.GetComponent<FadeManager>().FadeOut());
        }
    }

    public static void TriggerFadeOut(GameObject obj, UISprite sprite, float dur = 1f)
    {
        if (obj.GetComponent<FadeManager>() == null)
        {
            obj.AddComponent<FadeManager>().SetValues(null, null, sprite, dur);
            obj.GetComponent<FadeManager>().StartCoroutine(obj.GetComponent<FadeManager>().FadeOutSprite());
        }
    }

    public static void TriggerFadeOut(GameObject obj, Renderer renderer, float dur = 1f)
    {
        if (obj.GetComponent<FadeManager>() == null)
        {
            obj.AddComponent<FadeManager>().SetValues(null, renderer, null, dur);
            obj.GetComponent<FadeManager>().StartCoroutine(obj.GetComponent<FadeManager>().FadeOutRenderer());
        }
    }


    public static void TriggerFadeIn(GameObject obj, UITexture texture, Renderer renderer, UISprite sprite, float dur = 1f)
    {
        if (texture != null)
        {
            TriggerFadeIn(obj, texture, dur);
        }

        if (renderer != null)
        {
            TriggerFadeIn(obj, renderer, dur);
        }

        if (sprite != null)
        {
            TriggerFadeIn(obj, sprite, dur);
        }
    }


    public static void TriggerFadeIn(GameObject obj, UITexture texture, float dur = 1f)
    {
        if (obj.GetComponent<FadeManager>() == null)
        {
            obj.AddComponent<FadeManager>().SetValues(texture, null, null, dur);
            obj.GetComponent<FadeManager>().StartCoroutine(obj.GetComponent<FadeManager>().FadeIn());
        }
    }

    public static void TriggerFadeIn(GameObject obj, UISprite sprite, float dur = 1f)
    {
        if (obj.GetComponent<FadeManager>() == null)
        {
            obj.AddComponent<FadeManager>().SetValues(null, null, sprite, dur);
            obj.GetComponent<FadeManager>().StartCoroutine(obj.GetComponent<FadeManager>().FadeInSprite());
        }
    }

    public static void TriggerFadeIn(GameObject obj, Renderer renderer, float dur = 1f)
    {
        if (obj.GetComponent<FadeManager>() == null)
        {
            obj.AddComponent<FadeManager>().SetValues(null, renderer, null, dur);
            obj.GetComponent<FadeManager>().StartCoroutine(obj.GetComponent<FadeManager>().FadeInRenderer());
        }
    }

    public IEnumerator FadeOut()
    {
        fading = true;

        float t = 0;
        while (t < 1f)
        {
            // t grows by the frame's share of _dur: with _dur 0.5 at 60 frames per second it gains
            // about 0.033 a frame, so the loop runs about 30 frames.
            t += Time.deltaTime / _dur;
            
            // Color.Lerp clamps t to 1, so a last step that overshoots still lands exactly on
            // Define.FadedOut.
            _texture.color = Color.Lerp(Define.FadedIn, Define.FadedOut, t);
            yield return 0;
        }

        fading = false;

        yield return 0;

        // Removing only this component, not the GameObject, is what lets the next trigger on the
        // object add a fresh FadeManager.
        Destroy(this);
        yield break;
    }

    public IEnumerator FadeOutSprite()
    {
        fading = true;

        float t = 0;
        while (t < 1f)
        {
            t += Time.deltaTime / _dur;

            _sprite.color = Color.Lerp(Define.FadedIn, Define.FadedOut, t);
            yield return 0;
        }

        fading = false;

        yield return 0;

        Destroy(this);
        yield break;
    }

    public IEnumerator FadeOutRenderer()
    {
        fading = true;

        float t = 0;
        while (t < 1f)
        {
            t += Time.deltaTime / _dur;

            // Renderer.material gives this renderer its own material instance, and the shader's
            // _Alpha property is set straight from t here instead of through a colour lerp.
            _renderer.material.SetFloat("_Alpha", 1 - t);

            yield return 0;
        }

        fading = false;

        yield return 0;

        Destroy(this);
        yield break;
    }

    public IEnumerator FadeIn()
    {
        fading = true;

        float t = 0;
        while (t < 1f)
        {
            t += Time.deltaTime / _dur;

            _texture.color = Color.Lerp(Define.FadedOut, Define.FadedIn, t);
            yield return 0;
        }

        fading = false;

        yield return 0;

        Destroy(this);
        yield break;
    }

    public IEnumerator FadeInSprite()
    {
        fading = true;

        float t = 0;
        while (t < 1f)
        {
            t += Time.deltaTime / _dur;

            _sprite.color = Color.Lerp(Define.FadedOut, Define.FadedIn, t);
            yield return 0;
        }

        fading = false;

        yield return 0;

        Destroy(this);
        yield break;
    }

    public IEnumerator FadeInRenderer()
    {
        fading = true;

        float t = 0;
        while (t < 1f)
        {
            t += Time.deltaTime / _dur;

            _renderer.material.SetFloat("_Alpha", t);
            yield return 0;
        }

        fading = false;

        yield return 0;

        Destroy(this);
        yield break;
    }
}
