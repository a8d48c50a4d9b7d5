// Buttons, layout helpers and sound, in the example's scenes.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HelpersTests
{
	// Stands in for a panel script: nothing in the game answers Back or Play.
	class PanelLog : MonoBehaviour
	{
		/// <summary>
		/// Reached only by name, as the Back and Play messages that the panel buttons send; each
		/// logs a line that the test then looks for.
		/// </summary>
		void Back() { Debug.Log("Panel Back"); }
		void Play() { Debug.Log("Panel Play"); }
	}

	[Fact]
	public void ButtonScriptSendsAfterItsDelayWithOrWithoutVal()
	{
		Play.Fresh("NMenu");
		Host.Tap("ButtonOptions");
		// No sound is logged at the tap itself; the 0.3 s run next lets the button's delay pass,
		// so the pair checks that the sound comes late rather than at once.
		Assert.False(Play.Logged("Sound Button"));
		Host.Run(0.3f);
		Assert.True(Play.Logged("Sound Button"));
		Host.Tap("Options_5");
		Host.Run(0.3f);
		// Options_5 sends its value, giving a music volume of 2, one above what Options_4 gives in
		// the menu tests.
		Assert.Equal(2, Globals.MusicVolume);
	}

	[Fact]
	public void NewButtonsActOnTheManagerOrTheirTargetAndPanelButtonsForward()
	{
		Play.Fresh("Level4");
		Host.Run(1.1f);
		Host.Tap("ButtonPause");
		Assert.True(Play.Logged("Sound Button"));
		Assert.Equal(0f, Time.timeScale);
		NewButtonScript b = Host.Find("ButtonPause").GetComponent<NewButtonScript>();
		b.Target = Host.Find("Sfx");
		b.Message = "PlayShot";
		b.Val = "Win";
		Host.Tap("ButtonPause");
		Assert.True(Play.Logged("Sound Win"));
		b.Target = Host.Find("Manager");
		b.Message = "Pause";
		// With no Val the message goes without an argument; Pause on the manager then undoes the
		// pause from the first tap, so timeScale is back to 1.
		b.Val = null;
		Host.Tap("ButtonPause");
		Assert.Equal(1f, Time.timeScale);
		// PanelLog is added only now, so that Back and Play have a receiver on Panel when the two
		// panel buttons are tapped.
		Host.Find("Panel").AddComponent<PanelLog>();
		Host.Tap("ButtonBack");
		Host.Tap("ButtonPlay");
		Assert.True(Play.Logged("Panel Back") && Play.Logged("Panel Play"));
	}

	[Fact]
	public void LayoutHelpersFollowTheScreen()
	{
		// A portrait 768 by 1024 screen for this test only; the finally block sets 640 by 1136
		// back even when an assertion throws.
		Screen.width = 768;
		Screen.height = 1024;
		try {
			Play.Fresh("Level4");
			GameObject corner = Host.Find("Corner");
			Assert.Equal(new Vector3(-7.5f, 10, 0), corner.transform.position);
			Bounds size = corner.GetComponent<AnchorScript>().GetParentSize(corner);
			Assert.Equal(-7.5f, size.min.x);
			Assert.Equal(10f, size.max.y);
			Assert.Equal(1.335, Host.Find("Background/Sprite").GetComponent<tk2dSprite>().scale.x, 3);
			Camera view = Host.Find("ViewportCamera").camera;
			Assert.True(view.rect == new Rect(0.5f, 0.75f, 0.25f, 0.25f) && view.orthographicSize == 0.25f);
			Assert.Equal("W: 768  H: 1024", Host.Find("DebugText").GetComponent<tk2dTextMesh>().committed);
			UISlicedSprite tiles = Host.Find("Tiles").GetComponent<UISlicedSprite>();
			Assert.Equal(UISprite.Type.Tiled, tiles.type);
			Color red = new Color(1, 0, 0);
			Host.Find("Tiles").GetComponent<AlphaAnimation>().MyColor = red;
			// One frame lets AlphaAnimation pass MyColor on to the tiles.
			Host.Frame();
			Assert.Equal(red, tiles.color);
			Assert.Equal(0.5f, Host.Find("Corner/Mark").GetComponent<tk2dSprite>().color.a);
		} finally {
			Screen.width = 640;
			Screen.height = 1136;
		}
	}

	[Fact]
	public void SoundsPlayAtTheirUnitsVolumeAndMusicPicksATrackWhenSilent()
	{
		Play.Fresh("NMenu");
		Host.Tap("ButtonCredits");
		Host.Run(0.3f);
		Assert.True(Play.Logged("Sound Button at volume 0.48"));
		AudioSource music = Host.Find("MusicPlayer").audio;
		HashSet<string> tracks = new HashSet<string>();
		// Each pass stops the music and runs a frame, after which a track must be playing again;
		// the set keeps distinct names, so 3 means three different tracks came up over the 50
		// picks.
		for (int i = 0; i < 50; i++) {
			music.Stop();
			Host.Frame();
			Assert.True(music.isPlaying);
			tracks.Add(music.clip.name);
		}
		Assert.Equal(3, tracks.Count);
	}
}
