// Level59, which Next loads after Level4: the pieces that the ball must meet.
using UnityEngine;

public static partial class Layouts
{
	static void Level59()
	{
		Level();
	}
}
