// The level's layout helpers and a panel's buttons, none with a collider: the stretched background, a
// corner mark fading by AlphaAnimation, a viewport camera, the screen size in text, a tiled strip, and
// the Back/Play buttons of a panel.
using UnityEngine;

public static partial class Layouts
{
	static void LevelHelpers()
	{
		GameObject.Find("Background/Sprite").AddComponent<BackgroundScaleScript>();
		GameObject corner = Make("Corner", 0, 0, null);
		corner.AddComponent<AnchorScript>().Anchor = AnchorScript.AnchorType.TopLeft;
		GameObject mark = Make("Mark", 0.5f, -0.5f, corner.transform);
		Sprite(mark, Items, "magic");
		mark.AddComponent<AlphaAnimation>().MyColor = new Color(1, 1, 1, 0.5f);
		UIViewport view = Make("ViewportCamera", 0, 0, null).AddComponent<UIViewport>();
		view.topLeft = Make("ViewTopLeft", 0, 10, null).transform;
		view.bottomRight = Make("ViewBottomRight", 3.75f, 5, null).transform;
		GameObject text = Make("DebugText", 0, 9.7f, null);
		text.AddComponent<tk2dTextMesh>();
		text.AddComponent<DebugScript>();
		GameObject tiles = Make("Tiles", 0, -9.7f, null);
		tiles.AddComponent<UITiledSprite>().spriteName = "Tile";
		tiles.AddComponent<AlphaAnimation>().MyColor = new Color(1, 1, 1, 0.5f);
		GameObject panel = Make("Panel", 0, 9.7f, null);
		Make("ButtonBack", -3, 0, panel.transform).AddComponent<ButtonBack>().Panel = panel;
		Make("ButtonPlay", 3, 0, panel.transform).AddComponent<ButtonPlay>().Panel = panel;
	}
}
