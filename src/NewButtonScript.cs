/*
 * Handles a press on a button object. Cut, which PickScript sends by name on mouse release, plays
 * the button sound and then either starts the scale animation or runs ButtonAction at once.
 * ButtonAction forwards Message to Target, or to the object named Manager when no Target is set.
 */
using UnityEngine;

[ExecuteInEditMode]
public class NewButtonScript : MonoBehaviour 
{
    public string Message; //SendMessage
    public string Val; //Val SendMessage
    public bool Mute; //disable "Button" play
    public GameObject Target; //Send to gameObject

    private Animation _anim;
    private SfxManagerScript _sfxManager;

    // Use this for initialization
    void Start()
    {

        _anim = gameObject.GetComponent<Animation>();
        _sfxManager = GameObject.FindGameObjectWithTag("Sfx").GetComponent<SfxManagerScript>();
    }

    void Cut()
    {
        if (!Mute && _sfxManager != null)
        {
            _sfxManager.PlayShot("Button");
        }

        // With Time.timeScale at 0 or no Animation component, the press takes effect immediately;
        // otherwise only the animation is started here and this method does not call ButtonAction.
        if (Time.timeScale != 0f && _anim != null)
        {
           _anim.Play("ButtonsScale");
            Debug.Log("TS2: " + Time.timeScale +"  anim: "+ _anim);
        }
        else
        {
            Debug.Log("TS: " + Time.timeScale + "  anim: " + _anim);
            ButtonAction();
        }
    }

    void ButtonAction()
    {
        // A non-empty Val is sent to the Target as the message argument.
        if (Val != null && Val != string.Empty && Target != null)
        {
            Target.SendMessage(Message, Val, SendMessageOptions.DontRequireReceiver);
        }
        else if (Target != null)
        {
            Target.SendMessage(Message, SendMessageOptions.DontRequireReceiver);

        }
        else
        {
            // This is the fallback when no Target is set; Val is not passed on this path.
            GameObject generalManager = GameObject.Find("Manager");
            if (generalManager != null)
            {
                generalManager.SendMessage(Message, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
