/*
 * Loads the texture at path from Resources on Start; a missing or non-texture asset yields null.
 * Reset picks up a UITexture on this object.
 */
using UnityEngine;

public class ReloadTextureOnStart : MonoBehaviour
{
    public UITexture texture;

    public string path;

    public void Reset()
    {
        if (gameObject.GetComponent<UITexture>() != null)
        {
            texture = gameObject.GetComponent<UITexture>();
        }
    }

    public void Start()
    {
        texture.mainTexture = Resources.Load(path) as Texture;
    }
}
