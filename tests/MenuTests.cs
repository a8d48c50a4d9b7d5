// The menu's start, pages, episodes, level choice, volume, language, return and keys in the example's NMenu scene.
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Factor for the menu's expected positions: -410 to -400 becomes about -399.3 to -389.6, and
	/// grid offsets -1.14 and -2.28 become about -1.110 and -2.221.
	/// </summary>
	const float Scale = 0.56f / 0.575f;

	static MenuState Menu { get { return Host.Find("Menu").GetComponent<MenuState>(); } }

	/// <summary>
	/// Each tap is followed by 0.4 s, longer than the 0.3 s button delay seen in the helpers tests,
	/// so the tap's message has gone out before the next check.
	/// </summary>
	static void Tap(string name)
	{
		Host.Tap(name);
		Host.Run(0.4f);
	}

	/// <summary>
	/// Sets states in Globals only, from inclusive to exclusive: Complete(0, 20, 2) sets level0 to
	/// level19 to 2.
	/// </summary>
	static void Complete(int from, int to, int state)
	{
		for (int i = from; i < to; i++) {
			Globals.LevelsState["level" + i] = state;
		}
	}

	[Fact]
	public void StartDrawsVolumesAndSavedProgress()
	{
		Play.Reset();
		PlayerPrefs.SetInt("Music", 2);
		PlayerPrefs.SetInt("level0", 4);
		PlayerPrefs.SetInt("level1", 1);
		PlayerPrefs.SetInt("level21", 3);
		PlayerPrefs.SetInt("level60", 2);
		Play.Scene("NMenu");
		Assert.Equal(new[] { "FishGold", "FishGold", "BonusFishS" }, new[] { Play.Sprite("Options_4"), Play.Sprite("Options_5"), Play.Sprite("Options_6") });
		Assert.Equal("FishGold", Play.Sprite("Options_11"));
		Assert.Equal("BonusFishS", Play.Sprite("Options_12"));
		// level0 at 4 draws a played level with its third bonus fish lit; level1 at 1 is drawn
		// opened, and level2, never saved, is locked.
		Assert.Equal("Level  button", Play.Sprite("Page1/ButtonLevel01"));
		Assert.Equal("Bonus fish", Play.Sprite("Page1/ButtonLevel01/SpriteBonus3"));
		Assert.Equal("LevelOpened", Play.Sprite("Page1/ButtonLevel02"));
		Assert.Equal("LockedLevel", Play.Sprite("Page1/ButtonLevel03"));
		// A locked button gets no ButtonScript, so tapping it sends nothing.
		Assert.Null(Host.Find("Page1/ButtonLevel03").GetComponent<ButtonScript>());
		// Page2 starts at level20, so its second button is level21: state 3 lights fish 2 but not
		// fish 3.
		Assert.Equal("Bonus fish", Play.Sprite("Page2/ButtonLevel02/SpriteBonus2"));
		Assert.Equal("No bonus", Play.Sprite("Page2/ButtonLevel02/SpriteBonus3"));
		Assert.Equal("Bonus fish", Play.Sprite("BonusLevel1/SpriteBonus1"));
		Assert.Equal(0, PlayerPrefs.GetInt("level64"));
	}

	[Fact]
	public void FreeModeLocksLaterLevelsInMemoryOnlyAndFirstLevelIsAlwaysOpen()
	{
		Play.Reset();
		PlayerPrefs.SetInt("level7", 2);
		Host.Load("NMenu");
		Menu.FreeMode = true;
		Host.Run(0.1f);
		// Free mode zeroes later levels in Globals only: level7 reads 0 while its saved 2 stays,
		// and level0 is opened as 1 in memory but not saved.
		Assert.Equal(0, Globals.LevelsState["level7"]);
		Assert.Equal(2, PlayerPrefs.GetInt("level7"));
		Assert.Equal(1, Globals.LevelsState["level0"]);
		Assert.Equal(0, PlayerPrefs.GetInt("level0"));
	}

	// Where the menu has slid to after that button.
	static float MenuXAfter(string button)
	{
		Tap(button);
		Host.Run(3f);
		return Host.Find("Menu").transform.localPosition.x;
	}

	[Fact]
	public void PagesSlideTheMenuAndSwapCreditsAndOptions()
	{
		Play.Fresh("NMenu");
		// Each page button slides the menu about 400 units left, and Back slides it home to about
		// 0.
		Assert.InRange(MenuXAfter("ButtonEpisodes"), -410 * Scale, -400 * Scale);
		Assert.InRange(MenuXAfter("ButtonBack"), -10f, 0f);
		Assert.InRange(MenuXAfter("ButtonCredits"), -410 * Scale, -400 * Scale);
		// Credits and Options share the page: the button that slid it shows its own panel and
		// hides the other.
		Assert.True(Host.Find("Credits").activeInHierarchy);
		Assert.False(Host.Find("Options").activeInHierarchy);
		Assert.InRange(MenuXAfter("ButtonBack"), -10f, 0f);
		Assert.InRange(MenuXAfter("ButtonOptions"), -410 * Scale, -400 * Scale);
		Assert.False(Host.Find("Credits").activeInHierarchy);
		Assert.True(Host.Find("Options").activeInHierarchy);
		Assert.True(Play.Logged("Sound Button"));
	}

	[Fact]
	public void EpisodesOpenOnlyAfterThePreviousOneWithALockout()
	{
		Play.Fresh("NMenu");
		Tap("ButtonWindow2");
		Assert.Equal(0f, Host.Find("LevelsGrid").transform.position.x);
		Complete(0, 20, 2);
		// Episode two is now open, yet this tap, 0.4 s after the last, is ignored; after 2 s more,
		// the next tap moves the grid.
		Tap("ButtonWindow2");
		Assert.Equal(0f, Host.Find("LevelsGrid").transform.position.x);
		Host.Run(2f);
		Tap("ButtonWindow2");
		Assert.Equal(-1.14f * Scale, Host.Find("LevelsGrid").transform.position.x, 3);
		Host.Run(2f);
		Tap("ButtonWindow3");
		Assert.Equal(-1.14f * Scale, Host.Find("LevelsGrid").transform.position.x, 3);
		Complete(20, 40, 2);
		Host.Run(2f);
		Tap("ButtonWindow3");
		Assert.Equal(-2.28f * Scale, Host.Find("LevelsGrid").transform.position.x, 3);
		Assert.Equal("LevelOpened", Play.Sprite("BonusLevel3/Background"));
		// level40 to level58 at 4 change the third bonus level's background from LevelOpened to
		// Bonus fish.
		Complete(40, 59, 4);
		Host.Run(2f);
		Tap("ButtonWindow3");
		Assert.Equal("Bonus fish", Play.Sprite("BonusLevel3/Background"));
	}

	[Fact]
	public void LaterVisitsOpenTheWindowsOfCompletedEpisodesOnly()
	{
		Play.Fresh("NMenu");
		Assert.Null(Host.Find("WindowShutters1").GetComponent<tk2dSpriteAnimator>().player.clip);
		for (int i = 0; i < 20; i++) {
			// Saved to PlayerPrefs, which the next NMenu start reads, rather than only set in
			// Globals.
			PlayerPrefs.SetInt("level" + i, 2);
		}
		Play.Scene("NMenu");
		Assert.NotNull(Host.Find("WindowShutters2").GetComponent<tk2dSpriteAnimator>().player.clip);
		Assert.Null(Host.Find("WindowShutters3").GetComponent<tk2dSpriteAnimator>().player.clip);
		Assert.True(Host.Find("LabelEpisode2").activeInHierarchy);
		Assert.False(Host.Find("LabelEpisode3").activeInHierarchy);
		Assert.False(Host.Find("ButtonWindow3").GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void LevelButtonLoadsItsScene()
	{
		Play.Fresh("NMenu");
		Tap("Page1/ButtonLevel01");
		Assert.Equal("Level4", Application.loadedLevelName);
	}

	[Fact]
	public void LevelChoiceFollowsFreeModeAndTheBonusFish()
	{
		Play.Fresh("NMenu");
		// Level62 stays closed until level20 to level38 are all at 4, the state that shows every
		// bonus fish.
		Menu.SendMessage("Level", "62");
		Host.Run(0.1f);
		Assert.Equal("NMenu", Application.loadedLevelName);
		Complete(20, 39, 4);
		Menu.SendMessage("Level", "62");
		Host.Run(0.1f);
		Assert.Equal("Level62", Application.loadedLevelName);

		Play.Reset();
		Host.Load("NMenu");
		Menu.FreeMode = true;
		Host.Run(0.1f);
		// In free mode the menu refuses "6", while "2" loads Level10.
		Menu.SendMessage("Level", "6");
		Host.Run(0.1f);
		Assert.Equal("NMenu", Application.loadedLevelName);
		Menu.SendMessage("Level", "2");
		Host.Run(0.1f);
		Assert.Equal("Level10", Application.loadedLevelName);
	}

	[Fact]
	public void VolumeIsSetSavedAndRedrawnAndOneTwiceMutes()
	{
		Play.Fresh("NMenu");
		Assert.Equal(0.6f, Host.Find("MusicPlayer").GetComponent<AudioSource>().volume, 3);
		Tap("Options_4");
		Assert.Equal(1, PlayerPrefs.GetInt("Music"));
		Assert.Equal("FishGold", Play.Sprite("Options_4"));
		Assert.Equal("BonusFishS", Play.Sprite("Options_5"));
		// A second tap on the level 1 fish mutes: the level drops to 0, Options_4 goes dark and
		// the player's volume is 0.
		Tap("Options_4");
		Assert.Equal(0, PlayerPrefs.GetInt("Music"));
		Assert.Equal("BonusFishS", Play.Sprite("Options_4"));
		Assert.Equal(0f, Host.Find("MusicPlayer").GetComponent<AudioSource>().volume);
		Tap("Options_13");
		Assert.Equal(5, PlayerPrefs.GetInt("Sfx"));
		Assert.Equal(1f, Host.Find("Sfx").GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void LanguageLightsItsFlagLocalisesSignsAndIsKeptForTheNextStart()
	{
		Play.Fresh("NMenu");
		Assert.Equal("Play_Eng", Play.Sprite("SignPlay"));
		Tap("Flag_rus");
		// The chosen flag turns white and the other is dimmed to grey (r 0.5), with the selector
		// moved over the chosen one.
		Assert.Equal(Color.white, Host.Find("Flag_rus").GetComponent<tk2dSprite>().color);
		Assert.Equal(0.5f, Host.Find("Flag_eng").GetComponent<tk2dSprite>().color.r);
		Assert.Equal(Host.Find("Flag_rus").transform.position.x, Host.Find("FlagSelector").transform.position.x, 4);
		Assert.Equal("Play_Rus", Play.Sprite("SignPlay"));
		Assert.Equal("Title_Rus", Play.Sprite("SignTitle"));
		Play.Scene("NMenu");
		Assert.Equal(Globals.Language.rus, Globals.CurrentLanguage);
		Assert.Equal("Title_Rus", Play.Sprite("SignTitle"));
		Play.Reset();
		// With nothing saved, the first start takes the system language: French is stored as
		// "frn".
		Application.systemLanguage = SystemLanguage.French;
		Play.Scene("NMenu");
		Assert.Equal("frn", PlayerPrefs.GetString("Language"));
	}

	[Fact]
	public void ReturnFromALevelOpensItsEpisode()
	{
		Play.Fresh("Level4");
		Host.Run(1.2f);
		Host.Tap("ButtonMenu");
		Host.Run(3f);
		Assert.Equal("NMenu", Application.loadedLevelName);
		// GotoLevels is cleared once the menu has started, and the menu has slid down to the
		// levels, with y between -710 and -600.
		Assert.False(Globals.GotoLevels);
		Assert.InRange(Host.Find("Menu").transform.localPosition.y, -710f, -600f);
	}

	[Fact]
	public void KeysJumpUnlockCountAndClear()
	{
		Play.Fresh("NMenu");
		Host.Key(KeyCode.N);
		Assert.Equal(-2.28f * Scale, Host.Find("LevelsGrid").transform.position.x, 3);
		Host.Key(KeyCode.M);
		Assert.Equal(-1.14f * Scale, Host.Find("LevelsGrid").transform.position.x, 3);
		Host.Key(KeyCode.L);
		// L unlocks: level39 is 3 in Globals but saved as 4, and level40 stays closed.
		Assert.Equal(3, Globals.LevelsState["level39"]);
		Assert.Equal(4, PlayerPrefs.GetInt("level39"));
		Assert.Equal(0, Globals.LevelsState["level40"]);
		Host.Key(KeyCode.I);
		Assert.True(Play.Logged("Fishes in episode 1:  60"));
		Host.Key(KeyCode.C);
		Assert.False(PlayerPrefs.HasKey("level0"));
	}
}
