using UnityEngine;
using System.Collections;

public class LeaderboardManager : MonoBehaviour {
	
	public Transform GridPanel;
	private string LeaderBoardItemPrefab = "Prefabs/ScorePrefab";
	
	/// <summary>
	/// This function should be called from outside this class. To clear out the current list and regenerate it.
	/// </summary>
	public void TriggerRefreshLeaderBoard()
	{
		StartCoroutine(RefreshLeaderBoard());
	}

	/// <summary>
	/// Rebuilds the leaderboard with sample entries.
	/// </summary>
	public IEnumerator RefreshLeaderBoard()
	{
		// first delete all the objects under the grid panel
		if(GridPanel.childCount > 0)
		{
			NGUITools.DestroyChildren(GridPanel);
		}

		// when populating the Grid Panel items. we have 15 scores to go through. so start the position at 155.0f and move it down 40.0f each time.
		Vector3 currentPos = new Vector3(0.0f, 155.0f, 0.0f);

		// number of entries to show
		int numberOfItems = 15;
		// Ranks start at 1, so here the even ranks get the background, the opposite of
		// HighScoreManager, which tests the zero-based index.
		int currentIndex = 1;

		// instantiate all of the score items
		while(currentIndex <= numberOfItems)
		{
			// instantiate the score prefab
			GameObject item = GameObject.Instantiate(Resources.Load(LeaderBoardItemPrefab) as GameObject) as GameObject;
			
			// set the prefab as a child of the scroll panel
			item.transform.parent = GridPanel;
			item.transform.localScale = Vector3.one;
			item.transform.localPosition = currentPos;

			// call the SetValues function on the item to populate the rank, gamer tag and score.
			// The bg should be enabled for all evens and disabled for all odds;
			item.GetComponent<LeaderboardItem>().SetValues(currentIndex, 
			                                               "Test_Name_" + Random.Range(0,1000).ToString(),
			                                               300000 - (currentIndex * 1000),
			                                               (currentIndex % 2 == 0));

			// move down position for the next item
			currentPos.y -= 40.0f;
			
			currentIndex ++;

			// Wait for one frame before allowing the another item to be created. This stops the long wait for the leaderboard to be populated   
			yield return 0;
		}
	}
}
