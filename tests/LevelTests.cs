// The level's start, fish, win, loss and buttons to the manager in the example's level layout.
using UnityEngine;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// The renderer's enabled flag stands for visibility, since nothing is drawn.
	/// </summary>
	static bool Shown(string name)
	{
		return Host.Find(name).renderer.enabled;
	}

	[Fact]
	public void StartSetsBackgroundByEpisodeSoundAndFrameRate()
	{
		Play.Reset();
		// These are saved before the scene loads, so that its start reads them: LevelSound 0 mutes
		// the music even with MusicVolume at 5, and the sound button shows its off sprite.
		Globals.MusicVolume = 5;
		PlayerPrefs.SetInt("LevelSound", 0);
		Play.Scene("Level2");
		Assert.Equal("brickspainted", Play.Sprite("Background"));
		Assert.Equal("but-sound2", Play.Sprite("ButtonSound"));
		Assert.Equal(0f, Host.Find("Music").audio.volume);
		Assert.Equal(60, Application.targetFrameRate);
		Play.Scene("Level1");
		Assert.Equal("cardboard", Play.Sprite("Background"));
		Play.Scene("Level61");
		Assert.Equal("7201280back", Play.Sprite("Background"));
		Play.Fresh("Level4");
		Assert.Equal("wallpaper", Play.Sprite("Background"));
		Assert.Equal("but-sound", Play.Sprite("ButtonSound"));
		// After Fresh the LevelSound of 0 saved above no longer holds: the level starts with sound
		// on and saves 1.
		Assert.Equal(1, PlayerPrefs.GetInt("LevelSound"));
		Assert.Equal(1f, Host.Find("Music").audio.volume);
	}

	[Fact]
	public void BallTakesTheFish()
	{
		Play.Level("Level4");
		Host.Tap("Baloon");
		Host.Run(1.2f);
		// At 1.2 s the bonus fish is taken: it is destroyed, an Effect copy is spawned, Fish1
		// shows and Fish2 does not.
		Assert.True(Shown("Fish1"));
		Assert.False(Shown("Fish2"));
		Assert.Null(Host.Find("BonusFish"));
		Assert.NotNull(Host.Find("Effect(Clone)"));
	}

	[Fact]
	public void BallReachesTheCatAndTheLevelIsSavedAndPhotographed()
	{
		Play.Level("Level4");
		Host.Tap("Baloon");
		Host.Run(2f);
		// level0 is Level4's key, as ButtonLevel01 loads Level4 in the menu tests; level1 goes to
		// 1, which the menu draws as opened.
		Assert.Equal(2, Globals.LevelsState["level0"]);
		Assert.Equal(2, PlayerPrefs.GetInt("level0"));
		Assert.Equal(1, PlayerPrefs.GetInt("level1"));
		Assert.True(Shown("PolaroidFrame"));
		Assert.True(Shown("Polaroid"));
		Assert.NotNull(Host.Find("Polaroid").renderer.material.mainTexture);
		Assert.True(Host.Find("ButtonNext").collider.enabled);
		Assert.True(Play.Logged("Sound Photo"));
	}

	[Fact]
	public void FinishNeverLowersTheBestStateNorTheNextLevel()
	{
		Play.Reset();
		PlayerPrefs.SetInt("level0", 4);
		PlayerPrefs.SetInt("level1", 3);
		Play.Scene("NMenu");
		Play.Scene("Level4");
		Host.Find("Manager").SendMessage("Finish");
		Assert.Equal(4, PlayerPrefs.GetInt("level0"));
		Assert.Equal(3, Globals.LevelsState["level1"]);
		// Level59 comes after Level4 in the Next test, so its key is level1, and finishing it
		// opens level2 with state 1.
		Play.Scene("Level59");
		Host.Find("Manager").SendMessage("Finish");
		Assert.Equal(1, Globals.LevelsState["level2"]);
	}

	// The fan, left on while the ball leaves the portal, blows it past both cats and under the death
	// level.
	static void BlowBallPastTheCats(bool catHoldsBall)
	{
		Host.Tap("FanButton");
		Host.Find("CatBlanco").GetComponent<CatAnimControlScript>().CatWithBall = catHoldsBall;
		Host.Run(0.3f);
		Host.Tap("Baloon");
		Host.Run(3f);
	}

	[Fact]
	public void BallFallenUnderTheDeathLevelRestartsUnlessTheCatHoldsIt()
	{
		Play.Level("Level59");
		BlowBallPastTheCats(false);
		// Two loads: the test's first and one restart after the ball falls; no BadCat sound plays
		// for this fall.
		Assert.Equal(2, Play.Loads("Level59"));
		Assert.False(Play.Logged("Sound BadCat"));
		Host.Run(1.2f);
		BlowBallPastTheCats(true);
		// With the cat holding the ball, the fall causes no further load.
		Assert.Equal(2, Play.Loads("Level59"));
	}

	[Fact]
	public void HudButtonsPauseSoundAndRestart()
	{
		Play.Level("Level4");
		Host.Tap("ButtonPause");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Globals.Pause);
		Assert.True(Shown("Pause"));
		Host.Tap("ButtonPause");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Shown("Pause"));
		Host.Tap("ButtonSound");
		Assert.Equal(0, PlayerPrefs.GetInt("LevelSound"));
		Assert.Equal("but-sound2", Play.Sprite("ButtonSound"));
		Assert.Equal(0f, Host.Find("Sfx").audio.volume);
		Host.Tap("ButtonSound");
		Assert.Equal(1, PlayerPrefs.GetInt("LevelSound"));
		Host.Tap("ButtonPause");
		// Restart is tapped while paused; the reloaded level must run at timeScale 1 with
		// Globals.Pause cleared.
		Host.Tap("ButtonRestart");
		Assert.Equal(2, Play.Loads("Level4"));
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Globals.Pause);
	}

	static string Next(string scene)
	{
		Play.Scene(scene);
		Host.Key(KeyCode.K);
		Host.Run(1.2f);
		Host.Tap("ButtonNext");
		return Application.loadedLevelName;
	}

	[Fact]
	public void NextFollowsTheLevelOrderFreeModeAndEpisodeGates()
	{
		Play.Fresh("NMenu");
		Assert.Equal("Level59", Next("Level4"));
		// Level18 ends the first episode: while level0 to level19 are unfinished it leads to NMenu
		// and the episode stays first, and with all twenty at 2 it leads to Level10.
		Assert.Equal("NMenu", Next("Level18"));
		Assert.Equal(Globals.Episode.first, Globals.CurrentEpisode);
		for (int i = 0; i < 20; i++) {
			Globals.LevelsState["level" + i] = 2;
		}
		Assert.Equal("Level10", Next("Level18"));
		Assert.Equal("NMenu", Next("Level45"));
		Assert.Equal("NMenu", Next("Level61"));
		// Free mode changes the order: Level10 now leads to Level8.
		Globals.FreeMode = true;
		Assert.Equal("Level8", Next("Level10"));
		Assert.Equal("NMenu", Next("Level42"));
	}
}
