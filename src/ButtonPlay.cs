using UnityEngine;

/// <summary>
/// Button click handler that forwards Play to the assigned panel.
/// </summary>
public class ButtonPlay : MonoBehaviour {

	public GameObject Panel;

	void OnClick()
	{
		Panel.SendMessage("Play", SendMessageOptions.DontRequireReceiver );
	}

}
