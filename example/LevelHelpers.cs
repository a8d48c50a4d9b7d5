// The level's layout helpers (job 23 of shared/JOBS.md).
using UnityEngine;

public static partial class Layouts
{
	static void LevelHelpers()
	{
	}
}
