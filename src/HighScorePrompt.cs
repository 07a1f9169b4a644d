/*
 * A high-score name prompt that survives scene loads. It fades and slides in from startpos to
 * endpos over one second, passes the typed name to HighScoreManager, then fades back out and
 * destroys itself. fadingIn and fadingOut block submission while either animation runs.
 */
using UnityEngine;
using System.Collections;

public class HighScorePrompt : MonoBehaviour 
{
	public UILabel userName;
	public UIPanel panel;
	public UITexture texture;
	public string texturePath;

	public bool fadingIn;
	public bool fadingOut;

	public Vector3 endpos = new Vector3(0.0f,0.0f,0.0f);
	public Vector3 startpos = new Vector3(0.0f, -100.0f, 0.0f);

	public void Start()
	{
		DontDestroyOnLoad(transform.gameObject);
		texture.mainTexture = Resources.Load(texturePath) as Texture;
	}

	public void TriggerOpenPrompt()
	{
		StartCoroutine(OpenPromptAnimation());
	}

	public IEnumerator OpenPromptAnimation()
	{
		float t = 0.0f;
		float dur = 1.0f;
		fadingIn = true;

		while(t < 1.0f)
		{
			t += Time.deltaTime / dur;
			
			// Clamping makes the last frame land exactly on endpos at full alpha.
			t = Mathf.Min(1.0f, t);
			
			panel.alpha = Mathf.SmoothStep(0.0f, 1.0f, t);			
			transform.localPosition = Vector3.Lerp(startpos, endpos, t);

			yield return 0;
		}
		
		panel.alpha = 1.0f;
		fadingIn = false;
	}

	public void SubmitUserName()
	{
		// This ignores a submit during an animation, so a submit while closing cannot store the
		// score again.
		if(!fadingIn && !fadingOut)
		{
			HighScoreManager.SubmitNewHighScore(userName.text);
		}
	}

	public void TriggerClosePrompt()
	{
		StartCoroutine(ClosePromptAnimation());
	}

	public IEnumerator ClosePromptAnimation()
	{		
		float t = 0.0f;
		float dur = 1.0f;
		fadingOut = true;

		while(t < 1.0f)
		{
			t += Time.deltaTime / dur;

			t = Mathf.Min(1.0f, t);

			panel.alpha = Mathf.SmoothStep(1.0f, 0.0f, t);			
			transform.localPosition = Vector3.Lerp(endpos, startpos, t);

			yield return 0;
		}

		panel.alpha = 0.0f;
		fadingOut = false;

		// When the game was completed, this resets game values and loads the completion scene
		// before the prompt is destroyed.
		if(HighScoreManager.PlayerCompletedGame)
		{
			HighScoreManager.PlayerCompletedGame = false;
			GameManager.ResetGameManagerValues();
			Application.LoadLevel(VideoImporter.instance.GameCompleteScene);
		}

		Destroy(this.gameObject);
	}	
}
