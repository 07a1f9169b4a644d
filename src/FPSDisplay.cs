using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
    float deltaTime = 0.0f;

    void Update()
    {
        // Exponential smoothing, where each frame moves 10% toward the latest frame time.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }

    /// <summary>
    /// Shows the smoothed frame time and the frames per second.
    /// </summary>
    void OnGUI()
    {
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        GUI.Label(new Rect(0, 0, Screen.width, Screen.height * 2 / 100), string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps));
    }
}
