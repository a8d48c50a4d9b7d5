using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// What the scripts share across scenes: settings, saved level states, the current episode and
/// language, and small lookups on objects and sprites.
/// </summary>
public static class Globals {

	public enum Episode { first, second, third };
	public enum Language { eng, rus, chn, ger, spn, kor, jpn, frn, itl };

	/// <summary>
	/// Level ids 1-20, 21-40 and 41-60 are the three episodes; their states are kept under
	/// "level0" to "level59".
	/// </summary>
	public const int MaxEpisodeLevels = 20;

	/// <summary>
	/// Volumes run from 0 to 5, so volume / coef gives an AudioSource volume from 0 to 1.
	/// </summary>
	public static int MusicVolume;
	public static int SfxVolume;
	public const float MusicCoef = 5f;
	public const float SfxCoef = 5f;

	public static Dictionary<string, int> LevelsState = new Dictionary<string, int>();

	public static bool LevelSound;
	public static bool GotoLevels;
	public static bool AlreadyStarted;
	public static bool Pause;
	public static bool FreeMode;
	public static bool MBL;

	public static Episode CurrentEpisode;
	public static Language CurrentLanguage;

	public static GameObject pickedObject;
	public static tk2dSpriteCollectionData SpriteCollectionItems;

	/// <summary>
	/// The first descendant of that name at any depth, or null.
	/// </summary>
	public static GameObject Traverse(GameObject parent, string name) {
		foreach (Transform child in parent.transform) {
			if (child.name == name) {
				return child.gameObject;
			}
			GameObject found = Traverse(child.gameObject, name);
			if (found != null) {
				return found;
			}
		}
		return null;
	}

	public static string GetSpriteName(tk2dSprite sprite) {
		return sprite.GetCurrentSpriteDef().name;
	}

	/// <summary>
	/// Sums the fish of an episode's levels (1 to 3); a state n counts n - 1, since 1 means opened
	/// with no fish.
	/// </summary>
	public static int GetCollectedFishes(int episode) {
		int sumFish = 0;
		for (int i = (episode - 1) * MaxEpisodeLevels; i < episode * MaxEpisodeLevels; i++) {
			int state;
			if (LevelsState.TryGetValue("level" + i, out state) && state > 0) {
				sumFish += state - 1;
			}
		}
		return sumFish;
	}
}
