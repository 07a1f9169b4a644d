/*
 * Runs one interactive video scene. It counts the seconds since the scene started and compares
 * them with each action's start and end times in clipData. It reads keyboard and joystick input
 * and turns each press or timeout into a score, a move to the next action, a death scene, or a
 * jump to another scene through VideoImporter. Start registers the controller with GameManager and
 * skips actions not meant for the chosen difficulty, Update drives the work each frame,
 * TriggerAction decides each outcome, SetupNextActionFrame picks the next playable action, and
 * TriggerNextClip chooses the next scene by game type. Once a new scene or death starts,
 * WaitingToBeDestroyed sets beingDestroyed and destroys the object, and the guarded methods then
 * return early. In the test-scene mode, input and timeouts go to separate methods that send deaths
 * to VideoQuestXMLMaker.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// Unity adds a GeneralPlayVideoClip to the object whenever this component is added, so the
/// GetComponent lookups in Reset and Start always find one.
/// </summary>
[RequireComponent(typeof(GeneralPlayVideoClip))]
public class VideoController : MonoBehaviour {

	/// <summary>
	/// Static switch shared by every instance; when true, PlayDeathScene prints the object's name
	/// before it picks a death clip.
	/// </summary>
	public static bool DoingDebug = false;

	/// <summary>
	/// Video clip component on this same object, filled by Reset in the editor or by Start if still
	/// unassigned; its name is stored as the original scene when an alternate path is taken.
	/// </summary>
	public GeneralPlayVideoClip clip;

	/// <summary>
	/// Timing data for this scene: the ordered action list with windows, keys, flags and target
	/// scenes, plus the clip's name, duration and main death clip. Most methods index actions with
	/// currentActionIndex, so the list must not be empty when they run.
	/// </summary>
	public VideoImporter.SceneData clipData;

	/// <summary>
	/// Index into clipData.actions of the action being judged. Only SetupNextActionFrame changes
	/// it, and only forward; if no later action qualifies, it stays where it is.
	/// </summary>
	public int currentActionIndex;

	public bool failed;

	/// <summary>
	/// True while timePassed lies inside the current action's window, counting both ends; the
	/// feedback methods read it to decide what to light up.
	/// </summary>
	public bool currentActionActive;

	// player feedback arrows
	public GameObject UpFeedback, DownFeedback, LeftFeedback, RightFeedback;
	/// <summary>
	/// Attack arrow object; in cabinet mode it is the only arrow that MobileFeedback can show.
	/// </summary>
	public GameObject AttackFeedback;
	/// <summary>
	/// Shown for actions whose displayMoves include ANY.
	/// </summary>
	public GameObject AnyFeedback;

	/// <summary>
	/// Sprites that HighlightAction switches between yellow and Define.InactiveColor.
	/// </summary>
	public UISprite UpFeedbackSprite, DownFeedbackSprite, LeftFeedbackSprite, RightFeedbackSprite;

	public UISprite AttackFeedbackSprite;


	public UISprite AnyFeedbackSprite;


	/// <summary>
	/// Set when no further action is left to judge; Update then stops reading input and waits for
	/// the end of the clip to move on.
	/// </summary>
	bool CompletedAllActions;

	[HideInInspector]
	public float timePassed;

	public bool isDeathClip;

	/// <summary>
	/// When true, reaching the end of the clip after the last action does not start another scene.
	/// </summary>
	public bool isDyingVideo;

	/// <summary>
	/// Set at the very start of WaitingToBeDestroyed. Unity removes a destroyed object only later,
	/// so this flag is what stops Update, TriggerAction and the other guarded methods from starting
	/// a second scene or death in the meantime.
	/// </summary>
	bool beingDestroyed;


	/// <summary>
	/// Read only by the manual timing-list test; when it is set after an action's window ends, the
	/// test advances instead of playing a death.
	/// </summary>
	bool passedCurrentFrame;

	/// <summary>
	/// Unity calls Reset in the editor when the component is added or reset, which links clip to
	/// the sibling component without manual wiring.
	/// </summary>
	public void Reset() {
		if(this.gameObject.GetComponent<GeneralPlayVideoClip>() != null) {
			clip = this.gameObject.GetComponent<GeneralPlayVideoClip>();
		}
	}

	// Use this for initialization
	public void Start () {
		if (clip == null) {
			clip = this.gameObject.GetComponent<GeneralPlayVideoClip>();

		}
		// Publishes this object and controller as the current ones in GameManager statics, so
		// other code can reach the scene being played.
		GameManager.CurrentVideoClip = this.gameObject;
		GameManager.ActiveVideoController = this;
		SetupBtnsForCabinet();
		MobileFeedback();
		// The Count check guards an empty list. The inner condition is true only when the starting
		// action is not ALL and does not match the level: ACE, CADET or CAPTAIN for the same
		// level, NO_CADET under ACE or CAPTAIN, NO_CAPTAIN under CADET or ACE, NO_ACE under
		// CAPTAIN or CADET. Example: a CADET action while playing ACE passes every clause, so
		// SetupNextActionFrame searches from the following index.
		if(clipData.actions.Count > currentActionIndex) {
			if(clipData.actions[currentActionIndex].difficulty != Define.ActionDifficulty.ALL &&
			(clipData.actions[currentActionIndex].difficulty != Define.ActionDifficulty.ACE || GameManager.CurrentDiffculty != GameManager.Diffculty.ACE) && 
			(clipData.actions[currentActionIndex].difficulty != Define.ActionDifficulty.CADET || GameManager.CurrentDiffculty != GameManager.Diffculty.CADET) && 
			(clipData.actions[currentActionIndex].difficulty != Define.ActionDifficulty.CAPTAIN || GameManager.CurrentDiffculty != GameManager.Diffculty.CAPTAIN) && 
			(clipData.actions[currentActionIndex].difficulty != Define.ActionDifficulty.NO_CADET || GameManager.CurrentDiffculty != GameManager.Diffculty.ACE && GameManager.CurrentDiffculty != GameManager.Diffculty.CAPTAIN) && 
			(clipData.actions[currentActionIndex].difficulty != Define.ActionDifficulty.NO_CAPTAIN || GameManager.CurrentDiffculty != GameManager.Diffculty.CADET && GameManager.CurrentDiffculty != GameManager.Diffculty.ACE) && 
			(clipData.actions[currentActionIndex].difficulty != Define.ActionDifficulty.NO_ACE || GameManager.CurrentDiffculty != GameManager.Diffculty.CAPTAIN && GameManager.CurrentDiffculty != GameManager.Diffculty.CADET)) {
				SetupNextActionFrame();
			}
		}
	}
	
	// Update is called once per frame
	public void Update () {
		// Nothing runs once destruction has been requested, because the object remains until the
		// end of the frame.
		if(beingDestroyed) {
			return;
		}
		// Outside the timing-list scene an open exit screen pauses play; returning before the time
		// step keeps timePassed and every action window frozen.
		if (Application.loadedLevelName != "Build_TimingListScene" && GameManager.ExitScreen.activeInHierarchy) {
			return;
		}
		timePassed += Time.deltaTime;
		// Actions are judged only while some remain and the current one is not flagged respawn; an
		// empty list, finished actions or a respawn action all fall to the clip-end branch below.
		if (!CompletedAllActions && clipData.actions.Count > 0 &&!clipData.actions[currentActionIndex].flags.Contains("respawn")) {
			currentActionActive = clipData.actions[currentActionIndex].startFrame <= timePassed && timePassed <= clipData.actions[currentActionIndex].endFrame;
			// Feedback is refreshed before input is read, so it matches the window just computed.
			UpdateFeedback();
			// GetKey and GetAxis report a held state, so a direction kept down calls its handler
			// on every frame it is down.
			if (Input.GetKey(KeyCode.UpArrow) || Input.GetAxis("Vertical") > 0) {
				OnUp();
			}
			if (Input.GetKey(KeyCode.DownArrow) || Input.GetAxis("Vertical") < 0) {
				OnDown();
			}
			if (Input.GetKey(KeyCode.LeftArrow) || Input.GetAxis("Horizontal") < 0) {
				OnLeft();
			}
			if (Input.GetKey(KeyCode.RightArrow) || Input.GetAxis("Horizontal") > 0) {
				OnRight();
			}
			// Space is read as held like the arrows, while JoystickButton0 uses GetKeyDown and
			// fires once per press.
			if (Input.GetKey(KeyCode.Space) || Input.GetKeyDown (KeyCode.JoystickButton0)) {

				OnAttack();

			}
			// Joystick button 7 counts as an attack press here. Escape is left to the exit screen.
			if (Input.GetKeyDown (KeyCode.JoystickButton7)) {
				OnAttack();
			}

			// The timing-list test handles timeouts its own way; in a game clip, a missed window
			// becomes a NONE action.
			if (VideoQuestXMLMaker.DoingXMLTestScene) {
				UpdateBuildTimingListTestScene();
			} else {
				UpdateGameClip();
			}
		} else { // update feedback

			currentActionActive = false;
			UpdateFeedback();
			// Example: with clipDuration 10, the move happens on the first frame where timePassed
			// reaches 9.95, so the 0.05 margin leaves just before the clip's last moment.
			float durationOfSceneLeft = clipData.clipDuration;
			if (timePassed + 0.05f >= durationOfSceneLeft && !isDyingVideo) {
				// The clip named 2401 plays its death scene and is destroyed instead of moving on
				// like other clips.
				if (clipData.name != "2401") {
					TriggerNextClip();
				} else {
					PlayDeathScene();
					StartCoroutine(WaitingToBeDestroyed());
				}
			}
		}

	}

	/// <summary>
	/// Runs every game frame; once the window has passed and the action is still current, it is
	/// judged as a NONE press, which TriggerAction turns into a pass or a death.
	/// </summary>
	public void UpdateGameClip() {
		if(timePassed > clipData.actions[currentActionIndex].endFrame) {
			// if the player didn't do anything
			TriggerAction(Define.ActionKeyType.NONE);
		}
	}

	/// <summary>
	/// Non-optional actions always award their score. Optional ones award it only when the key is
	/// one of correctKeys, so an optional action passed by any other key, or by NONE, earns
	/// nothing.
	/// </summary>
	public void UpdateScore(bool _isOptionalClip, Define.ActionKeyType _action) {
		// Check if it was an optional clip and that they choose the right path
		if (!_isOptionalClip) {
			GameManager.IncreaseScore(clipData.actions[currentActionIndex].score);
		} else if (clipData.actions[currentActionIndex].correctKeys.Contains(_action)) {
			GameManager.IncreaseScore(clipData.actions[currentActionIndex].score);
		}
	}

	/// <summary>
	/// Each of the five handlers forwards its key to TriggerAction; Update calls them from keyboard
	/// and joystick input.
	/// </summary>
	public void OnUp() {
		TriggerAction(Define.ActionKeyType.UP);

	}

	public void OnDown() {
		TriggerAction(Define.ActionKeyType.DOWN);

	}

	public void OnLeft() {
		TriggerAction(Define.ActionKeyType.LEFT);

	}

	public void OnRight() {
		TriggerAction(Define.ActionKeyType.RIGHT);

	}

	public void OnAttack() {
		TriggerAction(Define.ActionKeyType.ATTACK);

	}

	/// <summary>
	/// Judges one input against the current action and starts the result. After the guards it
	/// checks the window, then tries the branches in a fixed order: Space Ace alternate keys,
	/// AutoKill, alternate scene in other games, gotoNextScene, a correct or accepted key, a
	/// Dragon's Lair 2 pickup key, a death key, and last a generic death. Input outside the window
	/// only beeps.
	/// </summary>
	public void TriggerAction(Define.ActionKeyType _action) {

		if(beingDestroyed) {
			return;
		}
		// if doing xml settings rather than trigger certain actions
		if (VideoQuestXMLMaker.DoingXMLTestScene) {
			TriggerActionDebugSettings(_action);
			return;
		}
		// safety check
		if(clipData.actions.Count == 0) {
			GUI_Debugger.PrintScreenNoExtraData("There was no clip data found for " + this.gameObject.name);
			return;
		}
		// Every branch below tests correctKeys, so an action without any is reported and left
		// alone.
		if(clipData.actions[currentActionIndex].correctKeys.Count == 0) {
			GUI_Debugger.PrintScreenNoExtraData("No correct keys have been setup for this action " + this.gameObject.name);
			return;
		}

		// check if this is the right action to do at the right time
		bool rightTime = clipData.actions[currentActionIndex].startFrame <= timePassed && timePassed <= clipData.actions[currentActionIndex].endFrame;

		// if the player didn't do anything
		if (_action == Define.ActionKeyType.NONE) {
			// currently Space ace needs the ability to fail a scene without doing something
			if (Define.CurrentGame == Define.CurrentGameType.SPACE_ACE && clipData.actions[currentActionIndex].GoToSceneOnMiss != "NO_CLIP" ) {
				// The reverse flag is set before the miss scene is created; while it stays set,
				// SetupNextActionFrame skips non-ALL actions marked ignoreOnReverse, and Space
				// Ace's TriggerNextClip clears it again.
				if (clipData.actions[currentActionIndex].ignoreOnReverse) {
					VideoImporter.playingReverse = true;
				}
				VideoImporter.CreateNextScene(clipData.actions[currentActionIndex].GoToSceneOnMiss);
				StartCoroutine(WaitingToBeDestroyed());
				return;
			}
			// A timeout counts as on time only once the window's end is reached, which is always
			// true when UpdateGameClip sends it. For an action with no special flags, NONE passes
			// only if it is in correctKeys, the action accepts ANY or is optional, or autoplay is
			// on; the pickup and death-key branches exclude NONE, so otherwise it reaches the
			// generic death.
			rightTime = timePassed >= clipData.actions[currentActionIndex].endFrame;
		}

		// if player didn't trigger a respawn (in scenes with respawns)
		if (rightTime && !clipData.actions[currentActionIndex].flags.Contains("respawn")) {

			bool anyKeyCorrect = clipData.actions[currentActionIndex].correctKeys.Contains(Define.ActionKeyType.ANY);
			bool optionalClip = clipData.actions[currentActionIndex].flags.Contains("optional");
			bool skipScene = clipData.actions[currentActionIndex].flags.Contains("gotoNextScene");
			bool autoKillScene = clipData.actions[currentActionIndex].flags.Contains("AutoKill");
			bool altScene = clipData.actions[currentActionIndex].flags.Contains("AltScene");

			// Space Ace alternate path: a key in altSceneKeys, NONE included, scores and jumps
			// straight to GoToSceneOnComplete, skipping any later actions in this clip.
			if (Define.CurrentGame == Define.CurrentGameType.SPACE_ACE && altScene && clipData.actions[currentActionIndex].altSceneKeys.Contains(_action)) {
				// should the sound effect go off
				if (_action != Define.ActionKeyType.NONE) {
					GameManager.TriggerGoodMoveBeep();
				}
				UpdateScore(optionalClip, _action);
				VideoImporter.CreateNextScene(clipData.actions[currentActionIndex].GoToSceneOnComplete);
				StartCoroutine(WaitingToBeDestroyed());
				return;

			} else if (autoKillScene) {
				// AutoKill kills on any input inside the window, a timeout included; the action's
				// own death clip takes priority over the scene's mainDeath, and no beep plays.
				string deathSceneName = clipData.actions[currentActionIndex].deathClip != "NO_CLIP" ? clipData.actions[currentActionIndex].deathClip : clipData.mainDeath;
				AddSceneToRedoList();
				VideoImporter.PlayDeathScene(deathSceneName, clipData.actions[currentActionIndex].GoToSceneOnDeath);
				StartCoroutine(WaitingToBeDestroyed());

			} else if (altScene && Define.CurrentGame != Define.CurrentGameType.SPACE_ACE) {

				// A correct key or autoplay takes the alternate scene. The current clip's name is
				// kept in OriginalSceneForAlt so a later Dragon's Lair arcade failure adds this
				// scene to the redo list, not the alternate one.
				if (clipData.actions[currentActionIndex].correctKeys.Contains(_action) || GameManager.DoingAutoPlay) {

					// should the sound effect go off
					if (_action != Define.ActionKeyType.NONE) {
						GameManager.TriggerGoodMoveBeep();
					}

					GameManager.OriginalSceneForAlt = this.clip.name;
					GameManager.Doing_AltScene = true;


					UpdateScore(optionalClip, _action);
					VideoImporter.CreateNextScene(clipData.actions[currentActionIndex].GoToSceneOnComplete);
					StartCoroutine(WaitingToBeDestroyed());
				} else {
					// should the sound effect go off
					if (_action != Define.ActionKeyType.NONE) {
						GameManager.TriggerBadMoveBeep();
					}
					// A wrong key here is not fatal: the action is dropped and the next one is
					// searched for, or the clip ends if none is left.
					SetupNextActionFrame();
				}

				
			} else if (skipScene) {
				if (clipData.actions[currentActionIndex].correctKeys.Contains(_action) || GameManager.DoingAutoPlay) {

					// should the sound effect go off
					if (_action != Define.ActionKeyType.NONE) {
						GameManager.TriggerGoodMoveBeep();
					}

					// Stores the action's deathClip in SkipSceneVideoClip and sets DoingSkipScene
					// before the normal move on; TriggerNextClip then also adds this action's
					// score.
					GameManager.DoingSkipScene = true;
					GameManager.SkipSceneVideoClip = clipData.actions[currentActionIndex].deathClip;
					TriggerNextClip();



				} else {
					// should the sound effect go off
					if (_action != Define.ActionKeyType.NONE) {
						GameManager.TriggerBadMoveBeep();
					}
					SetupNextActionFrame();
				}

			} else if (clipData.actions[currentActionIndex].correctKeys.Contains(_action) || anyKeyCorrect || optionalClip  || GameManager.DoingAutoPlay) {

				// should the sound effect go off
				if (_action != Define.ActionKeyType.NONE) {
					GameManager.TriggerGoodMoveBeep();
				}

				// if this is the last action of a scene
				if (currentActionIndex + 1 >= clipData.actions.Count) {
					if (!VideoQuestXMLMaker.DoingXMLTestScene) {
						GoToNextClip();
					} 
				} else if (VideoQuestXMLMaker.DoingXMLTestScene) {
					SetupNextActionFrame();
				} else {

					UpdateScore(optionalClip, _action);

					// SetupNextActionFrame runs before the reads below, so GameOverClip and
					// checkpt come from the action just selected; if no later action was left, the
					// index is unchanged and they come from this one.
					SetupNextActionFrame();
					if (clipData.actions[currentActionIndex].GameOverClip != "NO_CLIP") {
						GameManager.GameOverVideoClip = clipData.actions[currentActionIndex].GameOverClip;
					}

					// checkpt is copied unconditionally, while GameOverVideoClip keeps its old
					// value unless the action names one.
					GameManager.CheckPtScene = clipData.actions[currentActionIndex].checkpt;


				}
			} else if (Define.CurrentGame == Define.CurrentGameType.DRAGONS_LAIR_2 && clipData.actions[currentActionIndex].pickupKeys.Contains(_action) && _action != Define.ActionKeyType.NONE) {

				// should the sound effect go off
				if (_action != Define.ActionKeyType.NONE) {
					GameManager.TriggerGoodMoveBeep();
				}

				// Dragon's Lair 2 pickup: a real key in pickupKeys records the item and plays
				// PickupClip through VideoImporter with GoToSceneOnPickup; NONE can never take
				// this path.
				GameManager.PickUpItem(clipData.actions[currentActionIndex].pickupType);

				string pickupSceneName = clipData.actions[currentActionIndex].PickupClip;
				VideoImporter.PlayPickupScene(pickupSceneName, clipData.actions[currentActionIndex].GoToSceneOnPickup);
				StartCoroutine(WaitingToBeDestroyed());
	
			} else if (clipData.actions[currentActionIndex].deathKeys.Contains(_action) && _action != Define.ActionKeyType.NONE) {
				// should the sound effect go off
				if (_action != Define.ActionKeyType.NONE) {
					GameManager.TriggerBadMoveBeep();
				}

				// The redo entry is recorded before the death scene starts.
				AddSceneToRedoList();
				// The death video falls through three levels. Example: deathKeyVideos[(int)LEFT]
				// is NO_CLIP and deathClip names a clip, so that clip plays; if deathClip were
				// NO_CLIP too, mainDeath would play. The list is indexed by the key's enum value,
				// so it needs an entry for every key in deathKeys.
				string deathSceneName = clipData.actions[currentActionIndex].deathKeyVideos[(int)_action] != "NO_CLIP" ? clipData.actions[currentActionIndex].deathKeyVideos[(int)_action] : clipData.actions[currentActionIndex].deathClip != "NO_CLIP" ? clipData.actions[currentActionIndex].deathClip : clipData.mainDeath;

				VideoImporter.PlayDeathScene(deathSceneName, clipData.actions[currentActionIndex].GoToSceneOnDeath);
				StartCoroutine(WaitingToBeDestroyed());
			} else {	

				Debug.Log("Play Generic Death");
				// Generic death for any other key or an unaccepted timeout. Space Ace dies here
				// only when the action has its own death clip; every other game falls back to
				// mainDeath.
				if(Define.CurrentGame != Define.CurrentGameType.SPACE_ACE || (Define.CurrentGame == Define.CurrentGameType.SPACE_ACE && clipData.actions[currentActionIndex].deathClip != "NO_CLIP")) {
					Debug.Log("Not playing Space Ace or we are and there's a death to play: " + clipData.actions[currentActionIndex].deathClip);
					// should the sound effect go off
					if (_action != Define.ActionKeyType.NONE) {
						GameManager.TriggerBadMoveBeep();
					}

					string deathSceneName = clipData.actions[currentActionIndex].deathClip != "NO_CLIP" ? clipData.actions[currentActionIndex].deathClip : clipData.mainDeath;

					AddSceneToRedoList();

					VideoImporter.PlayDeathScene(deathSceneName, clipData.actions[currentActionIndex].GoToSceneOnDeath);
					StartCoroutine(WaitingToBeDestroyed());
				} else if(Define.CurrentGame == Define.CurrentGameType.SPACE_ACE && clipData.actions[currentActionIndex].deathClip == "NO_CLIP") {
					// Space Ace without a death clip treats the miss as a pass, scoring and
					// advancing as for a correct key.
					Debug.Log("Playing Space ace and no death clip");
					// As with the right key, the last action is scored once by TriggerNextClip.
					if (currentActionIndex + 1 >= clipData.actions.Count) {
						GoToNextClip();
					} else {
						UpdateScore(optionalClip, _action);
						SetupNextActionFrame();
					}
				} else {
					Debug.Log("Ugh Oh!");
				}
			}
		} else {
			// should the sound effect go off
			GameManager.TriggerBadMoveBeep();
		}

	}

	/// <summary>
	/// Runs every judging frame from Update and again when GoToNextClip closes the window, so the
	/// arrows follow currentActionActive.
	/// </summary>
	public void UpdateFeedback() {
		MobileFeedback();
		HighlightAction();
	}

	/// <summary>
	/// While the window is open and the move guide is on, colors the sprites for the action's
	/// displayMoves yellow; otherwise it resets all of them to Define.InactiveColor and hides the
	/// ANY object. Each write is guarded by a color check, so a sprite is only assigned when its
	/// color changes.
	/// </summary>
	public void HighlightAction() {

		Color highlightedColor = Color.yellow;
		Color inactiveColor = Define.InactiveColor;

		if (currentActionActive && GameManager.ShowingMoveGuide) {
			if (!AnyFeedback.activeInHierarchy && clipData.actions[currentActionIndex].displayMoves.Contains(Define.ActionKeyType.ANY)) {
				AnyFeedback.SetActive (true);
			} 
			// With OnlyDisplayFirstActionInput only displayMoves[0] is lit, and the Count check
			// keeps an empty list from throwing. Sprites are only turned yellow in this branch,
			// never back, so they stay lit until the window closes.
			if (SystemOptionSettings.OnlyDisplayFirstActionInput) {
				if (clipData.actions [currentActionIndex].displayMoves.Count > 0) {
					if (UpFeedbackSprite.color != highlightedColor && clipData.actions [currentActionIndex].displayMoves [0] == Define.ActionKeyType.UP) {
						UpFeedbackSprite.color = highlightedColor;
					}
					if (DownFeedbackSprite.color != highlightedColor && clipData.actions [currentActionIndex].displayMoves [0] == Define.ActionKeyType.DOWN) {
						DownFeedbackSprite.color = highlightedColor;
					}
					if (LeftFeedbackSprite.color != highlightedColor && clipData.actions [currentActionIndex].displayMoves [0] == Define.ActionKeyType.LEFT) {
						LeftFeedbackSprite.color = highlightedColor;
					}
					if (RightFeedbackSprite.color != highlightedColor && clipData.actions [currentActionIndex].displayMoves [0] == Define.ActionKeyType.RIGHT) {
						RightFeedbackSprite.color = highlightedColor;
					}
					if (AttackFeedbackSprite.color != highlightedColor && clipData.actions [currentActionIndex].displayMoves [0] == Define.ActionKeyType.ATTACK) {
						AttackFeedbackSprite.color = highlightedColor;
					}
					if (AnyFeedbackSprite.color != highlightedColor && clipData.actions [currentActionIndex].displayMoves [0] == Define.ActionKeyType.ANY) {
						AnyFeedbackSprite.color = highlightedColor;
					}
				}
			} else {
				if (UpFeedbackSprite.color != highlightedColor && clipData.actions [currentActionIndex].displayMoves.Contains (Define.ActionKeyType.UP)) {
					UpFeedbackSprite.color = highlightedColor;
				}
				if (DownFeedbackSprite.color != highlightedColor && clipData.actions [currentActionIndex].displayMoves.Contains (Define.ActionKeyType.DOWN)) {
					DownFeedbackSprite.color = highlightedColor;
				}
				if (LeftFeedbackSprite.color != highlightedColor && clipData.actions [currentActionIndex].displayMoves.Contains (Define.ActionKeyType.LEFT)) {
					LeftFeedbackSprite.color = highlightedColor;
				}
				if (RightFeedbackSprite.color != highlightedColor && clipData.actions [currentActionIndex].displayMoves.Contains (Define.ActionKeyType.RIGHT)) {
					RightFeedbackSprite.color = highlightedColor;
				}
				if (AttackFeedbackSprite.color != highlightedColor && clipData.actions [currentActionIndex].displayMoves.Contains (Define.ActionKeyType.ATTACK)) {
					AttackFeedbackSprite.color = highlightedColor;
				}
				if (AnyFeedbackSprite.color != highlightedColor && clipData.actions [currentActionIndex].displayMoves.Contains (Define.ActionKeyType.ANY)) {
					AnyFeedbackSprite.color = highlightedColor;
				}
			}
		} else {
			if (AnyFeedback.activeInHierarchy) {
				AnyFeedback.SetActive (false);
			}
			if (UpFeedbackSprite.color != inactiveColor) {
				UpFeedbackSprite.color = inactiveColor;
			}
			if (DownFeedbackSprite.color != inactiveColor) {
				DownFeedbackSprite.color = inactiveColor;
			}
			if (LeftFeedbackSprite.color != inactiveColor) {
				LeftFeedbackSprite.color = inactiveColor;
			}
			if (RightFeedbackSprite.color != inactiveColor) {
				RightFeedbackSprite.color = inactiveColor;
			}
			if (AttackFeedbackSprite.color != inactiveColor) {
				AttackFeedbackSprite.color = inactiveColor;
			}
			if (AnyFeedbackSprite.color != inactiveColor) {
				AnyFeedbackSprite.color = inactiveColor;
			}
		}

	}

	/// <summary>
	/// Decides which arrow objects are visible. On the arcade cabinet the four direction arrows are
	/// always hidden, and the attack arrow appears only during an open window whose displayMoves,
	/// or just the first entry with that option, include ATTACK. Otherwise all five arrows stay
	/// visible and HighlightAction only recolors them.
	/// </summary>
	public void MobileFeedback() {
		if (GameManager.ShowingArcadeCabient) {
			if (UpFeedback.activeInHierarchy) {
				UpFeedback.SetActive (false);
			}
			if (DownFeedback.activeInHierarchy) {
				DownFeedback.SetActive (false);
			}
			if (LeftFeedback.activeInHierarchy) {
				LeftFeedback.SetActive (false);
			}
			if (RightFeedback.activeInHierarchy) {
				RightFeedback.SetActive (false);
			}
			if(currentActionActive) {
				if(SystemOptionSettings.OnlyDisplayFirstActionInput) {
					if(clipData.actions[currentActionIndex].displayMoves.Count > 0) {
						// Comparing the current active state with the wanted one calls SetActive
						// only when they differ.
						if(AttackFeedback.activeInHierarchy != (clipData.actions[currentActionIndex].displayMoves[0] == Define.ActionKeyType.ATTACK)) {
							AttackFeedback.SetActive(clipData.actions[currentActionIndex].displayMoves[0] == Define.ActionKeyType.ATTACK);

						}
					} else {
						if(AttackFeedback.activeInHierarchy) {
							AttackFeedback.SetActive(false);
						}
					}
				} else {
					if(AttackFeedback.activeInHierarchy != clipData.actions[currentActionIndex].displayMoves.Contains(Define.ActionKeyType.ATTACK)) {
						AttackFeedback.SetActive(clipData.actions[currentActionIndex].displayMoves.Contains(Define.ActionKeyType.ATTACK));
					}
				}
			} else {
				if(AttackFeedback.activeInHierarchy) {
					AttackFeedback.SetActive(false);
				}
			}
		} else {
			if (!UpFeedback.activeInHierarchy) {
				UpFeedback.SetActive (true);
			}
			if (!DownFeedback.activeInHierarchy) {
				DownFeedback.SetActive (true);
			}
			if (!LeftFeedback.activeInHierarchy) {
				LeftFeedback.SetActive (true);
			}
			if (!RightFeedback.activeInHierarchy) {
				RightFeedback.SetActive (true);
			}
			if (!AttackFeedback.activeInHierarchy) {
				AttackFeedback.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Shows the arrow objects named in displayMoves while the window is open, the move guide is on
	/// and the cabinet is not shown, and hides all six otherwise.
	/// </summary>
	public void TableFeedback() {
		if (currentActionActive && GameManager.ShowingMoveGuide && !GameManager.ShowingArcadeCabient) {
			if (!UpFeedback.activeInHierarchy && clipData.actions[currentActionIndex].displayMoves.Contains(Define.ActionKeyType.UP)) {
				UpFeedback.SetActive (true);

			}
			if (!DownFeedback.activeInHierarchy && clipData.actions[currentActionIndex].displayMoves.Contains(Define.ActionKeyType.DOWN)) {
				DownFeedback.SetActive (true);
			}
			if (!LeftFeedback.activeInHierarchy && clipData.actions[currentActionIndex].displayMoves.Contains(Define.ActionKeyType.LEFT)) {
				LeftFeedback.SetActive (true);
			}
			if (!RightFeedback.activeInHierarchy && clipData.actions[currentActionIndex].displayMoves.Contains(Define.ActionKeyType.RIGHT)) {
				RightFeedback.SetActive (true);
			}
			if (!AttackFeedback.activeInHierarchy && clipData.actions[currentActionIndex].displayMoves.Contains(Define.ActionKeyType.ATTACK)) {
				AttackFeedback.SetActive (true);
			}
			if (!AnyFeedback.activeInHierarchy && clipData.actions[currentActionIndex].displayMoves.Contains(Define.ActionKeyType.ANY)) {
				AnyFeedback.SetActive (true);
			} 


		} else {// turn off highlight
			if (UpFeedback.activeInHierarchy) {
				UpFeedback.SetActive (false);
			}
			if (DownFeedback.activeInHierarchy) {
				DownFeedback.SetActive (false);
			}
			if (LeftFeedback.activeInHierarchy) {
				LeftFeedback.SetActive (false);
			}
			if (RightFeedback.activeInHierarchy) {
				RightFeedback.SetActive (false);
			}
			if (AttackFeedback.activeInHierarchy) {
				AttackFeedback.SetActive (false);
			}
			if (AnyFeedback.activeInHierarchy) {
				AnyFeedback.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Searches forward from the next index for the first action that is still open and meant for
	/// this difficulty, then makes it current. Actions whose endFrame is at or before timePassed
	/// are skipped. ALL is accepted at once; other actions must not be ignoreOnReverse during
	/// reverse play, and CADET takes CADET, NO_ACE, NO_CAPTAIN; CAPTAIN takes CAPTAIN, NO_CADET,
	/// NO_ACE; ACE takes ACE, NO_CADET, NO_CAPTAIN. Running off the end calls GoToNextClip.
	/// </summary>
	public void SetupNextActionFrame() {
		if(beingDestroyed) {
			return;
		}
		int currentIndex = currentActionIndex + 1;
		bool foundCorrectDifficulty = false;
		if (currentIndex >= clipData.actions.Count) {
			GoToNextClip();
			return;

		}
		// Example: actions 0 (ALL, ends 2), 1 (CADET, ends 5), 2 (ACE, ends 8), index 0,
		// timePassed 3, level ACE. Index 1 is still open but CADET is not accepted, so the search
		// moves to 2, which is ACE and open; currentActionIndex becomes 2.
		while (!foundCorrectDifficulty) {
			if (clipData.actions[currentIndex].endFrame <= timePassed) {
				currentIndex++;
				if (currentIndex >= clipData.actions.Count) {
					GoToNextClip();
					return;
				}
			} else {
				if(clipData.actions[currentIndex].difficulty == Define.ActionDifficulty.ALL) {
					foundCorrectDifficulty = true;
				} else {

					if (!VideoImporter.playingReverse || (VideoImporter.playingReverse && !clipData.actions[currentIndex].ignoreOnReverse)) {

						if (GameManager.CurrentDiffculty == GameManager.Diffculty.CADET) {
							if (clipData.actions [currentIndex].difficulty == Define.ActionDifficulty.CADET || clipData.actions [currentIndex].difficulty == Define.ActionDifficulty.NO_ACE || clipData.actions [currentIndex].difficulty == Define.ActionDifficulty.NO_CAPTAIN) {
								foundCorrectDifficulty = true;
							} else {
								currentIndex++;
								if (currentIndex >= clipData.actions.Count) {
									GoToNextClip ();
									return;
								}
							}
						} else if (GameManager.CurrentDiffculty == GameManager.Diffculty.CAPTAIN) {
							if (clipData.actions [currentIndex].difficulty == Define.ActionDifficulty.CAPTAIN || clipData.actions [currentIndex].difficulty == Define.ActionDifficulty.NO_CADET || clipData.actions [currentIndex].difficulty == Define.ActionDifficulty.NO_ACE) {
								foundCorrectDifficulty = true;
							} else {
								currentIndex++;
								if (currentIndex >= clipData.actions.Count) {
									GoToNextClip ();
									return;
								}
							}
						} else if (GameManager.CurrentDiffculty == GameManager.Diffculty.ACE) {
							if (clipData.actions [currentIndex].difficulty == Define.ActionDifficulty.ACE || clipData.actions [currentIndex].difficulty == Define.ActionDifficulty.NO_CADET || clipData.actions [currentIndex].difficulty == Define.ActionDifficulty.NO_CAPTAIN) {
								foundCorrectDifficulty = true;
							} else {
								currentIndex++;
								if (currentIndex >= clipData.actions.Count) {
									GoToNextClip ();
									return;
								}
							}
						} else {
							// Any other difficulty level accepts only ALL actions.
							currentIndex++;
							if (currentIndex >= clipData.actions.Count) {
								GoToNextClip ();
								return;
							}
						}
					} else {
						currentIndex++;
						if (currentIndex >= clipData.actions.Count) {
							GoToNextClip ();
							return;
						}
					}

				}

			}
		}
		// The index is written only after a match, so callers that read the current action
		// afterwards see the new one, or the old one after GoToNextClip.
		currentActionIndex = currentIndex;
	}

	/// <summary>
	/// Ends judging for this clip. It clears the window and feedback, then either leaves at once
	/// when the current action is flagged skip, or sets CompletedAllActions so Update waits for the
	/// end of the clip before calling TriggerNextClip.
	/// </summary>
	public void GoToNextClip() {
		if(beingDestroyed) {
			return;
		}
		currentActionActive = false;
		UpdateFeedback();
		if(clipData.actions[currentActionIndex].flags.Contains("skip")) {
			TriggerNextClip();
		} else {
			CompletedAllActions = true;
		}
	}

	/// <summary>
	/// Leaves this clip for the next scene and destroys this object. Shared bookkeeping runs first;
	/// outside the test scene the current action's score is then added and the next scene is chosen
	/// by game type.
	/// </summary>
	public void TriggerNextClip() {
		// A finished replay removes the first ReDoList entry and ends replay mode.
		if(GameManager.DoingReDoList) {
			GameManager.ReDoList.RemoveAt(0);
			GameManager.DoingReDoList = false;
		}

		GameManager.OriginalSceneForAlt = null;
		GameManager.ForceReplayOfLastScene = false;

		if (!VideoQuestXMLMaker.DoingXMLTestScene) {
			// The bounds check keeps an empty action list from throwing; with any action present,
			// the current one's score is added here.
			if(clipData.actions.Count > currentActionIndex) {
				GameManager.IncreaseScore(clipData.actions[currentActionIndex].score);
			}
			if(Define.CurrentGame == Define.CurrentGameType.DRAGONS_LAIR) {
				if(GameManager.CurrentGameMode == GameManager.GameMode.Home) {
					GameManager.PassedLastScene = true;
				}
			}
			// With an XML scene list, the action's GoToSceneOnComplete is followed directly.
			if(VideoImporter.DoingXMLSceneList) {
				VideoImporter.CreateNextScene(clipData.actions[currentActionIndex].GoToSceneOnComplete);
			} else if(Define.CurrentGame == Define.CurrentGameType.DRAGONS_LAIR) {
				// Dragon's Lair asks GameManager for the next arcade scene unless this action ends
				// the game.
				string sceneName = clipData.actions[currentActionIndex].GoToSceneOnComplete != "GAME_COMPLETE" ? GameManager.GetNextArcadeScene() : clipData.actions[currentActionIndex].GoToSceneOnComplete;

				VideoImporter.CreateNextScene(sceneName);
			} else if (Define.CurrentGame == Define.CurrentGameType.DRAGONS_LAIR_2) {
				bool flipped = false;

				string sceneName = clipData.actions[currentActionIndex].GoToSceneOnComplete;

				// Before scene 7, any pickup not yet collected stops the move: the object is
				// destroyed and the exit screen opened instead.
				if (sceneName == "7") {
					// ready to start the end battle?
					if(GameManager.InGamePickups.Where(x => !x.PickedUp).Any()) {
						StartCoroutine(WaitingToBeDestroyed());
						GameManager.OpenExitScreen(true);
						return;
					}
				}


				// The flip state is stored per scene root, so a revisited scene reuses its first
				// choice. On the first visit the scene is flipped and prefixed with 1 when a
				// random number from 0 to 99999 is even, exactly half the range. Scene 7 is never
				// flipped at random but gets the prefix in Arcade mode. Later visits add the
				// prefix only if the stored choice is flipped and the name lacks it. GAME_COMPLETE
				// is never stored or prefixed.
				string idString = VideoImporter.GetSceneRoot(sceneName);
				// was the scene already flipped or not/
				if(!GameManager.FlippedScenes.ContainsKey(idString) && sceneName != "GAME_COMPLETE") {

					// scene was a finale scene, can't play a flipped version
					if (sceneName != "7") {
						// is the scene to be played flipped?
						if(UnityEngine.Random.Range(0, 100000) % 2 == 0) {
							sceneName = "1" + sceneName;
							flipped = true;
						}
					} else if(GameManager.CurrentGameMode == GameManager.GameMode.Arcade) {
						
						// arcade needs to be flipped
						sceneName = "1" + sceneName;
					}
					
					GameManager.FlippedScenes.Add(idString,flipped);
					
				} else if (sceneName != "GAME_COMPLETE"){
					flipped = GameManager.FlippedScenes[idString];
					if (!sceneName.StartsWith("1") && flipped) {
						sceneName = "1" + sceneName;
					}
				}
				// The final name and flip choice are passed on, stored as the current scene and
				// saved.
				VideoImporter.CreateNextScene(sceneName, false, flipped);
				GameManager.CurrentSceneName = sceneName;
				GameManager.SaveGame();
			} else if (Define.CurrentGame == Define.CurrentGameType.SPACE_ACE) {

				// Space Ace derives the next scene from this clip's number, so the name must parse
				// as an integer once _JUMP is removed, or int.Parse throws. Numbers over 100 are
				// reduced by integer division, e.g. 1501 becomes 15.
				int nextScene = int.Parse(clipData.name.Replace("_JUMP", string.Empty));
				string nextSceneName = string.Empty;

				if (nextScene > 100) {
					nextScene = nextScene / 100;
				}
				// Scene 24 ends the game and scenes 22 and 23 always lead to 24; these fixed names
				// are kept through the arithmetic below.
				if(nextScene == 24) {
					nextSceneName = "GAME_COMPLETE";
				} else if (nextScene == 22 || nextScene == 23) {
					nextSceneName = "24";
				}

				// forcing to have the instance where the scene is even with clips on both altpath, trap path and death on the same action
				nextScene = nextScene / 2 * 2;

				// Rounding down to even and then adding 2 plus 0 or 1 picks one of the two clips
				// in the following pair. Example: clip 15 on CAPTAIN gives 14, which CAPTAIN does
				// not remap, then 16 or 17. Lower levels skip ahead: on CADET 8 becomes 14; on
				// CAPTAIN 8 becomes 10 and 12 becomes 14.
				if (GameManager.CurrentDiffculty == GameManager.Diffculty.CADET) {
					if (nextScene == 8 ) {
						nextScene = 14;
					}
				} else if (GameManager.CurrentDiffculty == GameManager.Diffculty.CAPTAIN) {
					if (nextScene == 8) {
						nextScene = 10;
					} else if (nextScene == 12) {
						nextScene = 14;
					}
				} 

				// random clips for the demo scenes
				nextScene = nextScene + 2 + UnityEngine.Random.Range(0, 100000) % 2;

				if(nextSceneName != "GAME_COMPLETE" && nextSceneName != "24") {
					nextSceneName = nextScene.ToString();
				}

				// only ace gets to do the jump scene
				if (GameManager.CurrentDiffculty == GameManager.Diffculty.ACE) {
					// Example: clip 20 on ACE gives 22 or 23, which then becomes 22_JUMP or
					// 23_JUMP.
					if (nextSceneName == "22" || nextSceneName == "23") {
						nextSceneName = nextSceneName + "_JUMP";
					}
				}
								

				// Reverse play ends whenever Space Ace moves on through this path.
				VideoImporter.playingReverse = false;

				VideoImporter.CreateNextScene(nextSceneName);
				GameManager.CurrentSceneName = nextSceneName;
				GameManager.SaveGame();


			}
		}
		// Destruction comes last on every path except the pickup check above, which destroys the
		// object early and returns.
		StartCoroutine(WaitingToBeDestroyed());
	}

	/// <summary>
	/// Records a failed scene for later replay, in Dragon's Lair only and never while a replay is
	/// running. Home mode just clears PassedLastScene. Arcade mode appends the clip name, or the
	/// scene that led into an alternate path when OriginalSceneForAlt is set, which it then clears;
	/// the two falling-platform clips set ForceReplayOfLastScene instead of being appended.
	/// </summary>
	public void AddSceneToRedoList() {
		if(GameManager.DoingReDoList) {
			return;
		}
		if (Define.CurrentGame == Define.CurrentGameType.DRAGONS_LAIR) {

			if (GameManager.CurrentGameMode == GameManager.GameMode.Home) {
				GameManager.PassedLastScene = false;
			} else if (GameManager.CurrentGameMode == GameManager.GameMode.Arcade) {

				// this falling platform scene never really gets added to the list on failure
				if(clipData.name == "S20 - Falling Platform 9 levels" || clipData.name == "S38 - Falling Platform 9 Levels Reverse") {
					GameManager.ForceReplayOfLastScene = true;
					GUI_Debugger.PrintScreen("------------ Failed on Falling Platform 9 ------------");
				} else if(GameManager.OriginalSceneForAlt == null) {
					GameManager.ReDoList.Add(clipData.name);
				} else {
					GameManager.ReDoList.Add(GameManager.OriginalSceneForAlt);
					GameManager.OriginalSceneForAlt = null;
				}
			}
		}
	}


	/// <summary>
	/// Plays the action's own death clip, or else the scene's mainDeath, toward GoToSceneOnDeath
	/// after recording the redo entry; with neither, it moves on to the next scene.
	/// </summary>
	public void PlayDeathScene() {

		if(DoingDebug) {
			GUI_Debugger.PrintScreenNoExtraData("play death scene: " + this.gameObject.name);
		}
		// check to see if we play the death clip connect to the move of play main death
		if(clipData.actions[currentActionIndex].deathClip != "NO_CLIP") {
			AddSceneToRedoList();
			VideoImporter.PlayDeathScene(clipData.actions[currentActionIndex].deathClip, clipData.actions[currentActionIndex].GoToSceneOnDeath);
		} else if(clipData.mainDeath != "NO_CLIP") {
			AddSceneToRedoList();
			VideoImporter.PlayDeathScene(clipData.mainDeath, clipData.actions[currentActionIndex].GoToSceneOnDeath);
		} else {
			GUI_Debugger.PrintScreenNoExtraData("No deathclip has been set for the scene: " + clipData.name + ", will continue to next scene");
			TriggerNextClip();
		}
	}

	/// <summary>
	/// StartCoroutine runs this body up to the first yield immediately, so beingDestroyed is true
	/// as soon as the call returns. Unity removes the object after the current frame's updates, and
	/// the flag makes the remaining calls in this frame return early.
	/// </summary>
	public IEnumerator WaitingToBeDestroyed() {
		beingDestroyed = true;
		Destroy(this.gameObject);
		yield return 0;

	}

	/// <summary>
	/// On the arcade cabinet the whole overlay is moved and scaled to the cabinet layout; otherwise
	/// the transform is left as it was.
	/// </summary>
	public void SetupBtnsForCabinet() {
		if (GameManager.ShowingArcadeCabient) {
			this.transform.localPosition = Define.DragonsLairCabientOverlayPos;
			this.transform.localScale = Define.DragonsLairCabientOverlayScale;
		}
	}

	/// <summary>
	/// Advances the timing-list test once the current window ends. With autoplay every action
	/// passes. Otherwise an action passes if passedCurrentFrame is set, or if it accepts NONE or is
	/// optional. Any other action plays its death clip, or mainDeath, through the
	/// VideoQuestXMLMaker on UI Root and destroys this object. On the last action
	/// CompletedAllActions is set instead of advancing.
	/// </summary>
	public void UpdateBuildTimingListTestScene() {
		if (VideoQuestXMLMaker.DoingAutoPlay) {
			if (timePassed > clipData.actions [currentActionIndex].endFrame) {

				if (currentActionIndex + 1 >= clipData.actions.Count) {
					CompletedAllActions = true;
				}else {
					SetupNextActionFrame ();
				}
			}
		} else if (timePassed > clipData.actions [currentActionIndex].endFrame && passedCurrentFrame) {
			passedCurrentFrame = false;
			if (currentActionIndex + 1 >= clipData.actions.Count) {
				CompletedAllActions = true;
			}else {
				SetupNextActionFrame ();
			}
		} else if (timePassed > clipData.actions [currentActionIndex].endFrame && !passedCurrentFrame && (clipData.actions [currentActionIndex].correctKeys.Contains(Define.ActionKeyType.NONE) || clipData.actions [currentActionIndex].flags.Contains("optional"))) {
			passedCurrentFrame = false;
			if (currentActionIndex + 1 >= clipData.actions.Count) {
				CompletedAllActions = true;
			}else {
				SetupNextActionFrame ();
			}
		} else if (timePassed > clipData.actions [currentActionIndex].endFrame && !passedCurrentFrame) {
			
			string deathScene = clipData.actions[currentActionIndex].deathClip != "NO_CLIP" ? clipData.actions[currentActionIndex].deathClip : clipData.mainDeath;
			// GameObject.Find runs on each death and needs an active object named UI Root that
			// carries VideoQuestXMLMaker.
			GameObject.Find("UI Root").GetComponent<VideoQuestXMLMaker>().PlayDeathVideo(deathScene);
			StartCoroutine(WaitingToBeDestroyed());
		}

	}

	/// <summary>
	/// Test-scene counterpart of TriggerAction. Inside the window, a correct key or an action
	/// accepting ANY advances; any other key plays a death video and destroys this object. Input
	/// outside the window, or with no actions, does nothing, and no score or beep is involved.
	/// </summary>
	public void TriggerActionDebugSettings(Define.ActionKeyType _action) {
		if(beingDestroyed) {
			return;
		}
		// safety check
		if(clipData.actions.Count > 0) {
			if(clipData.actions[currentActionIndex].correctKeys.Count == 0) {
				GUI_Debugger.PrintScreenNoExtraData("No correct keys have been setup for this action");
				return;
			}
			
			
			// check if this is the right action to do at the right time
			if(clipData.actions[currentActionIndex].startFrame <= timePassed && timePassed <= clipData.actions[currentActionIndex].endFrame) {
				
				// check if they did the right action
				if(clipData.actions[currentActionIndex].correctKeys.Contains(_action) || clipData.actions[currentActionIndex].correctKeys.Contains(Define.ActionKeyType.ANY)) {
					
					SetupNextActionFrame();
				} else {
					
					// As in the game, the pressed key's video falls back to deathClip, then to
					// the clip's mainDeath.
					string deathScene = clipData.actions[currentActionIndex].deathClip != "NO_CLIP" ? clipData.actions[currentActionIndex].deathClip : clipData.mainDeath;
					// Only keys listed in deathKeys look up deathKeyVideos, indexed by the key's
					// enum value; other wrong keys go straight to the shared fallback.
					if(clipData.actions[currentActionIndex].deathKeys.Contains(_action)) {
						GameObject.Find("UI Root").GetComponent<VideoQuestXMLMaker>().PlayDeathVideo(clipData.actions[currentActionIndex].deathKeyVideos[(int)_action] != "NO_CLIP" ? clipData.actions[currentActionIndex].deathKeyVideos[(int)_action] : deathScene);
						StartCoroutine(WaitingToBeDestroyed());
						return;
					} else {
						GameObject.Find("UI Root").GetComponent<VideoQuestXMLMaker>().PlayDeathVideo(deathScene);
						StartCoroutine(WaitingToBeDestroyed());
						return;
					}
					
				}
				
			}
		}

	}

}
