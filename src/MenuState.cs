/*
 * Drives the main menu scene. On Start it loads saved level progress and audio levels from
 * PlayerPrefs into Globals, draws the level buttons from that progress, stretches the menu to the
 * screen's aspect ratio and picks a language. Each Update then eases the whole menu toward the
 * position of the current screen. Handlers such as Music, Sfx, Language, Credits, Options, Level
 * and the GoToLevels methods change _currentState, Globals or PlayerPrefs, or load a scene; the
 * sliding itself happens only in Update. Globals.LevelsState is the shared progress table: Start
 * must fill it before LoadButtonsState, OpenWindows and the GoToLevels methods read it, and
 * _justStart silences the button sound for everything Start triggers.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class MenuState : MonoBehaviour
{

	/// <summary>
	/// Screens the menu root slides between. intro is the enum's zero value, so a freshly loaded
	/// scene starts there unless Start switches to levels; windows and options share one target
	/// position in Update.
	/// </summary>
	private enum state
	{
		intro = 0,
		menu = 1,
		levels = 2,
		windows = 3,
		options = 4,
	}

	private enum device
	{
		iphone5 = 0,
		iphone4 = 1,
		ipad = 2,
	}

	/// <summary>
	/// One page per episode. Page p holds children named ButtonLevel01, ButtonLevel02 and so on,
	/// and its button i shows the progress stored under level(i + p * Globals.MaxEpisodeLevels).
	/// </summary>
	public GameObject[] Pages;
	/// <summary>
	/// Bonus level buttons for episodes 1 to 3. Each needs children Background, SpriteBonus1,
	/// SpriteBonus2 and SpriteBonus3, and their progress is read from level60, level61 and level62.
	/// </summary>
	public GameObject BonusLevel1;
	public GameObject BonusLevel2;
	public GameObject BonusLevel3;
	/// <summary>
	/// Moved along x to bring an episode's page into view: 0 for episode 1, and -1.14 and -2.28
	/// times _scaleCoef for episodes 2 and 3.
	/// </summary>
	public GameObject LevelsGrid;
	/// <summary>
	/// Shutter animations over the three episode windows. OpenWindows plays all three, then rewinds
	/// and stops those of locked episodes.
	/// </summary>
	public tk2dSpriteAnimator WindowShutters1;
	public tk2dSpriteAnimator WindowShutters2;
	public tk2dSpriteAnimator WindowShutters3;
	public GameObject LabelEpisode1;
	public GameObject LabelEpisode2;
	public GameObject LabelEpisode3;

	/// <summary>
	/// Marker that Language moves onto the chosen flag, keeping its own z.
	/// </summary>
	public GameObject FlagSelector;

	/// <summary>
	/// Credits activates the first set and deactivates the second; Options does the reverse.
	/// </summary>
	public GameObject[] CreditsObjects;
	public GameObject[] OptionsObjects;

	/// <summary>
	/// When set, Start skips aspect-based stretching and uses a fixed scale coefficient of 0.98.
	/// </summary>
	public bool DebugMode;
	/// <summary>
	/// Copied into Globals.FreeMode in Start. It limits loaded progress to the first five levels
	/// and changes which scenes buttons 2 to 5 load.
	/// </summary>
	public bool FreeMode;

	/// <summary>
	/// Starts as intro; Update reads it every frame to choose where the menu slides.
	/// </summary>
	private state _currentState;

	/// <summary>
	/// Easing rate: each frame the menu covers Time.deltaTime * 3 of its remaining distance, about
	/// 5% per frame at 60 fps.
	/// </summary>
	private float _speed = 3.0f;
	/// <summary>
	/// Together with _introDelay, ends the intro state once one second has passed since Start
	/// stored Time.time here.
	/// </summary>
	private float _timer;
	private float _alphaTemp = 1.0f;
	private float _introDelay = 1.0f;
	private device _currentDevice;
	/// <summary>
	/// Horizontal stretch derived in Start from the aspect ratio. It also scales the x targets of
	/// the windows and options screens and of the episode grid.
	/// </summary>
	private float _scaleCoef = 1.0f;
	private bool _playIntro;

	private SfxManagerScript _sfxManager;

	/// <summary>
	/// True from Start until the first Update, so the setup calls to SetVolume, Language and
	/// GoToLevels play no button sound.
	/// </summary>
	private bool _justStart;

	/// <summary>
	/// Number of fish an episode needs, as counted by Globals.GetCollectedFishes, before its bonus
	/// level shows the fish sprite and can be loaded.
	/// </summary>
	private int _bonusLevelFishNeed = 55;

	/// <summary>
	/// Highest level index Start loads. The loop includes it, so keys level0 to level64 (65
	/// entries) are filled.
	/// </summary>
	private int _maxLevels = 64;

	/// <summary>
	/// Set by each GoToLevels method on entry; ReactivateGoLevels clears it two seconds later, so
	/// repeated presses within that time are ignored.
	/// </summary>
	private bool _goLevels;

	/// <summary>
	/// Restores settings and progress, draws the level buttons and chooses the opening screen.
	/// LoadButtonsState must come after the progress loop, because it reads the keys that loop
	/// writes.
	/// </summary>
	private void Start ()
	{

		Debug.Log ("Aspect ratio: " + Math.Round (Camera.main.aspect, 2));
		// Rounded to two decimals; for example, 1080/1920 = 0.5625 becomes 0.56.
		float aspectRatio = (float)Math.Round (Camera.main.aspect, 2);

		Globals.FreeMode = FreeMode;

		_justStart = true;

		// Looked up before any handler can run. Each handler checks it for null before playing a
		// sound.
		_sfxManager = GameObject.FindGameObjectWithTag ("Sfx").GetComponent<SfxManagerScript> ();

		InitVolume ();
	
		// A key not yet saved is created as 0 (locked) in both PlayerPrefs and Globals. Saved keys
		// are copied in, except that in FreeMode every index from 5 on is treated as locked in
		// memory while its stored value is left untouched.
		for (int i = 0; i <= _maxLevels ; i++) {

			if (!PlayerPrefs.HasKey ("level" + i)) {
				PlayerPrefs.SetInt ("level" + i, 0);
				Globals.LevelsState ["level" + i] = 0;
			} else {
				if (FreeMode && i >= 5) {
					Globals.LevelsState ["level" + i] = 0;
				} else {
					Globals.LevelsState ["level" + i] = PlayerPrefs.GetInt ("level" + i);
				}
			}
		}

		// Only the in-memory state is raised to 1; PlayerPrefs is not updated here.
		if (Globals.LevelsState["level0"] == 0) { // make first levels unlocked
			Globals.LevelsState["level0"] = 1;
		}

		LoadButtonsState ();

		_timer = Time.time;

		Debug.Log ("width: " + Screen.width + "  height: " + Screen.height);
		Debug.Log ("width: " + Camera.main.pixelWidth + "  height: " + Camera.main.pixelHeight);

		// Stretches only x, dividing the ratio by 0.575. An aspect of 0.75 gives a _scaleCoef of
		// about 1.30, and 0.56 gives about 0.97.
		if (!DebugMode) {
			_scaleCoef = aspectRatio / 0.575f;

			transform.localScale = new Vector3 (_scaleCoef, 1.0f, 1);

		} else {
			transform.localScale = Vector3.one; 
			_currentDevice = device.ipad;
			_scaleCoef = 0.98f;
			Debug.Log ("current device :   ipad2 Debug Mode");
		}

		// Globals.GotoLevels asks to return straight to an episode's grid, and the flag is
		// consumed here. Because _justStart is still true, the GoToLevels call is silent. The
		// state is then set to levels even if GoToLevels2 or GoToLevels3 returned early on a
		// locked episode.
		if (Globals.GotoLevels) {
			Globals.GotoLevels = false;

			Debug.Log ("Current episode in menu: " + Globals.CurrentEpisode);

			switch (Globals.CurrentEpisode) {
			case Globals.Episode.first:
				GoToLevels1 ();
				break;
			case Globals.Episode.second:
				GoToLevels2 ();
				break;
			case Globals.Episode.third:
				GoToLevels3 ();
				break;
			}
			_currentState = state.levels;

		}

		// While Globals.AlreadyStarted is unset, the windows stay closed and the flag gets set.
		// Once it is set, each later Start opens the windows at once.
		if (!Globals.AlreadyStarted) {
			Globals.AlreadyStarted = true;

		} else {
			OpenWindows ();
		}

		Debug.Log ("Language:  " + Application.systemLanguage);

		// A stored choice is used as it is. Only when none is stored does the switch below pick the
		// language from the system setting, and Language stores that choice.
		if (PlayerPrefs.HasKey ("Language")) {
			// Re-applying the stored code also writes the same value back to PlayerPrefs and
			// refreshes localised objects.
			Language (PlayerPrefs.GetString ("Language"));
			return;
		}

		// System languages not listed here fall back to eng through the default case.
		switch (Application.systemLanguage) {
		case SystemLanguage.Russian:
			Language ("rus");
			break;
		case SystemLanguage.English:
			Language ("eng");
			break;
		case SystemLanguage.Italian:
			Language ("itl");
			break;
		case SystemLanguage.Spanish:
			Language ("spn");
			break;
		case SystemLanguage.Chinese: 
			Language ("chn");
			break;
		case SystemLanguage.German: 
			Language ("ger");
			break;
		case SystemLanguage.French: 
			Language ("frn");
			break;
		case SystemLanguage.Japanese: 
			Language ("jpn");
			break;
		case SystemLanguage.Korean: 
			Language ("kor");
			break;
		default: 
			Language ("eng");
			break;
		}
	}

	/// <summary>
	/// Handles the debug keys, then eases the menu root toward the target of _currentState.
	/// Clearing _justStart here, after Start has run, lets later handler calls play the button
	/// sound.
	/// </summary>
	private void Update ()
	{
		_justStart = false;

		// M and N jump to the episode 2 and 3 grids without the lock check and the _goLevels gate
		// that GoToLevels2 and GoToLevels3 use.
		if (Input.GetKeyDown (KeyCode.M)) {
			Debug.Log ("Scale coef:  " + _scaleCoef);
			_currentState = state.levels;
			LevelsGrid.transform.position = new Vector3 (-1.14f * _scaleCoef, 0, 0);

			if (Globals.GetCollectedFishes (2) >= _bonusLevelFishNeed) {
				UISlicedSprite bonusLevelSprite2 = BonusLevel2.transform.FindChild ("Background").GetComponent<UISlicedSprite> ();
				bonusLevelSprite2.spriteName = "Bonus fish";
				bonusLevelSprite2.transform.localScale = new Vector3 (100, 80, 1);	
			}
		}
		if (Input.GetKeyDown (KeyCode.N)) {
			_currentState = state.levels;
			LevelsGrid.transform.position = new Vector3 (-2.28f * _scaleCoef, 0, 0);

			if (Globals.GetCollectedFishes (3) >= _bonusLevelFishNeed) {
				UISlicedSprite bonusLevelSprite3 = BonusLevel3.transform.FindChild ("Background").GetComponent<UISlicedSprite> ();
				bonusLevelSprite3.spriteName = "Bonus fish";
				bonusLevelSprite3.transform.localScale = new Vector3 (100, 80, 1);	
			}
		}
		// Marks the first 40 levels with value 3 in memory and stores 4 in PlayerPrefs. The
		// buttons are not redrawn, so the grid reflects this only after Start reloads progress.
		if (Input.GetKeyDown (KeyCode.L)) { // UNLOCK ALL
			for (int i = 0; i < 40; i++) {
				Globals.LevelsState ["level" + i] = 3;
				PlayerPrefs.SetInt ("level" + i, 4);
			}
		}
		// Stored values are 1 for an opened level plus one per fish, so each positive value adds
		// value - 1. For example, stored values 4, 2 and 0 give 3 + 1 + 0 = 4.
		if (Input.GetKeyDown (KeyCode.I)) { // count fish 1
			int sumFish = 0;
			for (int i = 0; i < Globals.MaxEpisodeLevels; i++) {
				if (PlayerPrefs.HasKey ("level" + i)) {
					int fish = PlayerPrefs.GetInt ("level" + i);
					if (fish > 0) {
						sumFish += fish - 1;
					}
				}
			}
			Debug.Log ("Fishes in episode 1:  " + sumFish);
		}
		// Deletes every PlayerPrefs key, including Language, Music and Sfx. Globals is not
		// touched, so the change shows only after Start runs again.
		if (Input.GetKeyDown (KeyCode.C)) { // CLEAR ALL
			PlayerPrefs.DeleteAll ();
			Debug.Log ("All keys are cleared");
		}

		switch (_currentState) {
		// After _introDelay seconds the intro hands over to the menu in a single frame.
		case state.intro: 
			if (_timer + _introDelay < Time.time) {
				_alphaTemp = Mathf.Lerp (_alphaTemp, 0.0f, Time.deltaTime);
				_currentState = state.menu;
			}
			break;
		// Lerp by Time.deltaTime * _speed eases the root toward each target, slowing as it nears
		// it, and keeps z unchanged. It keeps running every frame after arrival.
		case state.menu:
			transform.localPosition = Vector3.Lerp (transform.localPosition, new Vector3 (0f, 0f, transform.localPosition.z), Time.deltaTime * _speed);
			break;
		// Levels screen: the root slides to local y -710.
		case state.levels:
			transform.localPosition = Vector3.Lerp (transform.localPosition, new Vector3 (0f, -710f, transform.localPosition.z), Time.deltaTime * _speed);
			break;
		// Windows and options share one x target, scaled by _scaleCoef so the offset follows the
		// stretched width. With a _scaleCoef of 1.30 the target is -410 * 1.30 = -533.
		case state.windows:
			transform.localPosition = Vector3.Lerp (transform.localPosition, new Vector3 (-410f * _scaleCoef, 0f, transform.localPosition.z), Time.deltaTime * _speed);
			break;
		case state.options:
			transform.localPosition = Vector3.Lerp (transform.localPosition, new Vector3 (-410f * _scaleCoef, 0f, transform.localPosition.z), Time.deltaTime * _speed);
			break;
		}
	}

	/// <summary>
	/// Loads the saved music and effects levels, defaulting each to 3 when no key exists, then
	/// applies them through SetVolume. SetVolume stays silent here because _justStart is true.
	/// </summary>
	private void InitVolume ()
	{
		if (PlayerPrefs.HasKey ("Music")) {
			Globals.MusicVolume = PlayerPrefs.GetInt ("Music");
		} else {
			Globals.MusicVolume = 3; // max
		}
		if (PlayerPrefs.HasKey ("Sfx")) {
			Globals.SfxVolume = PlayerPrefs.GetInt ("Sfx");
		} else {
			Globals.SfxVolume = 3; // max
		}
		SetVolume ();
	}

	/// <summary>
	/// Applies Globals.MusicVolume and Globals.SfxVolume to the MusicPlayer source and the
	/// Sfx-tagged source, each divided by its coefficient in Globals, and redraws two five-step
	/// meters. Options_4 to Options_8 form the music meter and Options_9 to Options_13 the effects
	/// meter.
	/// </summary>
	private void SetVolume ()
	{
		// Both audio objects are located by name or tag on every call, so they must exist whenever
		// the volume changes.
		AudioSource musicAudioSource = GameObject.Find ("MusicPlayer").GetComponent<AudioSource> ();
		AudioSource sfxAudioSource = GameObject.FindGameObjectWithTag ("Sfx").GetComponent<AudioSource> ();

		musicAudioSource.volume = Globals.MusicVolume / Globals.MusicCoef;
		sfxAudioSource.volume = Globals.SfxVolume / Globals.SfxCoef;

		tk2dSprite musicLevel1 = GameObject.Find ("Options_4").GetComponent<tk2dSprite> ();
		tk2dSprite musicLevel2 = GameObject.Find ("Options_5").GetComponent<tk2dSprite> ();
		tk2dSprite musicLevel3 = GameObject.Find ("Options_6").GetComponent<tk2dSprite> ();
		tk2dSprite musicLevel4 = GameObject.Find ("Options_7").GetComponent<tk2dSprite> ();
		tk2dSprite musicLevel5 = GameObject.Find ("Options_8").GetComponent<tk2dSprite> ();

		tk2dSprite sfxLevel1 = GameObject.Find ("Options_9").GetComponent<tk2dSprite> ();
		tk2dSprite sfxLevel2 = GameObject.Find ("Options_10").GetComponent<tk2dSprite> ();
		tk2dSprite sfxLevel3 = GameObject.Find ("Options_11").GetComponent<tk2dSprite> ();
		tk2dSprite sfxLevel4 = GameObject.Find ("Options_12").GetComponent<tk2dSprite> ();
		tk2dSprite sfxLevel5 = GameObject.Find ("Options_13").GetComponent<tk2dSprite> ();

		// Level n (0 to 5) shows FishGold on the first n steps and BonusFishS on the rest; for
		// example, level 3 lights steps 1 to 3. Any other value leaves the sprites as they were.
		switch (Globals.MusicVolume) {
		case 0:
			// Sprite ids are looked up through musicLevel1 for every step, including the effects
			// meter, so all ten sprites must share its sprite collection.
			musicLevel1.spriteId = musicLevel1.GetSpriteIdByName ("BonusFishS");
			musicLevel2.spriteId = musicLevel1.GetSpriteIdByName ("BonusFishS");
			musicLevel3.spriteId = musicLevel1.GetSpriteIdByName ("BonusFishS");
			musicLevel4.spriteId = musicLevel1.GetSpriteIdByName ("BonusFishS");
			musicLevel5.spriteId = musicLevel1.GetSpriteIdByName ("BonusFishS");
			break;
		case 1:
			musicLevel1.spriteId = musicLevel1.GetSpriteIdByName ("FishGold");
			musicLevel2.spriteId = musicLevel1.GetSpriteIdByName ("BonusFishS");
			musicLevel3.spriteId = musicLevel1.GetSpriteIdByName ("BonusFishS");
			musicLevel4.spriteId = musicLevel1.GetSpriteIdByName ("BonusFishS");
			musicLevel5.spriteId = musicLevel1.GetSpriteIdByName ("BonusFishS");
			break;
		case 2:
			musicLevel1.spriteId = musicLevel1.GetSpriteIdByName ("FishGold");
			musicLevel2.spriteId = musicLevel1.GetSpriteIdByName ("FishGold");
			musicLevel3.spriteId = musicLevel1.GetSpriteIdByName ("BonusFishS");
			musicLevel4.spriteId = musicLevel1.GetSpriteIdByName ("BonusFishS");
			musicLevel5.spriteId = musicLevel1.GetSpriteIdByName ("BonusFishS");
			break;
		case 3:
			musicLevel1.spriteId = musicLevel1.GetSpriteIdByName ("FishGold");
			musicLevel2.spriteId = musicLevel1.GetSpriteIdByName ("FishGold");
			musicLevel3.spriteId = musicLevel1.GetSpriteIdByName ("FishGold");
			musicLevel4.spriteId = musicLevel1.GetSpriteIdByName ("BonusFishS");
			musicLevel5.spriteId = musicLevel1.GetSpriteIdByName ("BonusFishS");
			break;
		case 4:
			musicLevel1.spriteId = musicLevel1.GetSpriteIdByName ("FishGold");
			musicLevel2.spriteId = musicLevel1.GetSpriteIdByName ("FishGold");
			musicLevel3.spriteId = musicLevel1.GetSpriteIdByName ("FishGold");
			musicLevel4.spriteId = musicLevel1.GetSpriteIdByName ("FishGold");
			musicLevel5.spriteId = musicLevel1.GetSpriteIdByName ("BonusFishS");
			break;
		case 5:
			musicLevel1.spriteId = musicLevel1.GetSpriteIdByName ("FishGold");
			musicLevel2.spriteId = musicLevel1.GetSpriteIdByName ("FishGold");
			musicLevel3.spriteId = musicLevel1.GetSpriteIdByName ("FishGold");
			musicLevel4.spriteId = musicLevel1.GetSpriteIdByName ("FishGold");
			musicLevel5.spriteId = musicLevel1.GetSpriteIdByName ("FishGold");
			break;
		}

		// Same mapping as the music meter, applied to the effects level.
		switch (Globals.SfxVolume) {
		case 0:
			sfxLevel1.spriteId = musicLevel1.GetSpriteIdByName ("BonusFishS");
			sfxLevel2.spriteId = musicLevel1.GetSpriteIdByName ("BonusFishS");
			sfxLevel3.spriteId = musicLevel1.GetSpriteIdByName ("BonusFishS");
			sfxLevel4.spriteId = musicLevel1.GetSpriteIdByName ("BonusFishS");
			sfxLevel5.spriteId = musicLevel1.GetSpriteIdByName ("BonusFishS");
			break;
		case 1:
			sfxLevel1.spriteId = musicLevel1.GetSpriteIdByName ("FishGold");
			sfxLevel2.spriteId = musicLevel1.GetSpriteIdByName ("BonusFishS");
			sfxLevel3.spriteId = musicLevel1.GetSpriteIdByName ("BonusFishS");
			sfxLevel4.spriteId = musicLevel1.GetSpriteIdByName ("BonusFishS");
			sfxLevel5.spriteId = musicLevel1.GetSpriteIdByName ("BonusFishS");
			break;
		case 2:
			sfxLevel1.spriteId = musicLevel1.GetSpriteIdByName ("FishGold");
			sfxLevel2.spriteId = musicLevel1.GetSpriteIdByName ("FishGold");
			sfxLevel3.spriteId = musicLevel1.GetSpriteIdByName ("BonusFishS");
			sfxLevel4.spriteId = musicLevel1.GetSpriteIdByName ("BonusFishS");
			sfxLevel5.spriteId = musicLevel1.GetSpriteIdByName ("BonusFishS");
			break;
		case 3:
			sfxLevel1.spriteId = musicLevel1.GetSpriteIdByName ("FishGold");
			sfxLevel2.spriteId = musicLevel1.GetSpriteIdByName ("FishGold");
			sfxLevel3.spriteId = musicLevel1.GetSpriteIdByName ("FishGold");
			sfxLevel4.spriteId = musicLevel1.GetSpriteIdByName ("BonusFishS");
			sfxLevel5.spriteId = musicLevel1.GetSpriteIdByName ("BonusFishS");
			break;
		case 4:
			sfxLevel1.spriteId = musicLevel1.GetSpriteIdByName ("FishGold");
			sfxLevel2.spriteId = musicLevel1.GetSpriteIdByName ("FishGold");
			sfxLevel3.spriteId = musicLevel1.GetSpriteIdByName ("FishGold");
			sfxLevel4.spriteId = musicLevel1.GetSpriteIdByName ("FishGold");
			sfxLevel5.spriteId = musicLevel1.GetSpriteIdByName ("BonusFishS");
			break;
		case 5:
			sfxLevel1.spriteId = musicLevel1.GetSpriteIdByName ("FishGold");
			sfxLevel2.spriteId = musicLevel1.GetSpriteIdByName ("FishGold");
			sfxLevel3.spriteId = musicLevel1.GetSpriteIdByName ("FishGold");
			sfxLevel4.spriteId = musicLevel1.GetSpriteIdByName ("FishGold");
			sfxLevel5.spriteId = musicLevel1.GetSpriteIdByName ("FishGold");
			break;
		}

		// Skipped during Start, so restoring settings makes no click.
		if (_sfxManager != null && !_justStart) {
			_sfxManager.PlayShot ("Button");
		}

	}

	/// <summary>
	/// Takes a three-letter code such as eng or rus. For a known code it sets
	/// Globals.CurrentLanguage, greys every flag but the chosen one, moves FlagSelector onto it and
	/// stores the code under Language; each known code touches all nine Flag_ objects, so all must
	/// exist. An unrecognised code changes none of these but still triggers the refresh at the end.
	/// </summary>
	private void Language (string language)
	{
		if (_sfxManager != null && !_justStart) {
			_sfxManager.PlayShot ("Button");
		}

		GameObject flagchn = GameObject.Find ("Flag_chn");
		GameObject flagrus = GameObject.Find ("Flag_rus");
		GameObject flageng = GameObject.Find ("Flag_eng");
		GameObject flagger = GameObject.Find ("Flag_ger");
		GameObject flagspn = GameObject.Find ("Flag_spn");
		GameObject flagkor = GameObject.Find ("Flag_kor");
		GameObject flagjpn = GameObject.Find ("Flag_jpn");
		GameObject flagfrn = GameObject.Find ("Flag_frn");
		GameObject flagitl = GameObject.Find ("Flag_itl");

		Vector3 selectorPos = new Vector3 ();

		switch (language) {
		case "chn":
			Globals.CurrentLanguage = Globals.Language.chn;
			selectorPos = flagchn.transform.position;
			flagchn.GetComponent<tk2dSprite> ().color = Color.white;
			flagrus.GetComponent<tk2dSprite> ().color = Color.grey;
			flageng.GetComponent<tk2dSprite> ().color = Color.grey;
			flagger.GetComponent<tk2dSprite> ().color = Color.grey;
			flagspn.GetComponent<tk2dSprite> ().color = Color.grey;
			flagkor.GetComponent<tk2dSprite> ().color = Color.grey;
			flagjpn.GetComponent<tk2dSprite> ().color = Color.grey;
			flagfrn.GetComponent<tk2dSprite> ().color = Color.grey;
			flagitl.GetComponent<tk2dSprite> ().color = Color.grey;
			// Only x and y come from the flag, so the selector keeps its own depth.
			FlagSelector.transform.position = new Vector3 (selectorPos.x, selectorPos.y, FlagSelector.transform.position.z);
			PlayerPrefs.SetString ("Language", "chn");
			break;
		case "rus":
			Globals.CurrentLanguage = Globals.Language.rus;
			selectorPos = flagrus.transform.position;
			flagchn.GetComponent<tk2dSprite> ().color = Color.grey;
			flagrus.GetComponent<tk2dSprite> ().color = Color.white;
			flageng.GetComponent<tk2dSprite> ().color = Color.grey;
			flagger.GetComponent<tk2dSprite> ().color = Color.grey;
			flagspn.GetComponent<tk2dSprite> ().color = Color.grey;
			flagkor.GetComponent<tk2dSprite> ().color = Color.grey;
			flagjpn.GetComponent<tk2dSprite> ().color = Color.grey;
			flagfrn.GetComponent<tk2dSprite> ().color = Color.grey;
			flagitl.GetComponent<tk2dSprite> ().color = Color.grey;
			FlagSelector.transform.position = new Vector3 (selectorPos.x, selectorPos.y, FlagSelector.transform.position.z);
			PlayerPrefs.SetString ("Language", "rus");

			break;
		case "eng":
			Globals.CurrentLanguage = Globals.Language.eng;
			selectorPos = flageng.transform.position;
			flagchn.GetComponent<tk2dSprite> ().color = Color.grey;
			flagrus.GetComponent<tk2dSprite> ().color = Color.grey;
			flageng.GetComponent<tk2dSprite> ().color = Color.white;
			flagger.GetComponent<tk2dSprite> ().color = Color.grey;
			flagspn.GetComponent<tk2dSprite> ().color = Color.grey;
			flagkor.GetComponent<tk2dSprite> ().color = Color.grey;
			flagjpn.GetComponent<tk2dSprite> ().color = Color.grey;
			flagfrn.GetComponent<tk2dSprite> ().color = Color.grey;
			flagitl.GetComponent<tk2dSprite> ().color = Color.grey;
			FlagSelector.transform.position = new Vector3 (selectorPos.x, selectorPos.y, FlagSelector.transform.position.z);
			PlayerPrefs.SetString ("Language", "eng");
			break;
		case "ger":
			Globals.CurrentLanguage = Globals.Language.ger;
			selectorPos = flagger.transform.position;
			flagchn.GetComponent<tk2dSprite> ().color = Color.grey;
			flagrus.GetComponent<tk2dSprite> ().color = Color.grey;
			flageng.GetComponent<tk2dSprite> ().color = Color.grey;
			flagger.GetComponent<tk2dSprite> ().color = Color.white;
			flagspn.GetComponent<tk2dSprite> ().color = Color.grey;
			flagkor.GetComponent<tk2dSprite> ().color = Color.grey;
			flagjpn.GetComponent<tk2dSprite> ().color = Color.grey;
			flagfrn.GetComponent<tk2dSprite> ().color = Color.grey;
			flagitl.GetComponent<tk2dSprite> ().color = Color.grey;
			FlagSelector.transform.position = new Vector3 (selectorPos.x, selectorPos.y, FlagSelector.transform.position.z);
			PlayerPrefs.SetString ("Language", "ger");
			break;
		case "spn": 
			Globals.CurrentLanguage = Globals.Language.spn;
			selectorPos = flagspn.transform.position;
			flagchn.GetComponent<tk2dSprite> ().color = Color.grey;
			flagrus.GetComponent<tk2dSprite> ().color = Color.grey;
			flageng.GetComponent<tk2dSprite> ().color = Color.grey;
			flagger.GetComponent<tk2dSprite> ().color = Color.grey;
			flagspn.GetComponent<tk2dSprite> ().color = Color.white;
			flagkor.GetComponent<tk2dSprite> ().color = Color.grey;
			flagjpn.GetComponent<tk2dSprite> ().color = Color.grey;
			flagfrn.GetComponent<tk2dSprite> ().color = Color.grey;
			flagitl.GetComponent<tk2dSprite> ().color = Color.grey;
			FlagSelector.transform.position = new Vector3 (selectorPos.x, selectorPos.y, FlagSelector.transform.position.z);
			PlayerPrefs.SetString ("Language", "spn");
			break;
		case "kor":
			Globals.CurrentLanguage = Globals.Language.kor;
			selectorPos = flagkor.transform.position;
			flagchn.GetComponent<tk2dSprite> ().color = Color.grey;
			flagrus.GetComponent<tk2dSprite> ().color = Color.grey;
			flageng.GetComponent<tk2dSprite> ().color = Color.grey;
			flagger.GetComponent<tk2dSprite> ().color = Color.grey;
			flagspn.GetComponent<tk2dSprite> ().color = Color.grey;
			flagkor.GetComponent<tk2dSprite> ().color = Color.white;
			flagjpn.GetComponent<tk2dSprite> ().color = Color.grey;
			flagfrn.GetComponent<tk2dSprite> ().color = Color.grey;
			flagitl.GetComponent<tk2dSprite> ().color = Color.grey;
			FlagSelector.transform.position = new Vector3 (selectorPos.x, selectorPos.y, FlagSelector.transform.position.z);
			PlayerPrefs.SetString ("Language", "kor");
			break;
		case "jpn":
			Globals.CurrentLanguage = Globals.Language.jpn;
			selectorPos = flagjpn.transform.position;
			flagchn.GetComponent<tk2dSprite> ().color = Color.grey;
			flagrus.GetComponent<tk2dSprite> ().color = Color.grey;
			flageng.GetComponent<tk2dSprite> ().color = Color.grey;
			flagger.GetComponent<tk2dSprite> ().color = Color.grey;
			flagspn.GetComponent<tk2dSprite> ().color = Color.grey;
			flagkor.GetComponent<tk2dSprite> ().color = Color.grey;
			flagjpn.GetComponent<tk2dSprite> ().color = Color.white;
			flagfrn.GetComponent<tk2dSprite> ().color = Color.grey;
			flagitl.GetComponent<tk2dSprite> ().color = Color.grey;
			FlagSelector.transform.position = new Vector3 (selectorPos.x, selectorPos.y, FlagSelector.transform.position.z);
			PlayerPrefs.SetString ("Language", "jpn");
			break;
		case "frn":
			Globals.CurrentLanguage = Globals.Language.frn;
			selectorPos = flagfrn.transform.position;
			flagchn.GetComponent<tk2dSprite> ().color = Color.grey;
			flagrus.GetComponent<tk2dSprite> ().color = Color.grey;
			flageng.GetComponent<tk2dSprite> ().color = Color.grey;
			flagger.GetComponent<tk2dSprite> ().color = Color.grey;
			flagspn.GetComponent<tk2dSprite> ().color = Color.grey;
			flagkor.GetComponent<tk2dSprite> ().color = Color.grey;
			flagjpn.GetComponent<tk2dSprite> ().color = Color.grey;
			flagfrn.GetComponent<tk2dSprite> ().color = Color.white;
			flagitl.GetComponent<tk2dSprite> ().color = Color.grey;
			FlagSelector.transform.position = new Vector3 (selectorPos.x, selectorPos.y, FlagSelector.transform.position.z);
			PlayerPrefs.SetString ("Language", "frn");
			break;
		case "itl":
			Globals.CurrentLanguage = Globals.Language.itl;
			selectorPos = flagitl.transform.position;
			flagchn.GetComponent<tk2dSprite> ().color = Color.grey;
			flagrus.GetComponent<tk2dSprite> ().color = Color.grey;
			flageng.GetComponent<tk2dSprite> ().color = Color.grey;
			flagger.GetComponent<tk2dSprite> ().color = Color.grey;
			flagspn.GetComponent<tk2dSprite> ().color = Color.grey;
			flagkor.GetComponent<tk2dSprite> ().color = Color.grey;
			flagjpn.GetComponent<tk2dSprite> ().color = Color.grey;
			flagfrn.GetComponent<tk2dSprite> ().color = Color.grey;
			flagitl.GetComponent<tk2dSprite> ().color = Color.white;
			FlagSelector.transform.position = new Vector3 (selectorPos.x, selectorPos.y, FlagSelector.transform.position.z);
			PlayerPrefs.SetString ("Language", "itl");
			break;
		}

		// Sends ApplyLocalisation to every active GameObject. FindObjectsOfType skips inactive
		// objects, so those are not refreshed, and DontRequireReceiver ignores objects that lack
		// the method.
		foreach (GameObject go in GameObject.FindObjectsOfType(typeof(GameObject)))
		{
			go.SendMessage("ApplyLocalisation", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Takes the chosen step as text; Int32.Parse throws on anything that is not a number. Pressing
	/// step 1 while already at 1 drops the level to 0, so the lowest step toggles mute: 1 then 1
	/// gives 0, while 3 then 1 gives 1. The result is stored and redrawn through SetVolume.
	/// </summary>
	private void Music (string volume)
	{
		int vol = Int32.Parse (volume);
		if (vol == 1 && Globals.MusicVolume == 1) {
			vol = 0;
		}
		Globals.MusicVolume = vol;
		PlayerPrefs.SetInt ("Music", vol);
		SetVolume ();
	}

	/// <summary>
	/// Same toggle, save and redraw as Music, applied to the effects level under the key Sfx.
	/// </summary>
	private void Sfx (string volume)
	{
		int vol = Int32.Parse (volume);
		if (vol == 1 && Globals.SfxVolume == 1) {
			vol = 0;
		}
		Globals.SfxVolume = vol;
		PlayerPrefs.SetInt ("Sfx", vol);
		SetVolume ();
	}

	/// <summary>
	/// Returns to the main menu position. The sound here does not check _justStart.
	/// </summary>
	private void BackToMM ()
	{
		_currentState = state.menu;
	
		if (_sfxManager != null) {
			_sfxManager.PlayShot ("Button");
		}
	}

	/// <summary>
	/// Uses the windows screen position and swaps the visible set to the credits objects.
	/// </summary>
	private void Credits ()
	{
		_currentState = state.windows;

		if (_sfxManager != null) {
			_sfxManager.PlayShot ("Button");
		}

		foreach (GameObject go in CreditsObjects) {
			go.SetActive (true);
		}

		foreach (GameObject go in OptionsObjects) {
			go.SetActive (false);
		}
	}

	/// <summary>
	/// Mirrors Credits: it sets the options state, hides the credits objects and shows the options
	/// objects. Both states ease to the same position.
	/// </summary>
	private void Options ()
	{
		if (_sfxManager != null) {
			_sfxManager.PlayShot ("Button");
		}

		_currentState = state.options;
		foreach (GameObject go in CreditsObjects) {
			go.SetActive (false);
		}
		
		foreach (GameObject go in OptionsObjects) {
			go.SetActive (true);
		}
	}

	/// <summary>
	/// Slides to the episode windows and opens them through OpenWindows, which decides which
	/// windows unlock.
	/// </summary>
	private void GoToWindows ()
	{
		_currentState = state.windows;
		OpenWindows ();

		LabelEpisode1.SetActive (true);

		if (_sfxManager != null) {
			_sfxManager.PlayShot ("Button");
		}
	}

	/// <summary>
	/// Opens the episode 1 grid, which has no lock check. The _goLevels gate and its two-second
	/// reset come first, so a second call within that time returns before any sound or movement.
	/// </summary>
	private void GoToLevels1 ()
	{
		if (_goLevels) {
			return;
		}
		_goLevels = true;
		StartCoroutine (ReactivateGoLevels (2.0f));

		if (_sfxManager != null && !_justStart) {
			_sfxManager.PlayShot ("Button");

		}
		_currentState = state.levels;
		// Episode 1 sits at x 0, with no scaling.
		LevelsGrid.transform.position = Vector3.zero;

		Debug.Log ("Function GoToLevels1");

		// With at least 55 fish collected in episode 1, the bonus button's background swaps to the
		// fish sprite at 100 by 80. Below that it keeps whatever the scene has.
		if (Globals.GetCollectedFishes (1) >= _bonusLevelFishNeed) {
			UISlicedSprite bonusLevelSprite1 = BonusLevel1.transform.FindChild ("Background").GetComponent<UISlicedSprite> ();
			bonusLevelSprite1.spriteName = "Bonus fish";
			bonusLevelSprite1.transform.localScale = new Vector3 (100, 80, 1);	
		}
	}

	/// <summary>
	/// Uses the same gate as GoToLevels1. The episode 2 grid then opens only when every level with
	/// an index below Globals.MaxEpisodeLevels has a value of at least 2, meaning one fish or more.
	/// </summary>
	private void GoToLevels2 ()
	{
		if (_goLevels) {
			return;
		}
		_goLevels = true;
		StartCoroutine (ReactivateGoLevels (2.0f));

		if (_sfxManager != null && !_justStart) {
			_sfxManager.PlayShot ("Button");
		}

		// A locked episode still sets _goLevels and plays the sound, but leaves _currentState and
		// the grid unchanged.
		for (int i = 0; i < Globals.MaxEpisodeLevels; i++) { // lock level 2 if not all level 1 are completed
			if (Globals.LevelsState ["level" + i] < 2) {
				return;
			}
		}
		_currentState = state.levels;
		// The offset is -1.14 * _scaleCoef, for example -1.48 when _scaleCoef is 1.30.
		LevelsGrid.transform.position = new Vector3 (-1.14f * _scaleCoef, 0, 0); 

		if (Globals.GetCollectedFishes (2) >= _bonusLevelFishNeed) {
			UISlicedSprite bonusLevelSprite2 = BonusLevel2.transform.FindChild ("Background").GetComponent<UISlicedSprite> ();
			bonusLevelSprite2.spriteName = "Bonus fish";
			bonusLevelSprite2.transform.localScale = new Vector3 (100, 80, 1);	
		}
	}

	/// <summary>
	/// Works like GoToLevels2 for episode 3. The lock check covers indices from
	/// Globals.MaxEpisodeLevels up to 39, the same range OpenWindows uses for the third window.
	/// </summary>
	private void GoToLevels3 ()
	{
		if (_goLevels) {
			return;
		}
		_goLevels = true;
		StartCoroutine (ReactivateGoLevels(2.0f));

		if (_sfxManager != null && !_justStart) {
			_sfxManager.PlayShot ("Button");
		}

		for (int i = Globals.MaxEpisodeLevels; i < 40; i++) { // lock level 3 if not all level 2 are completed
			if (Globals.LevelsState ["level" + i] < 2) {
				Debug.Log ("Function GoToLevels3 return  level" + i + Globals.LevelsState ["level" + i]);
				return;
			}
		}
		_currentState = state.levels;
		// Twice the episode 2 offset: -2.96 when _scaleCoef is 1.30.
		LevelsGrid.transform.position = new Vector3 (-2.28f * _scaleCoef, 0, 0);

		if (Globals.GetCollectedFishes (3) >= _bonusLevelFishNeed) {
			UISlicedSprite bonusLevelSprite3 = BonusLevel3.transform.FindChild ("Background").GetComponent<UISlicedSprite> ();
			bonusLevelSprite3.spriteName = "Bonus fish";
			bonusLevelSprite3.transform.localScale = new Vector3 (100, 80, 1);	
		}
	}

	/// <summary>
	/// Clears _goLevels after delay seconds; WaitForSeconds counts scaled game time, so a
	/// Time.timeScale of 0 holds the gate.
	/// </summary>
	private IEnumerator ReactivateGoLevels (float delay)
	{
		yield return new WaitForSeconds (delay);
		_goLevels = false;
	}

	/// <summary>
	/// Maps a level button number, passed as text, to a scene and loads it. The order is not
	/// sequential: button 1 loads Level4, and button 2 loads Level59, or Level10 in FreeMode.
	/// Numbers outside 1 to 63 load nothing.
	/// </summary>
	private void Level (string levelNum)
	{
		// TryParse overwrites lvlInt, with 0 when the text is not a number, so the FreeMode gate
		// blocks only numbers above 5. Int32.Parse in the switch throws on such text.
		int lvlInt = 100;
		Int32.TryParse (levelNum, out lvlInt);

		if (Globals.FreeMode && lvlInt > 5) {
		    return;
	    }

		switch (Int32.Parse (levelNum)) {
		case 1: 
		    Application.LoadLevel ("Level4");
			break;
		case 2:
			if (FreeMode) {
				Application.LoadLevel ("Level10");
			} else {
				Application.LoadLevel ("Level59");
			}
			break;
		case 3:
			if (FreeMode) {
				Application.LoadLevel ("Level8");
			} else {
				Application.LoadLevel ("Level5");
			}
		    break;
		case 4:
			if (FreeMode) {
				Application.LoadLevel ("Level23");
			} else {
				Application.LoadLevel("Level6");
			}
			break;
		case 5:
			if (FreeMode) {
				Application.LoadLevel ("Level42");
			} else {
				Application.LoadLevel("Level49");
			}
			break;
		case 6:
			Application.LoadLevel ("Level12");
			break;
		case 7:
		    Application.LoadLevel ("Level13");
			break;
		case 8:
		    Application.LoadLevel ("Level17");
			break;
		case 9: 
		    Application.LoadLevel ("Level23");
			break;
		case 10:
		    Application.LoadLevel ("Level60");
			break;
		case 11: 
		    Application.LoadLevel ("Level40");
			break;
		case 12:
		    Application.LoadLevel ("Level21");
			break;
		case 13: 
		    Application.LoadLevel ("Level52");
			break;
		case 14:
		    Application.LoadLevel ("Level20");
			break;
		case 15: 
		    Application.LoadLevel ("Level57");
			break;
		case 16: 
		    Application.LoadLevel ("Level56");
			break;
		case 17:
		    Application.LoadLevel ("Level25");
			break;
		case 18:
		    Application.LoadLevel ("Level39");
			break;
		case 19: 
		    Application.LoadLevel ("Level33");
			break;
		case 20:
		    Application.LoadLevel ("Level18");
			break;
		case 21: 
		    Application.LoadLevel ("Level10");
			break;
		case 22: 
		    Application.LoadLevel ("Level2");
			break;
		case 23: 
		    Application.LoadLevel ("Level7");
			break;
		case 24: 
		    Application.LoadLevel ("Level9");
			break;
		case 25:
		    Application.LoadLevel ("Level42");
			break;
		case 26:
		    Application.LoadLevel ("Level55");
			break;
		case 27: 
		    Application.LoadLevel ("Level11");
			break;
		case 28:
		    Application.LoadLevel ("Level51");
			break;
		case 29: 
		    Application.LoadLevel ("Level48");
			break;
		case 30:
		    Application.LoadLevel ("Level31");
			break;
		case 31:
		    Application.LoadLevel ("Level54");
			break;
		case 32: 
		    Application.LoadLevel ("Level38");
			break;
		case 33:
		    Application.LoadLevel ("Level32");
			break;
		case 34:
		    Application.LoadLevel ("Level47");
			break;
		case 35: 
		    Application.LoadLevel ("Level16");
			break;
		case 36:
		    Application.LoadLevel ("Level22");
			break;
		case 37: 
		    Application.LoadLevel ("Level50");
			break;
		case 38: 
		    Application.LoadLevel ("Level15");
			break;
		case 39:
		    Application.LoadLevel ("Level35");
			break;
		case 40:
		    Application.LoadLevel ("Level45");
			break;
		case 41:
		    Application.LoadLevel ("Level3");
			break;
		case 42: 
		    Application.LoadLevel ("Level1");
			break;
		case 43:
		    Application.LoadLevel ("Level8");
			break;
		case 44:
		    Application.LoadLevel ("Level27");
			break;
		case 45:
		    Application.LoadLevel ("Level44");
			break;
		case 46: 
		    Application.LoadLevel ("Level34");
			break;
		case 47: 
		    Application.LoadLevel ("Level41");
			break;
		case 48: 
		    Application.LoadLevel ("Level14");
			break;
		case 49: 
		    Application.LoadLevel ("Level43");
			break;
		case 50: 
		    Application.LoadLevel ("Level37");
			break;
		case 51: 
		    Application.LoadLevel ("Level30");
			break;
		case 52: 
		    Application.LoadLevel ("Level28");
			break;
		case 53: 
		    Application.LoadLevel ("Level46");
			break;
		case 54: 
		    Application.LoadLevel ("Level58");
			break;
		case 55: 
		    Application.LoadLevel ("Level19");
			break;
		case 56: 
		    Application.LoadLevel ("Level53");
			break;
		case 57: 
		    Application.LoadLevel ("Level26");
			break;
		case 58: 
		    Application.LoadLevel ("Level29");
			break;
		case 59: 
		    Application.LoadLevel ("Level36");
			break;
		case 60: 
		    Application.LoadLevel ("Level24");
			break;
		// Bonus buttons 61 to 63 load only when the matching episode 1, 2 or 3 has at least
		// _bonusLevelFishNeed fish; otherwise the press does nothing.
		case 61: 
		    if (Globals.GetCollectedFishes (1) >= _bonusLevelFishNeed) {
		        Application.LoadLevel ("Level61");
			}
			break;
		case 62: 
		    if (Globals.GetCollectedFishes (2) >= _bonusLevelFishNeed) {
		        Application.LoadLevel ("Level62");
			}
			break;
		case 63: 
		    if (Globals.GetCollectedFishes (3) >= _bonusLevelFishNeed) {
		        Application.LoadLevel ("Level63");
			}
			break;
		}
	}
	
	/// <summary>
	/// Redraws every level button from Globals.LevelsState, then the fish counters of the three
	/// bonus buttons. On page p, button i reads the key level(i + p * Globals.MaxEpisodeLevels); on
	/// page 1, for example, i = 0 reads level{MaxEpisodeLevels}.
	/// </summary>
	private void LoadButtonsState ()
	{
		for (int p = 0; p < Pages.Length; p++) {
			for (int i = 0; i < Globals.MaxEpisodeLevels; i++) {
				string currentLvlButton;
				// Button names use two digits: i = 0 gives ButtonLevel01 and i = 9 gives
				// ButtonLevel10.
				if (i < 9) {
					currentLvlButton = "0" + (i + 1);
				} else {
					currentLvlButton = (i + 1).ToString ();
				}

				if (Globals.LevelsState.ContainsKey ("level" + (i + p * Globals.MaxEpisodeLevels))) {

					UISlicedSprite button = Pages [p].transform.Find ("ButtonLevel" + currentLvlButton).GetComponentInChildren<UISlicedSprite> ();
					UISprite bonus1 = Pages [p].transform.Find ("ButtonLevel" + currentLvlButton).Find ("SpriteBonus1").GetComponent<UISprite> ();
					UISprite bonus2 = Pages [p].transform.Find ("ButtonLevel" + currentLvlButton).Find ("SpriteBonus2").GetComponent<UISprite> ();
					UISprite bonus3 = Pages [p].transform.Find ("ButtonLevel" + currentLvlButton).Find ("SpriteBonus3").GetComponent<UISprite> ();

					// 0 is locked and 1 is opened without fish; 2, 3 and 4 show one, two and three
					// fish. Other values leave the button as placed in the scene.
					switch (Globals.LevelsState ["level" + (i + p * Globals.MaxEpisodeLevels)]) {
					// A locked button uses a 92 by 80 sprite moved 7 units right, and its
					// ButtonScript component is destroyed for the life of this scene instance.
					case 0:
						button.spriteName = "LockedLevel";
						button.transform.localScale = new Vector3 (92, 80, 1);
						button.transform.localPosition = new Vector3 (7, 0, 0);
						bonus1.spriteName = "No bonus";
						bonus2.spriteName = "No bonus";
						bonus3.spriteName = "No bonus";
						Destroy (Pages [p].transform.Find ("ButtonLevel" + currentLvlButton).GetComponent<ButtonScript> ());
						break;
					case 1:
						button.spriteName = "LevelOpened";
						button.transform.localScale = new Vector3 (80, 80, 1);
						button.transform.localPosition = Vector3.zero;
						bonus1.spriteName = "No bonus";
						bonus2.spriteName = "No bonus";
						bonus3.spriteName = "No bonus";
						break;
					case 2:
						button.spriteName = "Level  button";
						button.transform.localScale = new Vector3 (80, 80, 1);
						button.transform.localPosition = Vector3.zero;
						bonus1.spriteName = "Bonus fish";
						bonus2.spriteName = "No bonus";
						bonus3.spriteName = "No bonus";
						break;
					case 3:
						button.spriteName = "Level  button";
						button.transform.localScale = new Vector3 (80, 80, 1);
						button.transform.localPosition = Vector3.zero;
						bonus1.spriteName = "Bonus fish";
						bonus2.spriteName = "Bonus fish";
						bonus3.spriteName = "No bonus";
						break;
					case 4:
						button.spriteName = "Level  button";
						button.transform.localScale = new Vector3 (80, 80, 1);
						button.transform.localPosition = Vector3.zero;
						bonus1.spriteName = "Bonus fish";
						bonus2.spriteName = "Bonus fish";
						bonus3.spriteName = "Bonus fish";
						break;
					}
				
				} else { // no level exist
					// A missing key pauses the editor through Debug.Break. Start fills keys level0
					// to level64, so only higher indices can reach this.
					Debug.Break ();
				}
			}
		}
		Debug.Log ("bonus 1 state:   " + Globals.LevelsState["level60"]);
		Debug.Log ("bonus 2 state:   " + Globals.LevelsState["level61"]);
		Debug.Log ("bonus 3 state:   " + Globals.LevelsState["level62"]);

		UISprite bonus1_1;
		UISprite bonus1_2;
		UISprite bonus1_3;
		bonus1_1 = BonusLevel1.transform.Find ("SpriteBonus1").GetComponent<UISprite> ();
		bonus1_2 = BonusLevel1.transform.Find ("SpriteBonus2").GetComponent<UISprite> ();
		bonus1_3 = BonusLevel1.transform.Find ("SpriteBonus3").GetComponent<UISprite> ();
		// Bonus states use the same 1 to 4 scale. 0 matches no case, so a locked bonus keeps the
		// fish sprites the scene already has.
		switch (Globals.LevelsState["level60"]) {
		case 1:
			bonus1_1.spriteName = "No bonus";
			bonus1_2.spriteName = "No bonus";
			bonus1_3.spriteName = "No bonus";
			break;
		case 2:
			bonus1_1.spriteName = "Bonus fish";
			bonus1_2.spriteName = "No bonus";
			bonus1_3.spriteName = "No bonus";
			break;
		case 3:
			bonus1_1.spriteName = "Bonus fish";
			bonus1_2.spriteName = "Bonus fish";
			bonus1_3.spriteName = "No bonus";
			break;
		case 4:
			bonus1_1.spriteName = "Bonus fish";
			bonus1_2.spriteName = "Bonus fish";
			bonus1_3.spriteName = "Bonus fish";
			break;
		}

		UISprite bonus2_1;
		UISprite bonus2_2;
		UISprite bonus2_3;
		bonus2_1 = BonusLevel2.transform.Find ("SpriteBonus1").GetComponent<UISprite> ();
		bonus2_2 = BonusLevel2.transform.Find ("SpriteBonus2").GetComponent<UISprite> ();
		bonus2_3 = BonusLevel2.transform.Find ("SpriteBonus3").GetComponent<UISprite> ();
		switch (Globals.LevelsState["level61"]) {
		case 1:
			bonus2_1.spriteName = "No bonus";
			bonus2_2.spriteName = "No bonus";
			bonus2_3.spriteName = "No bonus";
			break;
		case 2:
			bonus2_1.spriteName = "Bonus fish";
			bonus2_2.spriteName = "No bonus";
			bonus2_3.spriteName = "No bonus";
			break;
		case 3:
			bonus2_1.spriteName = "Bonus fish";
			bonus2_2.spriteName = "Bonus fish";
			bonus2_3.spriteName = "No bonus";
			break;
		case 4:
			bonus2_1.spriteName = "Bonus fish";
			bonus2_2.spriteName = "Bonus fish";
			bonus2_3.spriteName = "Bonus fish";
			break;
		}

		UISprite bonus3_1;
		UISprite bonus3_2;
		UISprite bonus3_3;
		bonus3_1 = BonusLevel3.transform.Find ("SpriteBonus1").GetComponent<UISprite> ();
		bonus3_2 = BonusLevel3.transform.Find ("SpriteBonus2").GetComponent<UISprite> ();
		bonus3_3 = BonusLevel3.transform.Find ("SpriteBonus3").GetComponent<UISprite> ();
		switch (Globals.LevelsState["level62"]) {
		case 1:
			bonus3_1.spriteName = "No bonus";
			bonus3_2.spriteName = "No bonus";
			bonus3_3.spriteName = "No bonus";
			break;
		case 2:
			bonus3_1.spriteName = "Bonus fish";
			bonus3_2.spriteName = "No bonus";
			bonus3_3.spriteName = "No bonus";
			break;
		case 3:
			bonus3_1.spriteName = "Bonus fish";
			bonus3_2.spriteName = "Bonus fish";
			bonus3_3.spriteName = "No bonus";
			break;
		case 4:
			bonus3_1.spriteName = "Bonus fish";
			bonus3_2.spriteName = "Bonus fish";
			bonus3_3.spriteName = "Bonus fish";
			break;
		}
	}

	/// <summary>
	/// Opens all three episode windows, then closes again those whose preceding range of levels is
	/// not finished. Enabling everything first and disabling afterwards means a window stays open
	/// only when its whole range passes.
	/// </summary>
	private void OpenWindows ()
	{
		LabelEpisode1.SetActive (true);
		LabelEpisode2.SetActive (true);
		LabelEpisode3.SetActive (true);

		WindowShutters1.Play ();
		WindowShutters2.Play ();
		WindowShutters3.Play ();

		GameObject.Find ("ButtonWindow1").GetComponent<BoxCollider> ().enabled = true;
		GameObject.Find ("ButtonWindow2").GetComponent<BoxCollider> ().enabled = true;
		GameObject.Find ("ButtonWindow3").GetComponent<BoxCollider> ().enabled = true;
		// Window 2 needs every index below Globals.MaxEpisodeLevels to be at 2 or more. Each
		// failing level repeats the same reset, with the same effect: label hidden, shutter
		// rewound to frame 0 and stopped, collider disabled.
		for (int i = 0; i < Globals.MaxEpisodeLevels; i++) {
			if (Globals.LevelsState ["level" + i] < 2) {
				LabelEpisode2.SetActive (false);
				WindowShutters2.SetFrame (0);
				WindowShutters2.Stop ();
				GameObject.Find ("ButtonWindow2").GetComponent<BoxCollider> ().enabled = false;
			}
		}
		// Window 3 checks indices from Globals.MaxEpisodeLevels to 39, matching the lock in
		// GoToLevels3. Window 1 has no check here.
		for (int i = Globals.MaxEpisodeLevels; i < 40; i++) {
			if (Globals.LevelsState ["level" + i] < 2) {
				LabelEpisode3.SetActive (false);
				WindowShutters3.SetFrame (0);
				WindowShutters3.Stop ();
				GameObject.Find ("ButtonWindow3").GetComponent<BoxCollider> ().enabled = false;
			}
		}
	}
}
