/*
 * Fills one achievement row by setting the sprite name and pointing the title and description
 * localizers at their terms.
 */
using UnityEngine;

public class AchievementItem : MonoBehaviour 
{
	public UISprite sprite;
	public I2.Loc.Localize Title;
	public I2.Loc.Localize Description;

	public void SetAchivementVals(string spriteName, string title, string description)
	{
		sprite.spriteName = spriteName;
		Title.SetTerm(title, null);
		Description.SetTerm(description, null);
	}
}
