using UnityEngine;

public class BackgroundScaleScript : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// Example: an aspect ratio equal to the constant gives 1, and twice that ratio doubles the
		// width.
		float scale = ((float)Screen.width / Screen.height) / 0.5619695f;

		tk2dSprite _sprite = gameObject.GetComponent<tk2dSprite>();
		
		_sprite.scale = new Vector3(_sprite.scale.x *scale , _sprite.scale.y, _sprite.scale.z);
	}

}
