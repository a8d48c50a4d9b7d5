/*
 * Each frame pushes MyColor onto the UISlicedSprite or tk2dSprite found on this object at start,
 * so animating MyColor recolors the sprite; Show re-enables the renderer.
 */
using UnityEngine;

public class AlphaAnimation : MonoBehaviour {

	private UISlicedSprite _sprite;
	private tk2dSprite _tk2dsprite;
	public Color MyColor = Color.white;

	void Start () {

		_sprite = gameObject.GetComponent<UISlicedSprite>();
		_tk2dsprite = gameObject.GetComponent<tk2dSprite>();
	
	}
	
	void Update () {
	
		if( _sprite != null )
		{
			_sprite.color = MyColor;
		}

		if( _tk2dsprite != null)
		{
			_tk2dsprite.color = MyColor;
		}

	}

	public void Show()
	{
		renderer.enabled = true;
	}

}
