/*
 * Moves an on-screen joystick knob with drag events and reports a held direction. Each drag step
 * moves the knob by a fixed DragSpeed in the drag's direction while it stays within JoystickRange
 * of OriginPosition. A drag close to one axis sets that Holding flag and runs its callbacks. Press
 * tracks one touch ID, and release or a new press snaps the knob back through CancelMovement.
 */
using UnityEngine;
using System.Collections.Generic;

public class NGUIJoyStick : MonoBehaviour
{
	public Transform target;
	public float DragSpeed = 5f;
	public Vector2 DragDirection = Vector2.zero;
	public Vector3 OriginPosition = Vector3.zero;
	public float JoystickRange = 30f;
	public bool Holding_Up;
	public bool Holding_Down;
	public bool Holding_Left;
	public bool Holding_Right;
	public List<EventDelegate> On_Holding_Up = new List<EventDelegate>();
	public List<EventDelegate> On_Holding_Down = new List<EventDelegate>();
	public List<EventDelegate> On_Holding_Left = new List<EventDelegate>();
	public List<EventDelegate> On_Holding_Right = new List<EventDelegate>();

	/// <summary>
	/// The touch that started the press; drags and releases from other touches are ignored.
	/// </summary>
	int mTouchID;
	bool mStarted;
	bool mPressed;
	
	void OnPress (bool pressed)
	{
        // In NGUI's numbering these IDs are the right and middle mouse buttons, so only left
        // clicks and touches move the stick.
        if (UICamera.currentTouchID == -2 || UICamera.currentTouchID == -3)
        {
            return;
        }

		float ts = Time.timeScale;
		// Input is ignored at near-zero time scales, but a time scale of exactly zero still lets
		// the stick work.
		if (ts < 0.01f && ts != 0f) return;
		
		if (base.enabled && NGUITools.GetActive(gameObject) && target != null)
		{
			if (pressed)
			{
				if (!mPressed)
				{
					mTouchID = UICamera.currentTouchID;
					mPressed = true;
					mStarted = false;
					CancelMovement ();
				}
			}
			else if (mPressed && mTouchID == UICamera.currentTouchID)
			{
				mPressed = false;
				CancelMovement();
			}
		}
	}
	
	void OnDrag (Vector2 delta)
	{
		if (mPressed && mTouchID == UICamera.currentTouchID && base.enabled && NGUITools.GetActive(gameObject) && target != null)
		{
			UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;
			
			//Get the direction of the joystick from touch input, then multiply by speed value
			Vector2 dir = delta.normalized;			
			// Normalizing makes each drag event move the same distance whatever the delta length;
			// with speed 5 and range 30, six straight steps reach the edge.
			DragDirection = (dir) * DragSpeed;
			
			//Only drag if its within range
			Vector2 pos = new Vector2 (target.localPosition.x, target.localPosition.y);
			// The move is skipped, not clamped, when it would leave the range, so the knob stops
			// one step short of the edge.
			if (Vector2.Distance ( pos + DragDirection, OriginPosition ) <= JoystickRange)
			{
				target.localPosition += new Vector3 (DragDirection.x, DragDirection.y, 0);
			}

			//Fire off direction
			Holding_Up = Vector2.Distance(dir, Vector2.up) <= 0.35f;
			Holding_Down = Vector2.Distance(dir, Vector2.down) <= 0.35f;
			Holding_Left = Vector2.Distance(dir, Vector2.left) <= 0.35f;
			Holding_Right = Vector2.Distance(dir, Vector2.right) <= 0.35f;

			// Callbacks run on every drag event while the direction holds, not just once per
			// press.
			if (Holding_Up)
			{
				for (int i = 0; i < On_Holding_Up.Count; ++i)
				{
					On_Holding_Up[i].Execute();
				}
			}

			if (Holding_Down)
			{
				for (int i = 0; i < On_Holding_Down.Count; ++i)
				{
					On_Holding_Down[i].Execute();
				}
			}

			if (Holding_Left)
			{
				for (int i = 0; i < On_Holding_Left.Count; ++i)
				{
					On_Holding_Left[i].Execute();
				}
			}

			if (Holding_Right)
			{
				for (int i = 0; i < On_Holding_Right.Count; ++i)
				{
					On_Holding_Right[i].Execute();
				}
			}
		}
	}
	
	public void CancelMovement ()
	{
		if (target != null)
		{
			target.localPosition = OriginPosition;//Bring back to starting location
		}
		
		DragDirection = Vector2.zero;

		Holding_Up = false;
		Holding_Down = false;
		Holding_Left = false;
		Holding_Right = false;
	}
}
