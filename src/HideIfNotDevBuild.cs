using UnityEngine;

public class HideIfNotDevBuild : MonoBehaviour
{
    /// <summary>
    /// Does nothing at start.
    /// </summary>
    void Start()
    {
    }
}
