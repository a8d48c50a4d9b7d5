/*
 * Runs one level scene: it restores the saved sound setting, picks a background from the level's
 * place in the play order, counts collected fish, and on Finish saves progress and takes a photo
 * for the end-of-level frame. GetLevelId maps scene names to a 1-based play order, and Start,
 * Finish, Menu and Next all branch on that number, so adding a scene means changing GetLevelId and
 * the Next switch together. Shoot renders PolaroidCamera once into a texture, then Update eases
 * the frame and the main camera toward it while _lookPicture is set. Pause, Restart, Next and Menu
 * share Time.timeScale, and each path that loads a scene first sets it back to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ManagerScript : MonoBehaviour {
	/// <summary>
	/// Orthographic size the main camera eases toward while the photo is shown.
	/// </summary>
	private const float _polaroidOrthoSize = 7f;
	/// <summary>
	/// Both rates are scaled by Time.deltaTime in Update, and each frame closes that fraction of
	/// the remaining gap. For example, 0.5 at 60 fps closes about 0.8% per frame, so the motion
	/// slows as it nears the target.
	/// </summary>
	private const float _polaroidCamInSmooth = 0.5f;
	private const float _polaroidCamMovetoCenterSmooth = 0.75f; 
	/// <summary>
	/// Pixel size of the captured photo. The RenderTexture, the Texture2D and the ReadPixels
	/// rectangle all use these values, so they stay matched.
	/// </summary>
	private int _resHeight = 256;
	private int _resWidth = 256;
	public int Level;
	public int NextLevel;
	public GameObject Fish1;
	public GameObject Fish2;
	public GameObject Fish3;
	public GameObject Effect;
	public GameObject ButtonMenu, ButtonPause, ButtonRestart, ButtonSound;
	public GameObject Polaroid;
	/// <summary>
	/// Fish collected in this run. Fish reveals one icon per step, and Finish saves 1 plus this
	/// count.
	/// </summary>
	private int _fishCount;
	/// <summary>
	/// Mirrors the toggle state for Sound. Only Start and Sound set it.
	/// </summary>
	private bool _soundOff;
	/// <summary>
	/// Set by Shoot, and while it is true Update keeps easing the frame and camera. This class
	/// never clears it, so only a scene load resets it.
	/// </summary>
	private bool _lookPicture;
	private GameObject _polaroidFrame;
	private GameObject _pauseText;
	private GameObject _flash;
	public tk2dSpriteCollectionData SpriteCollectionItems;
	public Camera PolaroidCamera;
	public AudioClip FotoSfx;
	private SfxManagerScript _sfxManager;

	void Start() {
		Debug.Log("start level");
		Globals.SpriteCollectionItems = SpriteCollectionItems;
		
		_sfxManager = GameObject.FindGameObjectWithTag("Sfx").GetComponent<SfxManagerScript>();
		
		// The Polaroid's parent is the frame. Its colliders stay disabled until Shoot has shown
		// the photo, so its buttons can't be pressed early.
		_polaroidFrame = Polaroid.transform.parent.gameObject;
		BoxCollider[] buttons = _polaroidFrame.GetComponentsInChildren<BoxCollider>();
		foreach (BoxCollider bc in buttons) {
			bc.enabled = false;
		}
		_pauseText = GameObject.Find("Pause");
		_flash = GameObject.Find("Flash");
		
		// Clears bit 14 of the mask, so objects on layer 14 do not appear in the captured picture.
		PolaroidCamera.cullingMask = ~(1 << 14);

		SetSoundOnStart();

		Application.targetFrameRate = 60;
		tk2dSprite background = GameObject.FindGameObjectWithTag("Background").GetComponentInChildren<tk2dSprite>();
		// Ids 21-40 use bricks, 41-60 cardboard and anything above 60 the third sprite. Ids 1-20
		// and the unknown id 0 keep the scene's own background.
		if (GetLevelId() > 20 && GetLevelId() < 41) {
			background.SetSprite("brickspainted");
		} else if (GetLevelId() > 40 && GetLevelId() < 61) {
			background.SetSprite("cardboard");
		} else if (GetLevelId() > 60) {
			background.SetSprite("7201280back");
		}

		// SetSoundOnStart writes LevelSound when it is missing, so this branch runs on every
		// start. It is the place where _soundOff is set to match the saved setting, and Sound
		// relies on that to toggle the right way.
		if (PlayerPrefs.HasKey("LevelSound")) {
			tk2dSprite bsprite = ButtonSound.GetComponent<tk2dSprite>();
			AudioSource music = GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>();
			AudioSource sfx = GameObject.FindGameObjectWithTag("Sfx").GetComponent<AudioSource>();
			if (PlayerPrefs.GetInt("LevelSound") == 1) {
				bsprite.spriteId = bsprite.GetSpriteIdByName("but-sound");
				music.volume = Globals.MusicVolume / Globals.MusicCoef;
				sfx.volume = Globals.SfxVolume / Globals.SfxCoef;
				_soundOff = false;
				Globals.LevelSound = true;
			} else {
				bsprite.spriteId = bsprite.GetSpriteIdByName("but-sound2");
				music.volume = 0;
				sfx.volume = 0;
				_soundOff = true;
				Globals.LevelSound = false;
			}
		}
		Resources.UnloadUnusedAssets();

	}
	
	void Update() {
		// The K key starts a capture directly, without going through Finish, so nothing is saved.
		if (Input.GetKeyUp(KeyCode.K)) {
			StartCoroutine(Shoot());
		}
		
		// Lerping toward a fixed target every frame gives an ease-out, so position and size
		// converge but never land exactly on the target.
		if (_lookPicture) {
			_polaroidFrame.transform.position = Vector3.Lerp(_polaroidFrame.transform.position, new Vector3(0f,0f,-300f), Time.deltaTime *  _polaroidCamMovetoCenterSmooth);
			Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize,_polaroidOrthoSize,Time.deltaTime*_polaroidCamInSmooth);
		}
	}

	/// <summary>
	/// Shows the frame and starts the flash and sound first, then waits before rendering the photo.
	/// </summary>
	IEnumerator Shoot() {
		_polaroidFrame.renderer.enabled = true;
		_flash.SendMessage("DoFlash", SendMessageOptions.DontRequireReceiver);
		if (_sfxManager != null) {
			_sfxManager.PlayShot("Photo");
		}
		// Waiting for the end of the frame lets the current frame finish rendering before the
		// extra camera render and pixel read.
		yield return new WaitForEndOfFrame();
		
		// rt gets a 24-bit depth buffer. The camera renders into it, and it is then made active so
		// ReadPixels copies from it instead of from the screen.
		RenderTexture rt = new RenderTexture(_resWidth, _resHeight, 24);
		PolaroidCamera.targetTexture = rt;
		Texture2D screenShot = new Texture2D(_resWidth, _resHeight, TextureFormat.RGB24, false);
		PolaroidCamera.Render();
		RenderTexture.active = rt;
		screenShot.ReadPixels(new Rect(0,0,_resWidth,_resHeight), 0, 0);
		// Apply uploads the read pixels to the GPU. Without it, the material would show the
		// texture's initial contents.
		screenShot.Apply();
		// Both references are reset before rt is destroyed, so neither the camera nor a later read
		// points at a freed texture.
		PolaroidCamera.targetTexture = null;
		RenderTexture.active = null;
		Destroy(rt);
		
		Polaroid.renderer.material.mainTexture = screenShot;
		Polaroid.renderer.enabled = true;
		// Polaroid's parent is _polaroidFrame, so this turns on every mesh renderer in the frame,
		// button sprites included.
		MeshRenderer[] buttonsSprites = Polaroid.transform.parent.GetComponentsInChildren<MeshRenderer>();
		foreach (MeshRenderer bs in buttonsSprites) {
			bs.enabled = true;
		}
		// PolaroidCamera is switched off after the capture; Render still draws it on demand, so a
		// later Shoot in the same scene load takes a new photo.
		PolaroidCamera.enabled = false;

		_polaroidFrame.animation.Play();
		_lookPicture = true;
		
		// Colliders are enabled last, after the photo and animation have started, so the frame
		// buttons respond only once the picture is up.
		BoxCollider[] buttons = _polaroidFrame.GetComponentsInChildren<BoxCollider>();
		foreach (BoxCollider bc in buttons) {
			bc.enabled = true;
		}
	}

	void Finish() {
		// GetLevelId is 1-based but the saved keys are 0-based, so id 5 is stored under "level4".
		// The stored state is 1 plus the fish count: 0 fish saves 1 and 3 fish saves 4. A replay
		// never lowers the best state.
		Level = GetLevelId() - 1;
		if (Globals.LevelsState["level" + Level.ToString()] < 1 + _fishCount) {
			Globals.LevelsState["level" + Level.ToString()] = 1 + _fishCount;
		}
		Debug.Log("current level id: " + Level + "   new state:  " + Globals.LevelsState["level" + Level.ToString()]);
		// Unlocks the next level with state 1 only when its state is 0, so levels that have
		// already been played keep their stored state.
		if (Globals.LevelsState["level" + (Level + 1).ToString()] == 0) {
			Globals.LevelsState["level" + (Level + 1).ToString()] = 1;
			PlayerPrefs.SetInt("level" + (Level+1).ToString(), 1);
		}
		// The finished level's best state is written here.
		PlayerPrefs.SetInt("level" + Level.ToString(), Globals.LevelsState["level" + Level.ToString()]);
		// Progress is saved before the photo coroutine starts.
		StartCoroutine(Shoot());
	}

	/// <summary>
	/// Each call counts a fish, reveals the matching icon and spawns Effect at its position. Calls
	/// past the third only raise the count, and Finish still adds that higher count to the saved
	/// state.
	/// </summary>
	void Fish() {
		_fishCount++;
		switch (_fishCount) {
			case 1:
				Fish1.renderer.enabled = true;
				Instantiate(Effect, Fish1.transform.position, Quaternion.identity);
				break;
			case 2:
				Fish2.renderer.enabled = true;
				Instantiate(Effect, Fish2.transform.position, Quaternion.identity);
				break;
			case 3:
				Fish3.renderer.enabled = true;
				Instantiate(Effect, Fish3.transform.position, Quaternion.identity);
				break;
		}
	}

	/// <summary>
	/// Picks the episode the menu should open on from the level id: 1-20 first, 21-40 second, 41-60
	/// third, and the extra ids 61, 62 and 63 back to first, second and third. Id 0 leaves
	/// CurrentEpisode unchanged.
	/// </summary>
	void Menu() {
		Time.timeScale = 1f;
		Globals.GotoLevels = true;
		if (GetLevelId() < 21 &&  GetLevelId() > 0) {
			Globals.CurrentEpisode = Globals.Episode.first;
		}
		if (GetLevelId() > 20 && GetLevelId() < 41) {
			Globals.CurrentEpisode = Globals.Episode.second;
		}
		if (GetLevelId() > 40 && GetLevelId() < 61) {
			Globals.CurrentEpisode = Globals.Episode.third;
		}
		if (GetLevelId() == 61) {
			Globals.CurrentEpisode = Globals.Episode.first;
		}
		if (GetLevelId() == 62) {
			Globals.CurrentEpisode = Globals.Episode.second;
		}
		if (GetLevelId() == 63) {
			Globals.CurrentEpisode = Globals.Episode.third;
		}

		Application.LoadLevel("NMenu");
		Debug.Log("Current episode in level: " + Globals.CurrentEpisode);
	}

	/// <summary>
	/// Clears the pause state before reloading the same scene, because a scene load does not reset
	/// Time.timeScale.
	/// </summary>
	void Restart() {
		Time.timeScale = 1f;
		_pauseText.renderer.enabled = false;
		Globals.Pause = false;
		Application.LoadLevel(Application.loadedLevel);
	}
	
	/// <summary>
	/// Maps the scene name to its 1-based place in the play order and returns 0 for any other
	/// scene. Four scenes double as free levels: in FreeMode, Level10, Level8, Level23 and Level42
	/// return 2, 3, 4 and 5, so Finish saves them under level1 to level4 and Next continues the
	/// free chain.
	/// </summary>
	int GetLevelId() {
		switch (Application.loadedLevelName) {
			case "Level4": return 1;
			case "Level59": return 2;
			case "Level5": return 3;
			case "Level6": return 4;
			case "Level49": return 5;
			case "Level12": return 6;
			case "Level13": return 7;
			case "Level17": return 8;
			case "Level23":
				if (Globals.FreeMode) {
					return 4;
				}
				return 9;
			case "Level60": return 10;
			case "Level40": return 11;
			case "Level21": return 12;
			case "Level52": return 13;
			case "Level20": return 14;
			case "Level57": return 15;
			case "Level56": return 16;
			case "Level25": return 17;
			case "Level39": return 18;
			case "Level33": return 19;
			case "Level18": return 20;
			case "Level10":
				if (Globals.FreeMode) {
					return 2;
				}
				return 21;
			case "Level2": return 22;
			case "Level7": return 23;
			case "Level9": return 24;
			case "Level42":
				if (Globals.FreeMode) {
					return 5;
				}
				return 25;
			case "Level55": return 26;
			case "Level11": return 27;
			case "Level51": return 28;
			case "Level48": return 29;
			case "Level31": return 30;
			case "Level54": return 31;
			case "Level38": return 32;
			case "Level32": return 33;
			case "Level47": return 34;
			case "Level16": return 35;
			case "Level22": return 36;
			case "Level50": return 37;
			case "Level15": return 38;
			case "Level35": return 39;
			case "Level45": return 40;
			case "Level3": return 41;
			case "Level1": return 42;
			case "Level8":
				if (Globals.FreeMode) {
					return 3;
				}
				return 43;
			case "Level27": return 44;
			case "Level44": return 45;
			case "Level34": return 46;
			case "Level41": return 47;
			case "Level14": return 48;
			case "Level43": return 49;
			case "Level37": return 50;
			case "Level30": return 51;
			case "Level28": return 52;
			case "Level46": return 53;
			case "Level58": return 54;
			case "Level19": return 55;
			case "Level53": return 56;
			case "Level26": return 57;
			case "Level29": return 58;
			case "Level36": return 59;
			case "Level24": return 60;
			case "Level61": return 61;
			case "Level62": return 62;
			case "Level63": return 63;
		}
		return 0;
	}

	void Next() {
		Debug.Log("Next");
		// A NextLevel of -1 sends the player to the menu instead of the next scene.
		if (NextLevel == -1) {
			Debug.Log("Next == " + NextLevel);
			Menu();
			return;
		}
		// At the end of an episode (id 20 or 40), every level in that episode needs state 2 or
		// more, which under Finish's 1-plus-count scheme means at least one fish; otherwise the
		// player goes to the menu. Id 20 checks keys level0 up to MaxEpisodeLevels-1, and id 40
		// checks from MaxEpisodeLevels up to level39.
		if (GetLevelId() == 20) {
			for (int i = 0; i < Globals.MaxEpisodeLevels; i++) {
				if (Globals.LevelsState["level" + i.ToString()] < 2) {
					Menu();
					return;
				}
			}
		} else if (GetLevelId() == 40) {
			for (int i = Globals.MaxEpisodeLevels; i < 40; i++) {
				if (Globals.LevelsState["level" + i.ToString()] < 2) {
					Menu();
					return;
				}
			}
		}
			
		Time.timeScale = 1f;
		_pauseText.renderer.enabled = false;
		Globals.Pause = false;
		Debug.Log("Next level: " + (GetLevelId() + 1).ToString());
			
		// Loads the scene whose GetLevelId is one higher, so this switch and GetLevelId must stay
		// inverse. Id 0 gives case 1 and loads Level4, and ids 60 to 63 fall through to Menu.
		switch (GetLevelId() + 1) {
			case 1: // Free level_4
				Application.LoadLevel("Level4");
			break;
			// In FreeMode, cases 2 to 5 load the free scenes that GetLevelId maps back to the same
			// ids. For example, after free id 2 (Level10), case 3 loads Level8.
			case 2: // Free level_10
				if (Globals.FreeMode) {
					Application.LoadLevel("Level10");
				} else {
					Application.LoadLevel("Level59");
				}
			break;
			case 3: // Free level_8
				if (Globals.FreeMode) {
					Application.LoadLevel("Level8");
				} else {
					Application.LoadLevel("Level5");
				}
			break;
			case 4: // Free level_23
				if (Globals.FreeMode) {
					Application.LoadLevel("Level23");
				} else {
					Application.LoadLevel("Level6");
				}
			break;
			case 5: // Free level_42
				if (Globals.FreeMode) {
					Application.LoadLevel("Level42");
				} else {
					Application.LoadLevel("Level49");
				}
			break;
			// Free mode ends after id 5 by loading NMenu directly, which skips Menu, so GotoLevels
			// and the episode are not set.
			case 6: 
				if (Globals.FreeMode) {
					Application.LoadLevel("NMenu");
				} else {
					Application.LoadLevel("Level12");
				}
			break;
			case 7: Application.LoadLevel("Level13"); 		
			break;
			case 8: Application.LoadLevel("Level17"); 		
			break;
			case 9: Application.LoadLevel("Level23");
			break;
			case 10: Application.LoadLevel("Level60");
			break;
			case 11: Application.LoadLevel("Level40");
			break;
			case 12: Application.LoadLevel("Level21");
			break;
			case 13: Application.LoadLevel("Level52");
			break;
			case 14: Application.LoadLevel("Level20"); 
			break;
			case 15: Application.LoadLevel("Level57");
			break;
			case 16: Application.LoadLevel("Level56");
			break;
			case 17: Application.LoadLevel("Level25");
			break;
			case 18: Application.LoadLevel("Level39");
			break;
			case 19: Application.LoadLevel("Level33");
			break;
			case 20: Application.LoadLevel("Level18");
			break;
			case 21: Application.LoadLevel("Level10"); 
			break;
			case 22: Application.LoadLevel("Level2"); 
			break;
			case 23: Application.LoadLevel("Level7");
			break;
			case 24: Application.LoadLevel("Level9");
			break;
			case 25: Application.LoadLevel("Level42");
			break;
			case 26: Application.LoadLevel("Level55");
			break;
			case 27: Application.LoadLevel("Level11"); 
			break;
			case 28: Application.LoadLevel("Level51");
			break;
			case 29: Application.LoadLevel("Level48");
			break;
			case 30: Application.LoadLevel("Level31");
			break;
			case 31: Application.LoadLevel("Level54");
			break;
			case 32: Application.LoadLevel("Level38");
			break;
			case 33: Application.LoadLevel("Level32");
			break;
			case 34: Application.LoadLevel("Level47");
			break;
			case 35: Application.LoadLevel("Level16"); 
			break;
			case 36: Application.LoadLevel("Level22"); 
			break;
			case 37: Application.LoadLevel("Level50");
			break;
			case 38: Application.LoadLevel("Level15");
			break;
			case 39: Application.LoadLevel("Level35");
			break;
			case 40: Application.LoadLevel("Level45");
			break;
			case 41: Application.LoadLevel("Level3"); 
			break;
			case 42: Application.LoadLevel("Level1"); 
			break;
			case 43: Application.LoadLevel("Level8");
			break;
			case 44: Application.LoadLevel("Level27");
			break;
			case 45: Application.LoadLevel("Level44");
			break;
			case 46: Application.LoadLevel("Level34");
			break;
			case 47: Application.LoadLevel("Level41");
			break;
			case 48: Application.LoadLevel("Level14");
			break;
			case 49: Application.LoadLevel("Level43");
			break;
			case 50: Application.LoadLevel("Level37");
			break;
			case 51: Application.LoadLevel("Level30");
			break;
			case 52: Application.LoadLevel("Level28");
			break;
			case 53: Application.LoadLevel("Level46");
			break;
			case 54: Application.LoadLevel("Level58");
			break;
			case 55: Application.LoadLevel("Level19");
			break;
			case 56: Application.LoadLevel("Level53");
			break;
			case 57: Application.LoadLevel("Level26");
			break;
			case 58: Application.LoadLevel("Level29");
			break;
			case 59: Application.LoadLevel("Level36");
			break;
			case 60: Application.LoadLevel("Level24");
			break;
			case 61: Menu();
			break;
			case 62: Menu();
			break;
			case 63: Menu();
			break;
			case 64: Menu();
			break;
		}
		
	}

	/// <summary>
	/// Toggles on the value of timeScale: exactly 1 pauses and any other value resumes. Because the
	/// methods that load scenes set it to 1, the next scene starts unpaused.
	/// </summary>
	void Pause() {
		if (Time.timeScale == 1f) {
			Time.timeScale = 0f;
			_pauseText.renderer.enabled = true;
			Globals.Pause = true;
		} else {
			Time.timeScale = 1f;
			_pauseText.renderer.enabled = false;
			Globals.Pause = false;
		}
		
	}

	/// <summary>
	/// Flips the sound state and saves it to PlayerPrefs. It relies on Start having set _soundOff
	/// to match the saved value.
	/// </summary>
	void Sound() {
		tk2dSprite bsprite = ButtonSound.GetComponent<tk2dSprite>();
		AudioSource music = GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>();
		AudioSource sfx = GameObject.FindGameObjectWithTag("Sfx").GetComponent<AudioSource>();
		if (_soundOff) {
			bsprite.spriteId = bsprite.GetSpriteIdByName("but-sound");
			music.volume = Globals.MusicVolume / Globals.MusicCoef;
			sfx.volume = Globals.SfxVolume / Globals.SfxCoef;
			_soundOff = false;
			Globals.LevelSound = true;
			PlayerPrefs.SetInt("LevelSound", 1);
		} else {
			bsprite.spriteId = bsprite.GetSpriteIdByName("but-sound2");
			music.volume = 0f;
			sfx.volume = 0;
			_soundOff = true;
			Globals.LevelSound = false;
			PlayerPrefs.SetInt("LevelSound", 0);
		}
	}

	/// <summary>
	/// Sets both sources to their normal volume first, then mutes them if the saved setting is 0.
	/// With no saved setting it defaults to on and stores 1. It does not touch _soundOff, which
	/// Start sets afterward.
	/// </summary>
	void SetSoundOnStart() {
		tk2dSprite bsprite = ButtonSound.GetComponent<tk2dSprite>();
		AudioSource music = GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>();
		AudioSource sfx = GameObject.FindGameObjectWithTag("Sfx").GetComponent<AudioSource>();
				
		music.volume = Globals.MusicVolume / Globals.MusicCoef;
		sfx.volume = Globals.SfxVolume / Globals.SfxCoef;
		
		if (PlayerPrefs.HasKey("LevelSound")) {
			if (PlayerPrefs.GetInt("LevelSound") == 1) {
				Globals.LevelSound = true;
				bsprite.spriteId = bsprite.GetSpriteIdByName("but-sound");
			} else {
				Globals.LevelSound = false;
				music.volume = 0f;
				sfx.volume = 0f;
				bsprite.spriteId = bsprite.GetSpriteIdByName("but-sound2");
			}
		} else {
			Globals.LevelSound = true;
			PlayerPrefs.SetInt("LevelSound", 1);
			bsprite.spriteId = bsprite.GetSpriteIdByName("but-sound");
		}
	}
}
