/*
 * Shows one score row. The rank and score get thousands separators, and the row has an optional
 * background stripe and a yellow or white highlight.
 */
using UnityEngine;

public class LeaderboardItem : MonoBehaviour 
{
	public UILabel Rank;
	public UILabel GamerTag;
	public UILabel Score;
	public UISprite bg;

	public void SetValues(int r, string name, int score, bool showingBG)
	{
		// For example, 12345 shows as 12,345.
		Rank.text = r.ToString("#,##0");
		GamerTag.text = name;
		Score.text = score.ToString("#,##0");

		bg.enabled = showingBG;
	}

	public void SetSelected()
	{
		Rank.color = Color.yellow;
		GamerTag.color = Color.yellow;
		Score.color = Color.yellow;
	}

	public void DeSelecte()
	{
		Rank.color = Color.white;
		GamerTag.color = Color.white;
		Score.color = Color.white;
	}
}
