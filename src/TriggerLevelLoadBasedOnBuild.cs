using UnityEngine;
using System.Collections;

public class TriggerLevelLoadBasedOnBuild : MonoBehaviour {

	/// <summary>
	/// The level names for each kind of build; index 0 is desktop, index 3 is mobile.
	/// </summary>
	public string[] levelName = new string[4];

	public static bool LoadingScene = false;

	/// <summary>
	/// Value in seconds for how long the camera should display checkered before scene changes after the trigger is called.
	/// </summary>
	public float delay;

	/// <summary>
	/// Starts the load of the level you define.
	/// </summary>
	public void StartLoadLevel()
	{
		// The flag checked here lives on TriggerLevelLoad, not on this class's own LoadingScene,
		// so both loaders share one guard.
		if(!TriggerLevelLoad.LoadingScene)
			StartCoroutine(LoadLevel());
	}
	
	/// <summary>
	/// Loads the level.
	/// </summary>
	/// <returns>The level.</returns>
	public IEnumerator LoadLevel()
	{		
		string newLevel = string.Empty;		
		// Check if this is mobile build
		if(Application.isMobilePlatform)
		{
			// Only slots 0 and 3 are read; slot 0 serves every non-mobile build and slot 3 every
			// mobile one.
			newLevel = levelName[3];
		}
		else
		{
			newLevel = levelName[0];
		}

		// let us know we are loading a scene
		TriggerLevelLoad.LoadingScene = true;
		
		// check if we have a delay
		if(delay != 0.0f)
		{
			// yes, then apply it delayed before showing the level.
			for(float t = 0.0f; t <= 1.0f; t += (Time.deltaTime / delay))
			{
				// Each frame adds deltaTime/delay, so a delay of 2 seconds ends the wait after
				// about 2 seconds; a delay of zero skips the loop.
				yield return 0;
			}
		}
		
		// start loading the new scene
		AsyncOperation async = UnityEngine.Application.LoadLevelAsync(newLevel);
		
		// let us know we are done loading a scene
		TriggerLevelLoad.LoadingScene = false;
		
		// wait until we are done loading the scene
		yield return async;

		// end of function.
	}
}
