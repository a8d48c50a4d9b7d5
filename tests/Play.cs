// Starts the example's scenes from a fresh run and reads what the game logged.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	static Play()
	{
		Layouts.Register();
		Host.Echo = false;
	}

	// A new run: no saved preferences (DeleteAll empties their file too), the statics as the game
	// starts them, then the scene.
	public static void Fresh(string scene)
	{
		Reset();
		Scene(scene);
	}

	public static void Reset()
	{
		PlayerPrefs.DeleteAll();
		Globals.LevelsState.Clear();
		Globals.GotoLevels = false;
		Globals.AlreadyStarted = false;
		Globals.Pause = false;
		Globals.FreeMode = false;
		Globals.CurrentLanguage = Globals.Language.eng;
		Application.systemLanguage = SystemLanguage.English;
		Time.timeScale = 1f;
	}

	// Loads the scene and runs it a moment, so that every Start has run.
	public static void Scene(string scene)
	{
		Host.Output.Clear();
		Host.Load(scene);
		Host.Run(0.1f);
	}

	// A level entered from a fresh menu, which reads the saved progress; PickScript's start delay
	// has run.
	public static void Level(string scene)
	{
		Fresh("NMenu");
		Scene(scene);
		Host.Run(1.2f);
	}

	public static string Sprite(string name)
	{
		GameObject go = Host.Find(name);
		tk2dSprite sprite = go.GetComponentInChildren<tk2dSprite>();
		return sprite != null ? sprite.GetCurrentSpriteDef().name : go.GetComponentInChildren<UISprite>().spriteName;
	}

	public static int Loads(string scene)
	{
		return Host.Output.FindAll(line => line == "Loaded scene " + scene).Count;
	}

	public static bool Logged(string text)
	{
		return Host.Output.Exists(line => line.Contains(text));
	}
}
