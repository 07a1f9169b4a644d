/*
 * Each frame, this copies the color of one action-key feedback sprite on the active video
 * controller onto this sprite. It uses the inactive color when no controller is active.
 */
using UnityEngine;

public class CabinetOverlayFeedback : MonoBehaviour {

	public Define.ActionKeyType type;
	public UISprite sprite;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// This stays inactive when type matches none of the five keys.
		Color newColor = Define.InactiveColor;
		
		if(GameManager.ActiveVideoController != null)
		{
			if(type == Define.ActionKeyType.ATTACK)
			{
				newColor = GameManager.ActiveVideoController.AttackFeedbackSprite.color;
			}
			else if(type == Define.ActionKeyType.UP)
			{
				newColor = GameManager.ActiveVideoController.UpFeedbackSprite.color;
			}
			else if(type == Define.ActionKeyType.DOWN)
			{
				newColor = GameManager.ActiveVideoController.DownFeedbackSprite.color;
			}
			else if(type == Define.ActionKeyType.LEFT)
			{
				newColor = GameManager.ActiveVideoController.LeftFeedbackSprite.color;
			}
			else if(type == Define.ActionKeyType.RIGHT)
			{
				newColor = GameManager.ActiveVideoController.RightFeedbackSprite.color;
			}
		}

		// The color is only written when it changes.
		if(sprite.color != newColor)
		{
			sprite.color = newColor;
		}
	}
}
