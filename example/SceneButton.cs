// The host's button, as a scene wires one: a tap (NGUI's OnClick) runs its EventDelegates in
// order, as NGUI's UIButton runs its onClick list. The game's code uses no UIButton itself.
using System.Collections.Generic;
using UnityEngine;

public class SceneButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        foreach (EventDelegate call in onClick)
        {
            call.Execute();
        }
    }
}
