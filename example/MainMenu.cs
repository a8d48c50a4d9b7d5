// The scene "MainMenu": the localised OnGUI menu.
using UnityEngine;

public static partial class Layouts
{
	static void MainMenu()
	{
		MainCamera(10f);
		Make("Menu", 0, 0, null).AddComponent<Menu>();
	}
}
