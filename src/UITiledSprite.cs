/// <summary>
/// A sliced sprite whose type always reports Tiled, running in edit mode too.
/// </summary>
[UnityEngine.ExecuteInEditMode]
public class UITiledSprite : UISlicedSprite
{
	public override Type type { get { return Type.Tiled; } }
}
