/*
 * Plays a video clip through the MediaPlayerCtrl on videoPanelMobile and decides what happens when
 * it ends. InitVideo fills in missing component references, builds the clip path and configures
 * the player, and loads the clip at once when PreLoadStream is set. PlayVideoClip loads the clip
 * first if that has not happened yet; otherwise it starts playback. While playback has started and
 * is not force-paused, Update polls the player each frame. It either pauses at the end or calls
 * OnFinishedPlayingVideoClip, which the player can also call through OnEnd.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

[RequireComponent(typeof(UITexture))]
[RequireComponent(typeof(AudioSource))]
public class GeneralPlayVideoClip : MonoBehaviour 
{
	
	
	
	public enum LoadingProcess
	{
		StreamFromFile,
		File,	
		Web,
		Resource,
	};
	
	public string url = string.Empty;
	public string MP4_Path = string.Empty;
	/// <summary>
	/// Used as the duration of both the fade-in and the fade-out.
	/// </summary>
	public float FadeOutDur = 1f;
	public float FadeOutOffset = .35f;
	
	/// <summary>
	/// When set, InitVideo loads the clip immediately, so a later PlayVideoClip goes straight to
	/// playback.
	/// </summary>
	public bool PreLoadStream = true;
	
	public UITexture _texture;
	public AudioSource audio;
	
	public bool DoFadeOut;
	public bool DoFadeIn;
	
	Renderer renderer;
	
	public bool playOnStart = false;
	public bool loop = false;
	
	public LoadingProcess loadProcess = LoadingProcess.StreamFromFile;
	
	/// <summary>
	/// Set by LoadVideoFromFile once Load has been requested; while false, PlayVideoClip loads
	/// before playing.
	/// </summary>
	private bool streamReady = false;
	/// <summary>
	/// Set by PlayClip; Update only polls the player while it is true, and clears it after running
	/// the finish handler.
	/// </summary>
	private bool StartedPlaying;

	public GameObject videoPanel;
	
	public bool NeedsToReload;

	public static bool useSDCardPath = true;
	
	public GameObject videoPanelMobile;
	
	public bool pauseOnComplete;
	
	/// <summary>
	/// Executed in list order, but only for clips that are neither killed on finish nor death
	/// clips.
	/// </summary>
	public List<EventDelegate> onFinishedPlayingVideoClip = new List<EventDelegate>();

	/// <summary>
	/// Both fields are set together by SetupNextScene; without it, finishing never builds a next
	/// scene.
	/// </summary>
	private bool RespawnToSceneWhenClipFinishes;
	private string NextScene;
	public bool isDeathClip;
	
	public bool isRespawnScene;
	
	
	private MediaPlayerCtrl MobileVideo;
	[HideInInspector]
	public bool flip;
	private bool PlayedTheClip;
	
	public float elapsed_time;

	
	public bool GameOverClip;
		
	public const float pauseOffset = .25f;
	public const float GameOverPauseOffset = .25f;
	
	public bool TriggerOnFinishwhenPaused;
	
	[HideInInspector]
	public bool ForcePaused;
	
	public bool KillWhenDonePlaying;
	
	/// <summary>
	/// Set by both the pause-on-complete path and the finish handler; nothing shown here resets it.
	/// </summary>
	public bool HasFinishedPlaying;

	bool beingDestroyed;
	
	// Mono
	public void Start()
	{
		InitVideo();
	}
	
	// Public
	public void InitVideo()
	{
		
		if(_texture == null)
		{
			_texture = gameObject.GetComponent<UITexture>();
		}
		
		if(audio == null)
		{
			audio = gameObject.GetComponent<AudioSource>();
		}
		
		if(!Define.DoingFromStreamedAssetsFolder)
		{
			GUI_Debugger.PrintScreenNoExtraData("==== Found File: " + File.Exists(Define.androidDataPath + "/" + MP4_Path).ToString()+ " ====");
			MP4_Path = "file://" + Define.androidDataPath + "/" + MP4_Path;
		}
		else
		{
			GUI_Debugger.PrintScreen("Play Video: " + MP4_Path);
		}
			
		
		renderer = videoPanelMobile.GetComponent<Renderer>();
		
		// Starts fully transparent when fading in, so the fade rises from alpha 0 to visible.
		renderer.material.SetFloat("_Alpha",DoFadeIn ? 0f : 1f);
		
		MobileVideo = videoPanelMobile.GetComponent<MediaPlayerCtrl>();
		MobileVideo.m_strFileName = MP4_Path;
		MobileVideo.m_bAutoPlay = playOnStart;
		MobileVideo.m_bLoop = loop;
		// Lets the player itself report the end of the clip, in addition to the checks in Update.
		MobileVideo.OnEnd = OnFinishedPlayingVideoClip;
		MobileVideo.flip = this.flip;
		if(PreLoadStream)
			LoadStream();
	}
	
	
	public void ClearVideo()
	{
		_texture.mainTexture = null;
		audio.clip = null;
		MobileVideo.UnLoad();
	}
	
	// Mono
	public void OnDestroy()
	{
		ClearVideo();
	}
	
	public void OnApplicationQuit()
	{
		ClearVideo();
	}
	
	
	public void Update()
	{
		if(StartedPlaying && !ForcePaused)
		{
			// With pauseOnComplete set, the clip is paused and marked finished once it ends, and the
			// finish callbacks are not run from here; PauseVideo clears the flag when
			// TriggerOnFinishwhenPaused is set.
			if(pauseOnComplete)
			{
				PauseWhenCompeleted();
			}
			else
			{
				if(!Playing())
				{
					OnFinishedPlayingVideoClip();
					StartedPlaying = false;
				}
			}
		}
		
	}
	
	// Public
	public bool LoadStream(bool playWhenDone = false)
	{
		GUI_Debugger.PrintScreenNoExtraData("Loading Stream");
		LoadVideoFromFile(playWhenDone);
		// Always returns false, even when the load also starts playback.
		return false;
	}
	
	
	public void LoadVideoFromFile(bool playWhenDone = false)
	{
		// Stops and unloads any previous clip before loading the new path.
		MobileVideo.Stop();
		MobileVideo.UnLoad();
		MobileVideo.Load(MP4_Path);
		
		
		streamReady = true;
		// Playback starts here if the caller asked for it or playOnStart is set.
		if(playWhenDone || playOnStart)
			PlayClip();
	}
	
	bool PlayClip()
	{
		StartedPlaying = true;
		
		_texture.enabled = true;
		
		if(DoFadeIn)
			TriggerFadeIn();
		
		videoPanelMobile.SetActive(true);
		
		MobileVideo.Play(0);
		
		GUI_Debugger.PrintScreen("PLAYING THE FILE: " + MP4_Path);
		
		return true;
	}
	
	public bool PlayVideoClip()
	{
		System.GC.Collect();
		
		if(!streamReady)
			PlayedTheClip = LoadStream(_texture.enabled = true);
		else
			PlayedTheClip = PlayClip();
		
		return PlayedTheClip;
	}
	
	public float GetClipDuration()
	{
		return MobileVideo.GetDuration();
	}
	
	public void JumpVideo(int position)
	{
		MobileVideo.SeekTo(position);
	}
	
	public void PauseWhenCompeleted()
	{
		// Acts only once the player reports END; any other state leaves the clip running.
		if(MobileVideo.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.END)
		{
			HasFinishedPlaying = true;
			PauseVideo();
		}
	}
	
	public void PauseVideo()
	{
		// Hides the panel before pausing, so the last frame is not left on screen.
		videoPanelMobile.SetActive(false);
		MobileVideo.Pause();
		
		if(TriggerOnFinishwhenPaused)
		{
			pauseOnComplete = false;
		}
	}
	
	public void ForcePauseVideo()
	{
		MobileVideo.Pause();
		ForcePaused = true;
	}
	
	public void ForceUnPauseVideo()
	{
		MobileVideo.Play(0);

		ForcePaused = false;
	}
	
	/// <summary>
	/// Any state other than STOPPED counts as playing, including END. Update's non-pausing path
	/// therefore fires only after the player reports STOPPED.
	/// </summary>
	public bool Playing()
	{
		return MobileVideo.GetCurrentState() != MediaPlayerCtrl.MEDIAPLAYER_STATE.STOPPED;
	}
	
	public void TriggerFadeIn(){
		// On PC the UITexture is faded; on other platforms, the renderer taken from
		// videoPanelMobile in InitVideo.
		if(Define.IsPlatformPC())
			FadeManager.TriggerFadeIn(gameObject,_texture,FadeOutDur);
		else
			FadeManager.TriggerFadeIn(gameObject,renderer,FadeOutDur);
	}
	
	public void TriggerFadeOut(){
		if(Define.IsPlatformPC())
			FadeManager.TriggerFadeOut(gameObject,_texture,FadeOutDur);
		else
			FadeManager.TriggerFadeOut(gameObject,renderer,FadeOutDur);

	}
	
	public void SetupNextScene(string _scene)
	{
		NextScene = _scene;
		RespawnToSceneWhenClipFinishes = true;
	}
	
	
	/// <summary>
	/// Checked in priority order: KillWhenDonePlaying, then isDeathClip, then listeners followed by
	/// an optional next scene.
	/// </summary>
	public void OnFinishedPlayingVideoClip()
	{
		HasFinishedPlaying = true;
		
		if(KillWhenDonePlaying)
		{
			Destroy(gameObject);
		}
		else
		{
			if(isDeathClip)
			{
				// Clears the game-over flag before the game-over scene is loaded.
				GameManager.DoingGameOver = false;
				Application.LoadLevel(GameManager.instance.GameOverScene);
				Destroy(this.gameObject);
			}
			else
			{

				for(int i = 0; i < onFinishedPlayingVideoClip.Count; i ++){
					onFinishedPlayingVideoClip[i].Execute();
				}
				
				if(RespawnToSceneWhenClipFinishes) {


					if(isRespawnScene) {
						// A scene root missing from FlippedScenes is treated as not flipped.
						string sceneNum = VideoImporter.GetSceneRoot(NextScene);
						VideoImporter.CreateNextScene(NextScene,false, GameManager.FlippedScenes.ContainsKey(sceneNum) ? GameManager.FlippedScenes[sceneNum] : false);
					} else {
						if(Define.CurrentGame == Define.CurrentGameType.DRAGONS_LAIR) {
							// DRAGONS_LAIR follows the scene it was given only in Arcade mode with an XML
							// scene list; otherwise the arcade sequence picks the next scene.
							VideoImporter.CreateNextScene(((GameManager.CurrentGameMode == GameManager.GameMode.Arcade) && VideoImporter.DoingXMLSceneList) ? NextScene : GameManager.GetNextArcadeScene(),false, false);	
						} else if(Define.CurrentGame == Define.CurrentGameType.DRAGONS_LAIR_2) {
							string sceneNum = VideoImporter.GetSceneRoot(NextScene);
							// Scene root "4" is never flipped, whatever FlippedScenes says.
							bool flipped = sceneNum != "4" && GameManager.FlippedScenes.ContainsKey(sceneNum) ? GameManager.FlippedScenes[sceneNum] : false;
							// A flipped scene is loaded under its name with a leading "1", added only
							// when it is not already there.
							VideoImporter.CreateNextScene(flipped && !NextScene.StartsWith("1") ? "1" + NextScene : NextScene,false, flipped);
						}else if(Define.CurrentGame == Define.CurrentGameType.SPACE_ACE) {
							VideoImporter.CreateNextScene(NextScene,false, false);
						}
					}

					// Only reached when a next scene was set; otherwise the object stays alive
					// after its listeners run.
					Destroy(this.gameObject);
				}
			}
		}
	}
	
	public IEnumerator WaitingToBeDestroyed()
	{
		// The flag makes this coroutine call Destroy only once; later runs just yield a single
		// frame.
		if(!beingDestroyed){
			beingDestroyed = true;
			Destroy(this.gameObject);
			yield return 0;
		}
		else
		{
			yield return 0;
		}
	}
	
	
}
