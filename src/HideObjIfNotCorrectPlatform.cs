using UnityEngine;

public class HideObjIfNotCorrectPlatform : MonoBehaviour
{
    public GameObject[] MobileObjs;
    public GameObject[] OtherObjs;

    void Start()
    {
        // Only OtherObjs are hidden, and MobileObjs are left as they are.
        for (int i = 0; i < OtherObjs.Length; i++)
        {
            OtherObjs[i].SetActive(false);
        }
    }

}
