// The level's platforms, balloons and rope (jobs 14 to 16 of shared/JOBS.md).
using UnityEngine;

public static partial class Layouts
{
	static void Platforms()
	{
	}
}
