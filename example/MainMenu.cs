// The scene "MainMenu": the localised OnGUI menu.
using UnityEngine;

public static partial class Layouts
{
	static void MainMenu()
	{
	}
}
