using UnityEngine;

public class HideObjIfNotCorrectPlatform : MonoBehaviour
{
    public GameObject[] MobileObjs;
    public GameObject[] OtherObjs;

    void Start()
    {
        // A mobile platform hides OtherObjs; every other platform hides MobileObjs.
        GameObject[] hidden = Application.isMobilePlatform ? OtherObjs : MobileObjs;
        for (int i = 0; i < hidden.Length; i++)
        {
            hidden[i].SetActive(false);
        }
    }

}
