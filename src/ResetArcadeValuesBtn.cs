/*
 * Button handler that calls GameManager.ResetGameManagerValues to clear checkpoint state.
 */
using UnityEngine;

public class ResetArcadeValuesBtn : MonoBehaviour
{
    public void ResetTheArcadeValues()
    {
        GameManager.ResetGameManagerValues();
    }
}
