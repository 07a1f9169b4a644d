using UnityEngine;
using System.Collections;

public class AchievementsMananger : MonoBehaviour {
		
	/// <summary>
	/// The enum values must match the array positions below, since the list is walked by index.
	/// </summary>
	enum DragonsLairAchievement
	{
        ACH01_SAVEME = 0,
        ACH02_SECRETACHIEVEMENT = 1,
        ACH03_1983MODE = 2,
        ACH04_DATEWITHDAPHNE = 3,
        ACH05_QUESTCOMPLETE = 4,
        ACH06_FLAWLESS = 5,
        ACH07_SECRETACHIEVEMENT = 6,
        ACH08_LAIRKING = 7,
        ACH09_GOINGDOWN = 8,
        ACH10_GIDDYGONE = 9,
        ACH11_CHOKEDOUT = 10,
        ACH12_EATME = 11
	}

	/// <summary>
	/// Each entry ends in an underscore so that "Title", "Description" or a "0"/"1" completion flag
	/// can be added to form the localization term or sprite name.
	/// </summary>
	public static string[] DragonsLairAchievementList = new string[]
	{
        "ACH01_SAVEME_",
        "ACH02_SECRETACHIEVEMENT_",
        "ACH03_1983MODE_",
        "ACH04_DATEWITHDAPHNE_",
        "ACH05_QUESTCOMPLETE_",
        "ACH06_FLAWLESS_",
        "ACH07_SECRETACHIEVEMENT_",
        "ACH08_LAIRKING_",
        "ACH09_GOINGDOWN_",
        "ACH10_GIDDYGONE_",
        "ACH11_CHOKEDOUT_",
        "ACH12_EATME_"
	};

	enum DragonsLair2Achievement
	{
		ACH01_WARPEDVIEW = 0,
        ACH02_NOVICEHUNTER = 1,
        ACH03_DOUBLENEGATIVE = 2,
        ACH04_CLASSICDIRK = 3,
        ACH05_UNSEENMORDROC = 4,
        ACH06_BUTTERFLIED = 5,
        ACH07_BONUSENDING = 6,
        ACH08_MASTERRESCUER = 7
	}

	public static string[] DragonsLair2AchievementList = new string[]
	{
        "ACH01_WARPEDVIEW_",
        "ACH02_NOVICEHUNTER_",
        "ACH03_DOUBLENEGATIVE_",
        "ACH04_CLASSICDIRK_",
        "ACH05_UNSEENMORDROC_",
        "ACH06_BUTTERFLIED_",
        "ACH07_BONUSENDING_",
        "ACH08_MASTERRESCUER_"
	};

	enum SpaceAceAchievement
	{
		ACH01_REGAINYOURMANHOOD = 0,
        ACH02_JUSTDEX = 1,
        ACH03_GETTHEPOPCORN = 2,
        ACH04_OHCAPTAINMYCAPTAIN = 3,
        ACH05_CALLMEACE = 4,
        ACH06_INFANTILIZED = 5,
        ACH07_GOGOACE = 6,
        ACH08_BORFHUNTER = 7,
        ACH09_TOPGUN = 8,
        ACH10_ROLLERBOOGIE = 9,
        ACH11_DEFEATTHEMASHER = 10,
        ACH12_SPACEBABY = 11,
        ACH13_REQUESTINGPERMISSION = 12
	}
	
	public static string[] SpaceAceAchievementList = new string[]
	{
        "ACH01_REGAINYOURMANHOOD_",
        "ACH02_JUSTDEX_",
        "ACH03_GETTHEPOPCORN_",
        "ACH04_OHCAPTAINMYCAPTAIN_",
        "ACH05_CALLMEACE_",
        "ACH06_INFANTILIZED_",
        "ACH07_GOGOACE_",
        "ACH08_BORFHUNTER_",
        "ACH09_TOPGUN_",
        "ACH10_ROLLERBOOGIE_",
        "ACH11_DEFEATTHEMASHER_",
        "ACH12_SPACEBABY_",
        "ACH13_REQUESTINGPERMISSION_"
	};
	
	public UnityEngine.Transform GridPanel;
	private string AchievementItemPrefab = "Prefabs/AchievementPrefab";

	/// <summary>
	/// This function should be called from outside this class. To clear out the current list and regenerate it.
	/// </summary>
	public void TriggerRefreshAchievements()
	{
		// A refresh still adding items stops, so it adds none after this one's clear.
		StopAllCoroutines();
		StartCoroutine(RefreshAchievements());
	}

	/// <summary>
	/// Rebuilds the achievement list for the current game.
	/// </summary>
	public IEnumerator RefreshAchievements()
	{
		// first delete all the objects under the grid panel
		if(GridPanel.childCount > 0)
		{
			NGUITools.DestroyChildren(GridPanel);
		}

		// when populating the Grid Panel items, start the position at 150.0f and move it down 125.0f each time.
		Vector3 currentPos = new Vector3(0.0f, 150.0f, 0.0f);

		// all games that dont have achievements need to be added.
		string[] currentAchivementList = new string[]{string.Empty};

		// Check if this is Dragon Lair 
		if(Define.CurrentGame == Define.CurrentGameType.DRAGONS_LAIR)
		{
			currentAchivementList = AchievementsMananger.DragonsLairAchievementList;
		}
		else if(Define.CurrentGame == Define.CurrentGameType.DRAGONS_LAIR_2)
		{
			currentAchivementList = AchievementsMananger.DragonsLair2AchievementList;
		}
		else if(Define.CurrentGame == Define.CurrentGameType.SPACE_ACE)
		{
			currentAchivementList = AchievementsMananger.SpaceAceAchievementList;
		}
		
		// instantiate all of the achievement items
		for(int i = 0; i < currentAchivementList.Length; i++)
		{
			// instantiate the achievement prefab
			GameObject item = GameObject.Instantiate(Resources.Load(AchievementItemPrefab) as GameObject) as GameObject;
			
			// set the prefab as a child of the scroll panel
			item.transform.parent = GridPanel;
			item.transform.localScale = Vector3.one;
			item.transform.localPosition = currentPos;
			
			// call the SetAchivementVals function on the item to populate the sprite, title and description.
			item.GetComponent<AchievementItem>().SetAchivementVals(currentAchivementList[i] + AchievementsMananger.HasCompletedAchievement(i),
			                                                       Localization.Get(currentAchivementList[i]+"Title"),
			                                                       Localization.Get(currentAchivementList[i]+"Description"));
			
			
			// move down position for the next item
			currentPos.y -= 125.0f;
			
			// Wait for one frame before allowing the another item to be created. This stops the long wait for the list to be populated   
			yield return 0;
		}
	}

	/// <summary>
	/// Want to know if the current player has completed that achievement.
	/// </summary>
	/// <returns>"1" if yes, and "0" if not</returns>
	public static string HasCompletedAchievement(int index)
	{
		bool completed = false;

		// Each game keeps its own record in PlayerPrefs, written by CompletedAchievement.
		if(Define.CurrentGame == Define.CurrentGameType.DRAGONS_LAIR)
		{
			completed = PlayerPrefsX.GetBool(Define.CurrentGame.ToString() + "_" + DragonsLairAchievementList[index]);
		}
		else if(Define.CurrentGame == Define.CurrentGameType.DRAGONS_LAIR_2)
		{
			completed = PlayerPrefsX.GetBool(Define.CurrentGame.ToString() + "_" + DragonsLair2AchievementList[index]);
		}
		else if(Define.CurrentGame == Define.CurrentGameType.SPACE_ACE)
		{
			completed = PlayerPrefsX.GetBool(Define.CurrentGame.ToString() + "_" + SpaceAceAchievementList[index]);
		}
		
		return completed ? "1" : "0";
	}

	public static void CompletedAchievement(int index)
	{
		if(Define.CurrentGame == Define.CurrentGameType.DRAGONS_LAIR)
		{
			PlayerPrefsX.SetBool(Define.CurrentGame.ToString() + "_" + DragonsLairAchievementList[index], true);
		}
		else if(Define.CurrentGame == Define.CurrentGameType.DRAGONS_LAIR_2)
		{
			PlayerPrefsX.SetBool(Define.CurrentGame.ToString() + "_" + DragonsLair2AchievementList[index], true);
		}
		else if(Define.CurrentGame == Define.CurrentGameType.SPACE_ACE)
		{
			PlayerPrefsX.SetBool(Define.CurrentGame.ToString() + "_" + SpaceAceAchievementList[index], true);
		}
	}
}
