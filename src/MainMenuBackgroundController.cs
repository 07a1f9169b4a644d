/*
 * Drives the main menu's background and title flow. On enable it applies the chosen thorn-wall
 * state through MainMenuBackgroundManager, and on start it skips the title screen unless
 * Define.Startup is set. The background steps between three positions by calling the same shift
 * method on every entry in BackgroundObjects. When the "Pickups_PickedUp" preference exists, a
 * leftward move waits behind ContinueShield until ConfirmMove sets confirmMove.
 */
using UnityEngine;
public class MainMenuBackgroundController : MonoBehaviour
{
	public MainMenuBackgroundManager.ThornState state = MainMenuBackgroundManager.ThornState.ShowLeft;
	public bool DoOnStart;
	public GenericShiftBackground[] BackgroundObjects = null;
	public GameObject TitleScreen = null;
	public GenericShowHideObject StartButton = null;
	public GameObject ContinueShield = null;
	/// <summary>
	/// Position of the background: 0 is initial, 1 is middle and 2 is end.
	/// </summary>
	private int backgroundPosition = 0;
	/// <summary>
	/// Once set it stays true for this component's lifetime, so later left shifts skip the shield.
	/// </summary>
	private bool confirmMove = false;

	public void Start()
	{
		//Called when we first go to the main menu, auto press the 'start game' button if its not a re-load!
		if (!Define.Startup)
		{
			if (TitleScreen != null)
				TitleScreen.SetActive(false);//Turn title screen off if we're just loading a level!

			// StartButton must be assigned on this path, while TitleScreen may be null.
			StartButton.OnClick();
		}

		// Cleared after the first run, so later loads of the menu take the auto-start path.
		Define.Startup = false;
	}

	public void OnEnable()
	{
		if (state == MainMenuBackgroundManager.ThornState.ShowLeft)
		{
			MainMenuBackgroundManager.ShowLeftWall();
		}
		else if (state == MainMenuBackgroundManager.ThornState.HideLeft)
		{
			MainMenuBackgroundManager.HideLeftWall();
		}
		else if (state == MainMenuBackgroundManager.ThornState.ShowRight)
		{
			MainMenuBackgroundManager.ShowRightWall();
		}
		else if (state == MainMenuBackgroundManager.ThornState.HideRight)
		{
			MainMenuBackgroundManager.HideRightWall();
		}
		else if (state == MainMenuBackgroundManager.ThornState.ShowWall)
		{
			MainMenuBackgroundManager.ShowWallOfThorns();
		}
		else if (state == MainMenuBackgroundManager.ThornState.HideWall)
		{
			MainMenuBackgroundManager.HideWallOfThorns();
		}
	}

	public void ShiftBackgroundRight()
	{
		// Only positions 1 and 2 move right, so at 0 the call does nothing. From 2 it shows the
		// middle and sets 1.
		switch (backgroundPosition)
		{
			case 1:
				foreach (GenericShiftBackground background in BackgroundObjects)
				{
					background.ShiftBackgroundInitial();
				}
				backgroundPosition = 0;
				break;
			case 2:
				foreach (GenericShiftBackground background in BackgroundObjects)
				{
					background.ShiftBackgroundMiddle();
				}
				backgroundPosition = 1;
				break;
		}
	}

	public void ShiftBackgroundLeft()
	{
        // While the pickup key exists and nothing is confirmed, the shield opens and the
        // background stays put.
        if (PlayerPrefs.HasKey("Pickups_PickedUp") && !confirmMove)
		{
            OpenContinueShield();
            return;
		}

        switch (backgroundPosition)
		{
			case 0:
				foreach (GenericShiftBackground background in BackgroundObjects)
				{
					background.ShiftBackgroundMiddle();
				}
				backgroundPosition = 1;
				break;
			case 1:
				foreach (GenericShiftBackground background in BackgroundObjects)
				{
					background.ShiftBackgroundEnd();
				}
				backgroundPosition = 2;
				break;
		}
	}

    public void SetContinuing()
    {
        Define.Continuing = true;
    }

    public void ResetContinuing()
    {
        Define.Continuing = false;
    }

    public void OpenContinueShield()
    {
        ContinueShield.SetActive(true);
    }

    public void ConfirmMove()
    {
        confirmMove = true;
        // Calls ShiftBackgroundLeft again now that the guard passes, so the pending move happens.
        ShiftBackgroundLeft();
    }
}
