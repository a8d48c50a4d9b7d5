/*
 * Does the same language swap for a tk2d sprite. Start takes the current sprite definition's name
 * up to the first underscore, and ApplyLocalisation calls SetSprite with that base plus a suffix
 * for Globals.CurrentLanguage, so "Logo_Eng" becomes "Logo_Ger" for ger.
 */
using UnityEngine;

public class SpriteLocaltk2d : MonoBehaviour {

	private tk2dSprite _sprite;
    private string _name;

	void Start () 
    {
	    _sprite = gameObject.GetComponent<tk2dSprite>();
        // The base name comes from the sprite currently shown, so the starting sprite must follow
        // the name_suffix pattern.
        _name = _sprite.GetCurrentSpriteDef().name.Split('_')[0];

        ApplyLocalisation();
       
	}

    private void ApplyLocalisation()
    {
        if (_sprite == null)
        {
            return;
        }
        // SetSprite looks up by name, so the collection needs a base-plus-suffix entry for each
        // language; unlisted languages change nothing.
        switch(Globals.CurrentLanguage)
        {
            case Globals.Language.eng:
                _sprite.SetSprite(_name + "_Eng");
                break;
            case Globals.Language.chn:
                _sprite.SetSprite(_name + "_Chn");
                break;
            case Globals.Language.frn:
                 _sprite.SetSprite(_name + "_Frn");
                break;
            case Globals.Language.ger:
                _sprite.SetSprite(_name + "_Ger");
                break;
            case Globals.Language.itl:
                 _sprite.SetSprite(_name + "_Itl");
                break;
            case Globals.Language.jpn:
                 _sprite.SetSprite(_name + "_Jpn");
                break;
            case Globals.Language.kor:
                 _sprite.SetSprite(_name + "_Kor");
                break;
            case Globals.Language.rus:
                 _sprite.SetSprite(_name + "_Rus");
                break;
            case Globals.Language.spn:
                 _sprite.SetSprite(_name + "_Spn");
                break;
        }
    }

}
