using UnityEngine;

/// <summary>
/// Button click handler that forwards Back to the assigned panel.
/// </summary>
public class ButtonBack : MonoBehaviour {

	public GameObject Panel;

	void OnClick()
	{
		Panel.SendMessage("Back", SendMessageOptions.DontRequireReceiver );
	}

}
