// The example host: plays Unity's part for the game's scripts on the stand-ins. It loads the scene
// named by its first argument (NMenu when none), runs its first frame (so its GUI is drawn), then reads
// lines from standard input:
//   tap NAME    the pointer goes down on that object (or GUI button caption) and up a frame later
//   key CODE    a KeyCode goes down, then up
//   wait SECS   runs the game for that many seconds
//   show NAME   prints what would be drawn of that object (or, with none of that name, the GUI's buttons)
// At the end of its input it runs one more second.
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
	static void Main(string[] args)
	{
		Layouts.Register();
		Host.Load(args.Length > 0 ? args[0] : "NMenu");
		Host.Frame();
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] parts = line.Trim().Split(new char[] { ' ' }, 2);
			string arg = parts.Length > 1 ? parts[1].Trim() : "";
			switch (parts[0]) {
			case "tap":
				Host.Tap(arg);
				break;
			case "key":
				Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), arg));
				break;
			case "wait":
				Host.Run(float.Parse(arg, CultureInfo.InvariantCulture));
				break;
			case "show":
				Console.WriteLine(Show(arg));
				break;
			}
		}
		Host.Run(1f);
	}

	// Active, position, rotation, renderer, the sprite (its own or its first child's) with colour and
	// scale or type, a camera's rect and size, an audio source's clip and volume, a text mesh's text.
	static string Show(string name)
	{
		GameObject go = Host.Find(name);
		if (go == null) {
			return name + ": not in the scene" + (Host.Captions().Count > 0 ? "; GUI buttons: " + string.Join(", ", Host.Captions()) : "");
		}
		Transform t = go.transform;
		string text = string.Format(CultureInfo.InvariantCulture, "{0}: active {1}, position ({2:0.##}, {3:0.##}, {4:0.##}), rotation {5:0.#}",
			name, go.activeInHierarchy, t.position.x, t.position.y, t.position.z, t.eulerAngles.z);
		if (go.renderer != null) {
			text += ", renderer " + (go.renderer.enabled ? "on" : "off");
			if (go.renderer.material.mainTexture != null) {
				text += ", texture " + go.renderer.material.mainTexture.width + "x" + go.renderer.material.mainTexture.height;
			}
		}
		tk2dSprite sprite = go.GetComponentInChildren<tk2dSprite>();
		UISprite ui = go.GetComponentInChildren<UISprite>();
		if (sprite != null) {
			text += ", sprite " + sprite.GetCurrentSpriteDef().name + ", colour " + sprite.color + string.Format(CultureInfo.InvariantCulture, ", scale ({0:0.###}, {1:0.###})", sprite.scale.x, sprite.scale.y);
		} else if (ui != null) {
			text += ", sprite " + ui.spriteName + " " + ui.type + (ui is UISlicedSprite ? ", colour " + ((UISlicedSprite)ui).color : "");
		}
		if (go.camera != null) {
			Rect r = go.camera.rect;
			text += string.Format(CultureInfo.InvariantCulture, ", camera rect ({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###}) size {4:0.###}", r.x, r.y, r.width, r.height, go.camera.orthographicSize);
		}
		if (go.audio != null) {
			text += string.Format(CultureInfo.InvariantCulture, ", audio {0} {1} at volume {2:0.##}", go.audio.clip == null ? "(none)" : go.audio.clip.name, go.audio.isPlaying ? "playing" : "silent", go.audio.volume);
		}
		if (go.GetComponent<tk2dTextMesh>() != null) {
			text += ", text \"" + go.GetComponent<tk2dTextMesh>().committed + "\"";
		}
		return text;
	}
}
