/*
 * Fades a texture's alpha up while any listed object is active in the hierarchy and down while
 * none are.
 */
using UnityEngine;

public class FadeInOutBaseOnObjectsShown : MonoBehaviour
{
    public GameObject[] ShowWhenOneOfTheseAreShowing;
    public float dur = 1f;
    public bool showning = false;
    public UITexture texture;
    private float t = 0;

    public void Update()
    {
        showning = false;
        for (int i = 0; i < ShowWhenOneOfTheseAreShowing.Length; i++)
        {
            if (ShowWhenOneOfTheseAreShowing[i].activeInHierarchy)
            {
                showning = true;
                break;
            }
        }

        if (showning)
        {
            // The alpha moves linearly so a full swing takes dur seconds: with dur 1 at 60 frames
            // per second, t gains about 0.0167 a frame, and the clamps hold it at 1 or 0.
            t += Time.deltaTime / dur;
            t = Mathf.Min(1f, t);
        }
        else
        {
            t -= Time.deltaTime / dur;
            t = Mathf.Max(0f, t);
        }

        texture.alpha = t;
    }
}
