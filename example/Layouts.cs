// The scenes that Unity's editor would hold, laid out in code for the stand-ins: the menu "NMenu",
// and one level for every other scene name. Art is blank: sprites are names in collections.
using System;
using System.Reflection;
using UnityEngine;

public static partial class Layouts
{
	/// <summary>
	/// The two arrays hold the same nine codes in different orders. Names pairs each base name with
	/// every capitalised code in languages. Menu and Names use flags in lower case for the flag
	/// buttons, their sprites and the value each flag button sends.
	/// </summary>
	static readonly string[] flags = { "chn", "rus", "eng", "ger", "spn", "kor", "jpn", "frn", "itl" };
	static readonly string[] languages = { "Eng", "Rus", "Chn", "Ger", "Spn", "Kor", "Jpn", "Frn", "Itl" };

	public static void Register()
	{
		Host.Layout("NMenu", Menu);
		Host.Layout("MainMenu", MainMenu);
		Host.Layout("Level59", Level59);
		// This call takes no scene name, unlike the three above it.
		Host.Layout(Level);
	}

	/// <summary>
	/// The parent is set before localPosition, so x and y are measured from the parent's origin.
	/// With a null parent they are world coordinates, and z always starts at 0.
	/// </summary>
	public static GameObject Make(string name, float x, float y, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	public static tk2dSprite Sprite(GameObject go, tk2dSpriteCollectionData collection, string name)
	{
		// The collection is assigned before SetSprite, so the name is looked up in that
		// collection.
		tk2dSprite sprite = go.AddComponent<tk2dSprite>();
		sprite.Collection = collection;
		sprite.SetSprite(name);
		return sprite;
	}

	public static BoxCollider Box(GameObject go, float width, float height, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		// The depth is fixed at 1. Width and height are in the object's local units: pixels under
		// the UI root, level units elsewhere.
		box.size = new Vector3(width, height, 1);
		box.isTrigger = trigger;
		return box;
	}

	// A box of that size (a trigger or not) with its sprite, if any.
	public static GameObject Thing(string name, float x, float y, float w, float h, bool trigger, string sprite)
	{
		// The object has no parent. Callers that need one reparent it afterwards, as Gate and the
		// spear do.
		GameObject go = Make(name, x, y, null);
		Box(go, w, h, trigger);
		if (sprite != null) {
			// The sprite comes from Items, so a Thing with a sprite needs LevelBase to have filled
			// Items first.
			Sprite(go, Items, sprite);
		}
		return go;
	}

	public static T Button<T>(GameObject go, string message, string val, GameObject target) where T : Component, new()
	{
		T button = go.AddComponent<T>();
		// Fields are set by name through reflection, so T needs public fields named Message, Val
		// and Target. If one is missing, GetField returns null and the SetValue call throws.
		typeof(T).GetField("Message").SetValue(button, message);
		typeof(T).GetField("Val").SetValue(button, val);
		typeof(T).GetField("Target").SetValue(button, target);
		return button;
	}

	public static AudioClip Clip(string name, float length)
	{
		// Only a name and a length are set. AudioSource.isPlaying uses the length to time the clip
		// after Play.
		return new AudioClip { name = name, length = length };
	}

	// The sound objects: effects (tag Sfx), each unit a clip of its own name, and the music.
	public static void Sounds(string musicName)
	{
		GameObject sfx = Make("Sfx", 0, 0, null);
		sfx.tag = "Sfx";
		sfx.AddComponent<AudioSource>();
		SfxManagerScript manager = sfx.AddComponent<SfxManagerScript>();
		// Each public AudioUnit field gets a one-second clip named after the field with "Sfx"
		// removed; a field named SfxPop, for example, would get a clip named "Pop". Fields of
		// other types are skipped.
		foreach (FieldInfo f in typeof(SfxManagerScript).GetFields()) {
			if (f.FieldType != typeof(AudioUnit)) {
				continue;
			}
			f.SetValue(manager, new AudioUnit { Clip = Clip(f.Name.Replace("Sfx", ""), 1f), Volume = 0.8f });
		}
		// The music object is named "MusicPlayer" in the menu and "Music" in levels. In both it is
		// tagged Music.
		GameObject music = Make(musicName, 0, 0, null);
		music.tag = "Music";
		music.AddComponent<AudioSource>();
		MusicPlayer player = music.AddComponent<MusicPlayer>();
		player.track1 = Clip("Track1", 90f);
		player.track2 = Clip("Track2", 80f);
		player.track3 = Clip("Track3", 70f);
	}

	public static Camera MainCamera(float size)
	{
		GameObject go = Make("Main Camera", 0, 0, null);
		go.tag = "MainCamera";
		// The camera is moved to z -1000, behind everything else: level pieces at 0, the HUD at
		// -10, the polaroid frame at -300 and the background at 500.
		go.transform.position = new Vector3(0, 0, -1000);
		Camera camera = go.AddComponent<Camera>();
		camera.orthographicSize = size;
		return camera;
	}

	// The menu on NGUI's root, in pixels: the main page, the episode windows, three pages of level
	// buttons with the bonus levels, credits and options with volume indicators and language flags.
	static void Menu()
	{
		MainCamera(1f);
		Sounds("MusicPlayer");
		tk2dSpriteCollectionData collection = new tk2dSpriteCollectionData(Names("FishGold", "BonusFishS", "Flag", "Selector", "Shutters", "Title"));
		GameObject root = Make("UI Root", 0, 0, null);
		// With orthographic size 1 the view is 2 units high. Scaling the root by 2/1136 makes 1136
		// pixels fill that height, which matches Screen.height, so child positions read as pixels
		// from the screen centre.
		root.transform.localScale = new Vector3(2f / 1136, 2f / 1136, 1);
		GameObject menuObject = Make("Menu", 0, 0, root.transform);
		MenuState menu = menuObject.AddComponent<MenuState>();

		// Every menu button targets the Menu object that holds MenuState, so their messages go
		// there.
		Button<ButtonScript>(Make("ButtonEpisodes", 0, -100, menuObject.transform), "GoToWindows", null, menuObject);
		Button<ButtonScript>(Make("ButtonCredits", 0, -200, menuObject.transform), "Credits", null, menuObject);
		Button<ButtonScript>(Make("ButtonOptions", 0, -300, menuObject.transform), "Options", null, menuObject);
		GameObject sign = Make("SignPlay", 0, -100, menuObject.transform);
		sign.AddComponent<UISlicedSprite>().spriteName = "Play_Eng";
		sign.AddComponent<SpriteLocal>();
		GameObject title = Make("SignTitle", 0, 200, menuObject.transform);
		Sprite(title, collection, "Title_Eng");
		title.AddComponent<SpriteLocaltk2d>();

		// Windows, Credits and Options share x 410, to the side of the main page.
		GameObject windows = Make("Windows", 410, 0, menuObject.transform);
		Button<ButtonScript>(Make("ButtonBack", 0, -400, windows.transform), "BackToMM", null, menuObject);
		menu.WindowShutters1 = Window(windows, 1, collection, menuObject);
		menu.WindowShutters2 = Window(windows, 2, collection, menuObject);
		menu.WindowShutters3 = Window(windows, 3, collection, menuObject);
		menu.LabelEpisode1 = Make("LabelEpisode1", 0, 200, windows.transform);
		menu.LabelEpisode2 = Make("LabelEpisode2", 0, 0, windows.transform);
		menu.LabelEpisode3 = Make("LabelEpisode3", 0, -200, windows.transform);

		GameObject credits = Make("Credits", 410, 0, menuObject.transform);
		GameObject options = Make("Options", 410, 0, menuObject.transform);
		menu.CreditsObjects = new GameObject[] { credits };
		menu.OptionsObjects = new GameObject[] { options };
		// For i from 1 to 5, the music indicators are Options_4 to Options_8 on row y 100 and the
		// effects indicators are Options_9 to Options_13 on row y 0. Each is at x = i * 60, so i =
		// 1 gives Options_4 at x 60 with value "1".
		for (int i = 1; i <= 5; i++) {
			OptionButton("Options_" + (i + 3), i * 60, 100, "BonusFishS", "Music", i.ToString(), collection, menuObject);
			OptionButton("Options_" + (i + 8), i * 60, 0, "BonusFishS", "Sfx", i.ToString(), collection, menuObject);
		}
		// The nine flags are placed 60 pixels apart from x 0 (chn) to x 480 (itl) on row y -100.
		// Each sends its lower-case code as the Language value.
		for (int i = 0; i < flags.Length; i++) {
			OptionButton("Flag_" + flags[i], i * 60, -100, "Flag_" + flags[i], "Language", flags[i], collection, menuObject);
		}
		// The selector starts at x 0, over the first flag.
		menu.FlagSelector = Make("FlagSelector", 0, -100, options.transform);
		Sprite(menu.FlagSelector, collection, "Selector");

		// The level pages sit 710 pixels below the main page and 647 pixels apart sideways.
		GameObject levels = Make("Levels", 0, -710, menuObject.transform);
		menu.LevelsGrid = Make("LevelsGrid", 0, 0, levels.transform);
		menu.Pages = new GameObject[3];
		for (int p = 0; p < 3; p++) {
			menu.Pages[p] = Make("Page" + (p + 1), p * 647, 0, menu.LevelsGrid.transform);
			for (int i = 0; i < Globals.MaxEpisodeLevels; i++) {
				// The grid has four columns at x -180, -60, 60 and 180 and five rows from y 250
				// down to -230 in steps of 120. Button i = 5, for example, is at (-60, 130).
				GameObject button = LevelButton("ButtonLevel" + (i + 1).ToString("00"), (i % 4) * 120 - 180, 250 - (i / 4) * 120, menu.Pages[p]);
				// Level numbers run on across pages: page p = 1, button i = 0 sends "21". The
				// three pages cover 1 to 60.
				Button<ButtonScript>(button, "Level", (p * Globals.MaxEpisodeLevels + i + 1).ToString(), menuObject);
			}
		}
		menu.BonusLevel1 = LevelButton("BonusLevel1", 0, -380, menu.Pages[0]);
		menu.BonusLevel2 = LevelButton("BonusLevel2", 0, -380, menu.Pages[1]);
		menu.BonusLevel3 = LevelButton("BonusLevel3", 0, -380, menu.Pages[2]);
		// Each page's bonus button is found again by name under its own page and sends level 61,
		// 62 or 63.
		for (int b = 0; b < 3; b++) {
			Button<ButtonScript>(menu.Pages[b].transform.Find("BonusLevel" + (b + 1)).gameObject, "Level", (61 + b).ToString(), menuObject);
		}
		Button<ButtonScript>(Make("ButtonLevelsBack", 0, -450, levels.transform), "GoToWindows", null, menuObject);
	}

	/// <summary>
	/// For each base name the result holds the name itself, then the name with each of the nine
	/// language suffixes, then all nine Flag_ names. Menu's six bases give 6 * 10 + 9 = 69 names.
	/// </summary>
	static string[] Names(params string[] bases)
	{
		System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
		foreach (string b in bases) {
			names.Add(b);
			foreach (string l in languages) {
				names.Add(b + "_" + l);
			}
		}
		foreach (string f in flags) {
			names.Add("Flag_" + f);
		}
		return names.ToArray();
	}

	// A volume indicator or a language flag on the options page: its sprite, a button to the menu.
	static void OptionButton(string name, float x, float y, string sprite, string message, string val, tk2dSpriteCollectionData collection, GameObject menu)
	{
		// The Options panel is found by name, so it must exist under the menu before any option
		// button is made.
		GameObject button = Make(name, x, y, menu.transform.Find("Options"));
		Sprite(button, collection, sprite);
		Box(button, 50, 50, false);
		Button<ButtonScript>(button, message, val, menu);
	}

	static tk2dSpriteAnimator Window(GameObject windows, int n, tk2dSpriteCollectionData collection, GameObject menu)
	{
		// With y = 300 - n * 200, windows 1, 2 and 3 sit at y 100, -100 and -300. Each sends
		// GoToLevels plus its number.
		GameObject button = Make("ButtonWindow" + n, 0, 300 - n * 200, windows.transform);
		Box(button, 300, 150, false);
		Button<ButtonScript>(button, "GoToLevels" + n, null, menu);
		GameObject shutters = Make("WindowShutters" + n, 0, 0, button.transform);
		Sprite(shutters, collection, "Shutters");
		tk2dSpriteAnimator animator = shutters.AddComponent<tk2dSpriteAnimator>();
		// Eight frames at 12 fps, played once, last about 0.67 seconds.
		animator.clips = new tk2dSpriteAnimationClip[] {
			new tk2dSpriteAnimationClip { name = "Open", frames = new tk2dSpriteAnimationFrame[8], fps = 12, wrapMode = tk2dSpriteAnimationClip.WrapMode.Once }
		};
		return animator;
	}

	// A level button: its background sprite and three bonus fish.
	static GameObject LevelButton(string name, float x, float y, GameObject page)
	{
		GameObject button = Make(name, x, y, page.transform);
		Box(button, 100, 100, false);
		Make("Background", 0, 0, button.transform).AddComponent<UISlicedSprite>().spriteName = "LevelOpened";
		for (int i = 1; i <= 3; i++) {
			// The three bonus marks are at x -25, 0 and 25, below the button's centre.
			Make("SpriteBonus" + i, i * 25 - 50, -40, button.transform).AddComponent<UISprite>().spriteName = "No bonus";
		}
		return button;
	}

	// The shared level art and the Manager's effect prefab, set by LevelBase.
	public static tk2dSpriteCollectionData Items;
	/// <summary>
	/// Both statics are replaced each time LevelBase runs. Ball, Baloon, BonusFish and Thing read
	/// them, so those must be called after LevelBase.
	/// </summary>
	public static GameObject EffectPrefab;

	// A level: a ball held by a balloon over a fish and the white cat, and the platforms.
	static void Level()
	{
		LevelBase();
		GameObject ball = Ball(0, 5);
		// The rope ends at the ball's fixB, half a unit above the ball's centre, so at y 5.5 under
		// the balloon at y 8.
		Baloon("Baloon", 0, 8, BaloonScript.type.regular, ball, ball.transform.Find("fixB")).LinkToBall = true;
		BonusFish(0, 0);
		WhiteCat(0, -5);
		Platforms();
	}

	// What every level holds: camera, Manager and all it finds, the sound objects, background,
	// Pause, Flash, the pointer's PickScript, the HUD buttons, the polaroid frame with its button
	// and camera.
	public static ManagerScript LevelBase()
	{
		MainCamera(10f);
		Sounds("Music");
		Items = new tk2dSpriteCollectionData(
			"wallpaper", "brickspainted", "cardboard", "7201280back", "but-sound", "but-sound2", "ball", "fish", "cat",
			"BaloonBlue", "BaloonRed", "BaloonYellow", "BaloonGreen", "BaloonWhite", "steel_balloon", "magic", "baloon_3",
			"baloonsBG", "baloonsBY", "baloonsGR", "baloonsRW", "baloonsWB", "baloonsWY", "baloonsYR", "portal", "batut", "badcat", "fan", "spear");

		GameObject background = Make("Background", 0, 0, null);
		background.tag = "Background";
		// At z 500 the background lies farther from the camera than every other piece.
		background.transform.position = new Vector3(0, 0, 500);
		Sprite(Make("Sprite", 0, 0, background.transform), Items, "wallpaper");
		Make("Pause", 0, 0, null).AddComponent<MeshRenderer>().enabled = false;
		Make("Flash", 0, 0, null);
		Make("Controller", 0, 0, null).AddComponent<PickScript>();
		// The effect is made inactive. The Manager, the bonus fish and every balloon hold this
		// same object.
		EffectPrefab = Make("Effect", 0, 0, null);
		EffectPrefab.SetActive(false);

		GameObject managerObject = Make("Manager", 0, 0, null);
		ManagerScript manager = managerObject.AddComponent<ManagerScript>();
		manager.SpriteCollectionItems = Items;
		manager.Effect = EffectPrefab;
		manager.FotoSfx = Clip("Foto", 1f);
		// Three hidden fish markers sit at x -1, 0 and 1, on the HUD row at y 9.
		manager.Fish1 = Fish("Fish1", -1);
		manager.Fish2 = Fish("Fish2", 0);
		manager.Fish3 = Fish("Fish3", 1);
		// The HUD buttons are at x -4, -2, 2 and 4, leaving x 0 free.
		manager.ButtonMenu = HudButton("ButtonMenu", "Menu", -4, null);
		manager.ButtonPause = HudButton("ButtonPause", "Pause", -2, null);
		manager.ButtonRestart = HudButton("ButtonRestart", "Restart", 2, null);
		manager.ButtonSound = HudButton("ButtonSound", "Sound", 4, null);
		Sprite(manager.ButtonSound, Items, "but-sound");

		GameObject frame = Make("PolaroidFrame", 0, -20, null);
		frame.transform.position = new Vector3(0, -20, -300);
		frame.AddComponent<MeshRenderer>().enabled = false;
		frame.AddComponent<Animation>();
		manager.Polaroid = Make("Polaroid", 0, 1, frame.transform);
		manager.Polaroid.AddComponent<MeshRenderer>().enabled = false;
		// The final localPosition replaces HudButton's placement, including its z of -10. The
		// button ends at world (0, -24, -300), in the frame's plane.
		HudButton("ButtonNext", "Next", 0, frame.transform).transform.localPosition = new Vector3(0, -4, 0);
		manager.PolaroidCamera = Make("PolaroidCamera", 0, 0, null).AddComponent<Camera>();
		// LevelHelpers looks up Background/Sprite by path, so it has to run after the background
		// is built.
		LevelHelpers();
		return manager;
	}

	// The ball (tag ball), held still until its balloon lets it go; children: its sprite, the
	// Sphere, and fixB where a balloon's rope ends.
	public static GameObject Ball(float x, float y)
	{
		GameObject ball = Make("Ball", x, y, null);
		ball.tag = "ball";
		Rigidbody body = ball.AddComponent<Rigidbody>();
		body.constraints = RigidbodyConstraints.FreezeAll;
		ball.AddComponent<SphereCollider>().radius = 0.5f;
		BallScript ballScript = ball.AddComponent<BallScript>();
		ballScript.PopSound = new AudioClip[] { Clip("Pop", 0.5f) };
		ballScript.BatutPop = Clip("BatutPop", 0.5f);
		Sprite(Make("Sprite", 0, 0, ball.transform), Items, "ball");
		Make("Sphere", 0, 0, ball.transform).AddComponent<MeshRenderer>();
		// fixB is at the sphere's radius, 0.5, so it marks the top of the ball.
		Make("fixB", 0, 0.5f, ball.transform);
		return ball;
	}

	public static GameObject BonusFish(float x, float y)
	{
		GameObject fish = Thing("BonusFish", x, y, 1, 1, true, "fish");
		fish.tag = "Fish";
		fish.AddComponent<BonusFish>().Effect = EffectPrefab;
		return fish;
	}

	public static GameObject WhiteCat(float x, float y)
	{
		GameObject cat = Thing("CatBlanco", x, y, 2, 2, true, "cat");
		cat.tag = "CatBlanco";
		cat.AddComponent<CatAnimControlScript>();
		return cat;
	}

	static GameObject Fish(string name, float x)
	{
		GameObject fish = Make(name, x, 9, null);
		fish.AddComponent<MeshRenderer>().enabled = false;
		return fish;
	}

	// A NewButtonScript button with no target: its message goes to the Manager.
	public static GameObject HudButton(string name, string message, float x, Transform parent)
	{
		GameObject button = Make(name, x, 9, parent);
		// x and y stay as Make placed them, and only the world depth is pulled forward to -10.
		button.transform.position = new Vector3(button.transform.position.x, button.transform.position.y, -10);
		Box(button, 1.5f, 1, false);
		button.AddComponent<MeshRenderer>();
		// With no target, the message goes to the Manager.
		Button<NewButtonScript>(button, message, null, null);
		return button;
	}

	// A balloon (tag Baloon) on its rope to fixBottom: a touch sphere, the rope's line, and its
	// animated sprite with the rope's top point; the pop clip runs once.
	public static BaloonScript Baloon(string name, float x, float y, BaloonScript.type type, GameObject platform, Transform fixBottom)
	{
		GameObject go = Make(name, x, y, null);
		go.tag = "Baloon";
		go.AddComponent<SphereCollider>();
		go.AddComponent<LineRenderer>();
		Rigidbody body = go.AddComponent<Rigidbody>();
		// A kinematic body is not moved by gravity or collisions.
		body.isKinematic = true;
		GameObject sprite = Make("Sprite", 0, 0, go.transform);
		tk2dAnimatedSprite animated = sprite.AddComponent<tk2dAnimatedSprite>();
		animated.Collection = Items;
		// Every balloon starts on the BaloonRed sprite, whatever its type.
		animated.SetSprite("BaloonRed");
		animated.clips = new tk2dSpriteAnimationClip[] {
			new tk2dSpriteAnimationClip { name = "pop", frames = new tk2dSpriteAnimationFrame[6], fps = 30, wrapMode = tk2dSpriteAnimationClip.WrapMode.Once },
			new tk2dSpriteAnimationClip { name = "magic", frames = new tk2dSpriteAnimationFrame[8], fps = 15 }
		};
		Make("fixT", 0, 0, sprite.transform);
		BaloonScript baloon = go.AddComponent<BaloonScript>();
		// These fields are set only after AddComponent has returned the script.
		baloon.baloonType = type;
		baloon.platform = platform;
		baloon.FixBottom = fixBottom;
		baloon.baloonBlow = EffectPrefab;
		baloon.BlowSfx = Clip("Blow", 0.5f);
		return baloon;
	}
}
