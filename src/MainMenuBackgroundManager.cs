using UnityEngine;

public class MainMenuBackgroundManager : MonoBehaviour {

	/// <summary>
	/// The length in seconds that the animations shoud play for. If 2 seconds the wall of 
	/// theord would take 2 seconds to move from one side of the screen to the other.
	/// </summary>
	public static float Duration = 2.0f;

	/// <summary>
	/// The main background gameobejct.
	/// </summary>
	public GameObject MainBg;

	/// <summary>
	/// The thorn left wall.
	/// </summary>
	public GameObject LeftThorns;

	/// <summary>
	/// The thorn right.
	/// </summary>
	public GameObject RightThorns;

	/// <summary>
	/// The thorn wall.
	/// </summary>
	public GameObject WallofThorns;

	/// <summary>
	/// An animation curve that controls the speed of the thorn wall movement. The straighter the line. the faster the thorns 
	/// will cover the distance from beginning and ending. The stepper the line the slower the thorns will move.
	/// </summary>
	public AnimationCurve ThronsCurve;

	/// <summary>
	/// The state of the screns. when used when changind from one screens, eg to main menu.
	/// </summary>
	public enum BackgroundState
	{
		/// <summary>
		/// When the game first loads. Will show the thorn walls slide in to place.
		/// </summary>
		StartingUp,

		/// <summary>
		/// The title screen, when the thorne walls are in place and your waiting at the title screen.
		/// </summary>
		TitleScreen,

		/// <summary>
		/// The Main Menu to show off the card game.
		/// </summary>
		MainMenu
	};

	/// <summary>
	/// States for the thorn walls, this is used when showing and hiding individual walls or all at once.
	/// </summary>
	public enum ThornState
	{
		ShowLeft,
		ShowRight,
		ShowWall,
		HideLeft,
		HideRight,
		HideWall
	};

	/// <summary>
	/// The current state. This is statuc so that we dont accidentaly create a dupifcated background.
	/// </summary>
	public static BackgroundState currentState;

	/// <summary>
	/// The animation timer. 
	/// </summary>
	private float animation_t = 0.0f;

	/// <summary>
	/// The left showing thorns.
	/// </summary>
	public static bool showingLeftThorns;
	private float left_t_deylay = 0.0f;
	public float left_delay = 0.25f;
	private float left_t = 0.0f;

	/// <summary>
	/// The right showing thorns.
	/// </summary>
	public static bool showingRightThorns;
	private float right_t_deylay = 0.0f;
	public float right_delay = 0.5f;
	private float right_t = 0.0f;

	/// <summary>
	/// The showingt thorns.
	/// </summary>
	public static bool showingtThorns;
	private float wall_t = 0.0f;

	public static MainMenuBackgroundManager instance;

	public void Awake()
	{
		instance = this;

		// After a high score entry the scene starts straight in the MainMenu state, so the walls
		// skip their slide-in.
		if(HighScoreManager.ShowHighScoreUIOnSceneLoad)
		{
			currentState = MainMenuBackgroundManager.BackgroundState.MainMenu;
		}
		else
		{			
			currentState = MainMenuBackgroundManager.BackgroundState.StartingUp;
		}
	}

	// Update is called once per frame
	public void Update () 
	{
		UpdateThorns();
		
		// update the wall of thorns
		UpdateWallThornsPos();
	}

	/// <summary>
	/// Updates the thorns.
	/// </summary>
	public void UpdateThorns()
	{
		if(currentState == MainMenuBackgroundManager.BackgroundState.StartingUp)
		{

			animation_t += Time.deltaTime / Duration;
			animation_t = Mathf.Min(1.0f, animation_t);

			// Both walls slide in from off screen over Duration seconds, with the curve shaping
			// the speed; the left one stops at -960 and the right one at 1210.
			Vector3 newLeftPos = Vector3.Lerp(new Vector3(-2000.0f, 0.0f, 0.0f), new Vector3(-960.0f, 0.0f, 0.0f), ThronsCurve.Evaluate(animation_t));
			Vector3 newRightPos = Vector3.Lerp(new Vector3(2000.0f, 0.0f, 0.0f), new Vector3(1210.0f, 0.0f, 0.0f), ThronsCurve.Evaluate(animation_t));

			if(LeftThorns.transform.localPosition != newLeftPos)
			{
				LeftThorns.transform.localPosition = newLeftPos;
			}

			if(RightThorns.transform.localPosition != newRightPos)
			{
				RightThorns.transform.localPosition = newRightPos;
			}

			// The timer is reset to 0 on the way into TitleScreen, which then counts down and is
			// already clamped at 0, so the walls hold their TitleScreen start positions.
			if(animation_t >= 1.0f)
			{
				currentState = MainMenuBackgroundManager.BackgroundState.TitleScreen;
				animation_t = 0.0f;			
			}
		}
		else if(currentState == MainMenuBackgroundManager.BackgroundState.TitleScreen)
		{
			// The timer runs downward here, so TitleScreen eases back toward the pose that
			// MainMenu eases toward.
			animation_t -= Time.deltaTime / Duration;
			animation_t = Mathf.Max(0.0f, animation_t);

			Vector3 newLeftPos = Vector3.Lerp(new Vector3(-960.0f, 0.0f, 0.0f), new Vector3(-1210.0f, 0.0f, 0.0f), ThronsCurve.Evaluate(animation_t));
			Vector3 newRightPos = Vector3.Lerp(new Vector3(1210.0f, 0.0f, 0.0f), new Vector3(960.0f, 0.0f, 0.0f), ThronsCurve.Evaluate(animation_t));
			Vector3 newMainBg = Vector3.Lerp(new Vector3(-30.0f, 0.0f, 0.0f), new Vector3(30.0f, 0.0f, 0.0f), ThronsCurve.Evaluate(animation_t));

			if(LeftThorns.transform.localPosition != newLeftPos)
			{
				LeftThorns.transform.localPosition = newLeftPos;
			}
			
			if(RightThorns.transform.localPosition != newRightPos)
			{
				RightThorns.transform.localPosition = newRightPos;
			}
			
			if(MainBg.transform.localPosition != newMainBg)
			{
				MainBg.transform.localPosition = newMainBg;
			}
		}
		else if (currentState == MainMenuBackgroundManager.BackgroundState.MainMenu)
		{
			// This counts up on the same lerps as TitleScreen. Going into MainMenu moves the left
			// wall out to -1210, the right wall in to 960 and the background from -30 to 30.
			animation_t += Time.deltaTime / Duration;
			animation_t = Mathf.Min(1.0f, animation_t);

			Vector3 newLeftPos = Vector3.Lerp(new Vector3(-960.0f, 0.0f, 0.0f), new Vector3(-1210.0f, 0.0f, 0.0f), ThronsCurve.Evaluate(animation_t));
			Vector3 newRightPos = Vector3.Lerp(new Vector3(1210.0f, 0.0f, 0.0f), new Vector3(960.0f, 0.0f, 0.0f), ThronsCurve.Evaluate(animation_t));
			Vector3 newMainBg = Vector3.Lerp(new Vector3(-30.0f, 0.0f, 0.0f), new Vector3(30.0f, 0.0f, 0.0f), ThronsCurve.Evaluate(animation_t));

			if(LeftThorns.transform.localPosition != newLeftPos)
			{
				LeftThorns.transform.localPosition = newLeftPos;
			}
			
			if(RightThorns.transform.localPosition != newRightPos)
			{
				RightThorns.transform.localPosition = newRightPos;
			}
			
			if(MainBg.transform.localPosition != newMainBg)
			{
				MainBg.transform.localPosition = newMainBg;
			}
		}
	}

	/// <summary>
	/// Gotos the state of the starting up.
	/// </summary>
	public void GotoStartingUp()
	{
		currentState = MainMenuBackgroundManager.BackgroundState.StartingUp;
	}

	/// <summary>
	/// Gotos the state of the title screen.
	/// </summary>
	public void GotoTitleScreen()
	{
		currentState = MainMenuBackgroundManager.BackgroundState.TitleScreen;
	}

	/// <summary>
	/// Gotos the state of the main menu.
	/// </summary>
	public void GotoMainMenu()
	{
		currentState = MainMenuBackgroundManager.BackgroundState.MainMenu;
	}

	/// <summary>
	/// Shows the left wall.
	/// </summary>
	public static void ShowLeftWall()
	{
		showingLeftThorns = true;
	}
	
	/// <summary>
	/// Hides the left wall.
	/// </summary>
	public static void HideLeftWall()
	{
		showingLeftThorns = false;
	}
	
	/// <summary>
	/// Updates the left thorns position.
	/// </summary>
	public void UpdateLeftThornsPos()
	{
		// Nothing moves until left_delay seconds have passed. That delay runs once per instance,
		// since left_t_deylay is never reset.
		if(left_t_deylay < left_delay)
		{
			left_t_deylay += Time.deltaTime;
			return;
		}
		
		// do this to stop the thorns from getting hung up
		if(showingLeftThorns)
		{
			left_t += Time.deltaTime / Duration;
			left_t = Mathf.Min(1.0f, left_t);
		}
		else
		{
			left_t -= Time.deltaTime / Duration;
			left_t = Mathf.Max(0.0f, left_t);
		}
		
		// The left wall moves between -2000 when hidden and -960 when shown.
		Vector3 newLeftPos = Vector3.Lerp(new Vector3(-2000.0f, 0.0f, 0.0f), new Vector3(-960.0f, 0.0f, 0.0f), ThronsCurve.Evaluate(left_t));

		if(LeftThorns.transform.localPosition != newLeftPos)
		{
			LeftThorns.transform.localPosition = newLeftPos;
		}
	}

	/// <summary>
	/// Shows the right wall.
	/// </summary>
	public static void ShowRightWall()
	{
		showingRightThorns = true;
	}
	
	/// <summary>
	/// Hides the right wall.
	/// </summary>
	public static void HideRightWall()
	{
		showingRightThorns = false;
	}
	
	/// <summary>
	/// Updates the right thorns position.
	/// </summary>
	public void UpdateRightThornsPos()
	{
		
		// This is the same one-time start delay as on the left, but 0.5 seconds by default.
		if(right_t_deylay < right_delay)
		{
			right_t_deylay += Time.deltaTime;
			return;
		}
		
		// do this to stop the thorns from getting hung up
		if(showingRightThorns)
		{
			right_t += Time.deltaTime / Duration;
			right_t = Mathf.Min(1.0f, right_t);
		}
		else
		{
			right_t -= Time.deltaTime / Duration;
			right_t = Mathf.Max(0.0f, right_t);
		}
		
		Vector3 newRightPos = Vector3.Lerp(new Vector3(2000.0f, 0.0f, 0.0f), new Vector3(960.0f, 0.0f, 0.0f), ThronsCurve.Evaluate(right_t));
		
		if(RightThorns.transform.localPosition != newRightPos)
		{
			RightThorns.transform.localPosition = newRightPos;
		}
	}

	/// <summary>
	/// Shows the wall of thorns.
	/// </summary>
	public static void ShowWallOfThorns()
	{
		showingtThorns = true;
	}
	
	/// <summary>
	/// Hides the wall of thorns.
	/// </summary>
	public static void HideWallOfThorns()
	{
		showingtThorns = false;
	}
	
	/// <summary>
	/// Updates the thorns wall pos.
	/// </summary>
	public void UpdateWallThornsPos()
	{
		if(showingtThorns)
		{
			wall_t += Time.deltaTime / Duration;
			wall_t = Mathf.Min(1.0f, wall_t);
		}
		else
		{
			wall_t -= Time.deltaTime / Duration;
			wall_t = Mathf.Max(0.0f, wall_t);
		}

		// Unlike the side walls, the wall of thorns has no start delay and moves straight away.
		Vector3 newPos = Vector3.Lerp(new Vector3(2000.0f, 0.0f, 0.0f), new Vector3(960.0f, 0.0f, 0.0f), ThronsCurve.Evaluate(wall_t));

		if(WallofThorns.transform.localPosition != newPos)
		{
			WallofThorns.transform.localPosition = newPos;
		}
	}

}
