/*
 * Tweens this object to one of three configured positions over ShiftDuration seconds by handing
 * the target to NGUI's TweenPosition.Begin, one method per position.
 */
using UnityEngine;

public class GenericShiftBackground:MonoBehaviour
{
    public float ShiftDuration;

    public Vector3 initialPosition;
    public Vector3 middlePosition;
    public Vector3 endPosition;

    public void ShiftBackgroundInitial()
    {
        TweenPosition.Begin(this.gameObject, ShiftDuration, initialPosition);
    }

    public void ShiftBackgroundMiddle()
    {
        TweenPosition.Begin(this.gameObject, ShiftDuration, middlePosition);
    }

    public void ShiftBackgroundEnd()
    {
        TweenPosition.Begin(this.gameObject, ShiftDuration, endPosition);
    }
}
