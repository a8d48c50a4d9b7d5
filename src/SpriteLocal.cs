/*
 * Swaps a UI sliced sprite for its version in the current language. Start keeps the part of the
 * sprite name before the first underscore, and ApplyLocalisation adds a suffix chosen by
 * Globals.CurrentLanguage. For example, "Play_Eng" becomes "Play_Rus" when the language is rus.
 * The atlas must hold a sprite for every suffix used.
 */
using UnityEngine;

public class SpriteLocal : MonoBehaviour {

    private UISlicedSprite _sprite;
    private string _name;

	void Start ()
    {
	    _sprite = gameObject.GetComponent<UISlicedSprite>();
        // Everything from the first underscore on is dropped, so "Button_Eng" gives "Button"; a
        // name without an underscore is kept whole.
        _name = _sprite.spriteName.Split('_')[0];

        ApplyLocalisation();
	}
	
    private void ApplyLocalisation()
    {
        // Logs and returns without changing the sprite when there is no sprite.
        if(_sprite == null)
        {
            Debug.Log("Stop apply localisation, sprite is null  " + name);
            return; 
        }
        // A language not listed here leaves the sprite name unchanged.
        switch (Globals.CurrentLanguage)
        {
            case Globals.Language.eng:                
                _sprite.spriteName = _name + "_Eng" ;
                Debug.Log("name:  " + _name + "_Eng");
                break;
            case Globals.Language.chn:
                _sprite.spriteName = _name + "_Chn";
                break;
            case Globals.Language.frn:
                _sprite.spriteName = _name + "_Frn";
                break;
            case Globals.Language.ger:
                _sprite.spriteName = _name + "_Ger";
                break;
            case Globals.Language.itl:
                _sprite.spriteName = _name + "_Itl";
                break;
            case Globals.Language.jpn:
                _sprite.spriteName = _name + "_Jpn";
                break;
            case Globals.Language.kor:
                _sprite.spriteName = _name + "_Kor";
                break;
            case Globals.Language.rus:
                _sprite.spriteName = _name + "_Rus";
                break;
            case Globals.Language.spn:
                _sprite.spriteName = _name + "_Spn";
                break;
        }
    }
	

}
