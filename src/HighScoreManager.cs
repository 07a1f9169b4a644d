using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HighScoreManager : MonoBehaviour 
{
	/// <summary>
	/// These arrays are shared by every instance and rewritten whenever scores are loaded or a new
	/// entry is inserted.
	/// </summary>
	public static int[] HighScores = new int[15];
	public static string[] HighScoreNames = new string[15];
	public static int NewScore = 0;

	public GameObject TitleScreen;
	public GameObject HighScoreUI;

	public static bool ShowHighScoreUIOnSceneLoad = false;
	public static bool PlayerCompletedGame = false;

	public Transform GridPanel;
	private string LeaderBoardItemPrefab = "Prefabs/ScorePrefab";

	public static GameObject CurrentHighScorePrompt = null;

	public void Start()
	{
		// Dragon's Lair 2 never loads or saves this table.
		if(Define.CurrentGame != Define.CurrentGameType.DRAGONS_LAIR_2)
		{
			GetScores ();
			TriggerRefreshHighScore();
		}
	}

	public void OnApplicationQuit()
	{
		if(Define.CurrentGame != Define.CurrentGameType.DRAGONS_LAIR_2)
		{
		SetScores ();
		}
	}

	/// <summary>
	/// Gets the current high scores and high scores name.
	/// </summary>
	public static void GetScores()
	{
		// The keys are prefixed with the game's enum name, so each game keeps its own table.
		int[] Scores = PlayerPrefsX.GetIntArray(Define.CurrentGame.ToString()+"_HighScores");
		string[] Names = PlayerPrefsX.GetStringArray(Define.CurrentGame.ToString()+"_HighScoreNames");

		// if we have a score, use it
		if(Scores != null && Names != null && Scores.Length > 0 && Names.Length > 0)
		{
			HighScores = Scores;
			HighScoreNames = Names;
		}
		else // else populate new list
		{
			HighScores = new int[15];
			HighScoreNames = new string[15];
			
			for(int i = 0; i < HighScores.Length; i++)
			{
				HighScores[i] = 0;
			}
			
			for(int i = 0; i < HighScoreNames.Length; i++)
			{
				HighScoreNames[i] = "...";
			}

			SetScores();
		}
	}

	public static void SetScores()
	{
		PlayerPrefsX.SetIntArray(Define.CurrentGame.ToString()+"_HighScores", HighScores);
		PlayerPrefsX.SetStringArray(Define.CurrentGame.ToString()+"_HighScoreNames", HighScoreNames);
	}

	/// <summary>
	/// This function should be called from outside this class. To clear out the current list and regenerate it.
	/// </summary>
	public void TriggerRefreshHighScore()
	{
		StartCoroutine(RefreshHighScore());
	}

	/// <summary>
	/// Rebuilds the high score list.
	/// </summary>
	public IEnumerator RefreshHighScore()
	{
		// first delete all the objects under the grid panel
		if(GridPanel.childCount > 0)
		{
			NGUITools.DestroyChildren(GridPanel);
		}

		// when populating the Grid Panel items. we have 15 scores to go through. so start the position at 155.0f and move it down 40.0f each time.
		Vector3 currentPos = new Vector3(0.0f, 155.0f, 0.0f);

		// instantiate all of the score items
		for(int i = 0; i < HighScores.Length; i++)
		{
			// setup quick local variables
			string _name = HighScoreNames[i];
			int _val = HighScores[i];

			// instantiate the score prefab
			GameObject item = GameObject.Instantiate(Resources.Load(LeaderBoardItemPrefab) as GameObject) as GameObject;
			
			// set the prefab as a child of the scroll panel
			item.transform.parent = GridPanel;
			item.transform.localScale = Vector3.one;
			item.transform.localPosition = currentPos;
			
			// call the SetValues function on the item to populate the rank, gamer tag and score.
			// The rank for i == 0 should be 1, etc, 
			// The bg should be enabled for all evens and disabled for all odds;
			item.GetComponent<LeaderboardItem>().SetValues((i + 1), 
			                                               _name, 
			                                               _val, 
			                                               (i % 2 == 0));
			
			// move down position for the next item
			currentPos.y -= 40.0f;
			
			// Wait for one frame before allowing the another item to be created. This stops the long wait for the leaderboard to be populated   
			yield return 0;
		}
	}

	/// <summary>
	/// Raises the level was loaded event.
	/// </summary>
	/// <param name="level">Level.</param>
	public void OnLevelWasLoaded(int level) 
	{
		// Do we need to show the high scores?
		if(ShowHighScoreUIOnSceneLoad)
		{
			// we dont need to show it a second time
			ShowHighScoreUIOnSceneLoad = false;

			// deactivate the title screen objects and activate the high score object
			TitleScreen.SetActive(false);
			HighScoreUI.SetActive(true);

			TriggerRefreshHighScore();
		}
	}

	/// <summary>
	/// Updates the list of high scores
	/// </summary>
	/// <returns><c>true</c>, if list was updated, <c>false</c> otherwise.</returns>
	/// <param name="name">Name.</param>
	/// <param name="score">Score.</param>
	public static bool UpdateList(string name, int score)
	{
		bool newScore = false;
		
		// Starts at one past the end, which means "no place" if no score qualifies.
		int PosMove = HighScores.Length;

		// loop through the scores and see if this new score is higher then any of the current ones.
		for(int i = 0; i < HighScores.Length; i++)
		{
			// which position does the player get in the high score list
			if(score >= HighScores[i])
			{
				PosMove = i;
				newScore = true;
				// dont need to loop anymore
				break;
			}
		}
		
		// does the player get a new top score
		if(newScore)
		{
			// create a new list for high score names
			List<string> names = new List<string>();
			
			// create a new list for high score numbers
			List<int> scores = new List<int>();
			
			// loop through all the high scores and reset them as we did in the lists
			for(int i = 0; i < HighScores.Length; i++)
			{
				// The table keeps its length: inserting at PosMove shifts later entries down one
				// and drops the last one. Example: inserting 500 into [900, 400, 100] gives [900,
				// 500, 400].
				if(i < PosMove)
				{
					// keep any score before the high score as they stand.
					scores.Add(HighScores[i]);
					names.Add(HighScoreNames[i]);
				}
				else if(i == PosMove)
				{
					// set the new score and the player's name at that position
					scores.Add(score);
					names.Add(name);
				}
				else if(i > PosMove)
				{
					// pass down the other scores
					scores.Add(HighScores[i-1]);
					names.Add(HighScoreNames[i-1]);
				}
			}
			
			HighScores = scores.ToArray();
			HighScoreNames = names.ToArray();

			// save new scores!
			SetScores();
		}
		
		return newScore;
	}


	/// <summary>
	/// Uses the same &gt;= rule as UpdateList, so it agrees with whether UpdateList would insert.
	/// </summary>
	public static bool DidPlayerSetNewHighScore(int score)
	{
		for(int i = 0; i < HighScores.Length; i++)
		{
			// which position does the player get in the high score list
			if(score >= HighScores[i])
			{
				return true;
			}
		}

		return false;
	}

	public static void TriggerSubmitNewHighScorePrompt()
	{
		// Only one prompt exists at a time; an earlier one is destroyed before the new one is
		// made.
		if(CurrentHighScorePrompt != null)
		{
			Destroy(CurrentHighScorePrompt);
		}

		CurrentHighScorePrompt = Instantiate(Resources.Load("Prefabs/HighScorePrompt")) as GameObject;
		// The prompt is parented under an object named "UI_Camera", which must exist in the loaded
		// scene.
		CurrentHighScorePrompt.transform.parent = GameObject.Find("UI_Camera").transform;
		CurrentHighScorePrompt.transform.localScale = Vector3.one;
		CurrentHighScorePrompt.transform.localPosition = Vector3.zero;
		CurrentHighScorePrompt.GetComponent<HighScorePrompt>().TriggerOpenPrompt();
	}



	/// <summary>
	/// The score inserted is GameManager.currentScore, not a value passed in, so it must still hold
	/// the finished game's score.
	/// </summary>
	public static void SubmitNewHighScore(string name)
	{
		// store the new high score
		HighScoreManager.UpdateList(name, GameManager.currentScore);
		
		// NOTE: destorys the high score prompt
		CurrentHighScorePrompt.GetComponent<HighScorePrompt>().TriggerClosePrompt();

		// let this object know that it has been destroided.
		CurrentHighScorePrompt = null;

		// The title scene reads this flag on load to open the high score view instead of the title
		// screen.
		HighScoreManager.ShowHighScoreUIOnSceneLoad = true;


	}

	/// <summary>
	/// Deletes all high scores.
	/// </summary>
	public void DeleteAllHighScores()
	{
		// This wipes every PlayerPrefs key, not just the high score keys, and then rebuilds a
		// fresh table for the current game.
		PlayerPrefs.DeleteAll();
		GetScores();
	}


}
