// Stand-in for NGUI's sprites, written from what the game's scripts call: a sprite is its name and
// colour, nothing is drawn.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public enum Type { Simple, Sliced, Tiled }

	public string spriteName;

	public virtual Type type { get { return Type.Simple; } }
}

public class UISlicedSprite : UISprite
{
	public Color color = Color.white;

	public override Type type { get { return Type.Sliced; } }
}
