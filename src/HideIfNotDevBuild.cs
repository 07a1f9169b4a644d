using UnityEngine;

public class HideIfNotDevBuild : MonoBehaviour
{
    /// <summary>
    /// Hides its object unless this is a development build.
    /// </summary>
    void Start()
    {
        if (!Debug.isDebugBuild)
        {
            gameObject.SetActive(false);
        }
    }
}
