/*
 * Once at start, moves this object onto the top-left, top-middle or top-right edge point of the
 * main camera's pixel area, keeping its own depth. GetParentSize separately merges the renderer
 * bounds of a parent's direct children.
 */
using UnityEngine;

public class AnchorScript : MonoBehaviour {

	public enum AnchorType { TopLeft, TopMiddle, TopRight, DownLeft, DownMiddle, DownRight };
	public AnchorType Anchor;

	// Use this for initialization
	void Start () {

		float screenHeight = Camera.main.pixelHeight;
		float screenWidth = Camera.main.pixelWidth;

		switch( Anchor )
		{
			case AnchorType.TopLeft:

				// Only x and y of the converted screen point are used, so z stays the object's
				// own.
				transform.position = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(0, screenHeight, 0)).x,
				                            Camera.main.ScreenToWorldPoint(new Vector3(0, screenHeight, 0)).y,
				                            transform.position.z );
			
				break;

			case AnchorType.TopMiddle:
			
				transform.position = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(screenWidth/2, screenHeight, 0)).x,
				                                Camera.main.ScreenToWorldPoint(new Vector3(screenWidth/2, screenHeight, 0)).y,
				                                transform.position.z );
			
				break;

			case AnchorType.TopRight:
				
				transform.position = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(screenWidth, screenHeight, 0)).x,
				                                Camera.main.ScreenToWorldPoint(new Vector3(screenWidth, screenHeight, 0)).y,
				                                transform.position.z );
				
				break;
		}
	}

	/// <summary>
	/// Starts from a default Bounds at the origin and grows it to enclose each direct child's
	/// renderer bounds, logging each child's name and extents.
	/// </summary>
	public Bounds GetParentSize(GameObject parent)
	{
		Bounds result = new Bounds();

		foreach( Transform child in parent.transform )
		{
			Debug.Log("child name: " + child.name + "   size:  "  + child.renderer.bounds.extents );
			result.Encapsulate( child.gameObject.renderer.bounds );
		}
	
		return result;
	}

}
