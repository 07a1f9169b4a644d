/*
 * Fans a fade-in or fade-out across a list of objects by passing each object's UITexture, Renderer
 * and UISprite to FadeManager with one shared duration.
 */
using UnityEngine;
using System.Collections.Generic;

public class FadeController : MonoBehaviour {
    public GameObject[] objs;
    public float dur = 1f;

    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset; it fills objs with
    /// direct children only, replacing any list set by hand.
    /// </summary>
    public void Reset()
    {
        List<GameObject> children = new List<GameObject>();

        for (int i = 0; i < transform.childCount; i++)
        {
            children.Add(transform.GetChild(i).gameObject);
        }

        objs = children.ToArray();
    }

    public void TriggerFadeIns()
    {
        for (int i = 0; i < objs.Length; i++)
        {
            FadeManager.TriggerFadeIn(objs[i], objs[i].GetComponent<UITexture>(), objs[i].GetComponent<Renderer>(), objs[i].GetComponent<UISprite>(), dur);
        }
    }

    public void TriggerFadeOuts()
    {
        for (int i = 0; i < objs.Length; i++)
        {
            FadeManager.TriggerFadeOut(objs[i], objs[i].GetComponent<UITexture>(), objs[i].GetComponent<Renderer>(), objs[i].GetComponent<UISprite>(), dur);
        }
    }
}
