/*
 * After a click, waits 0.3 seconds in a coroutine, then sends the named message to the target,
 * ignoring a missing receiver.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ButtonScript : MonoBehaviour
{
	private const float Delay = 0.3f;

	public string Message;
	public string Val;

	public GameObject Target;

	private void OnClick()
	{
		StartCoroutine(ClickAction(Delay));
	}

	IEnumerator ClickAction(float delay)
	{
		yield return new WaitForSeconds(delay);

		// A null or empty value sends the message with no argument.
		if (Val != null && Val != string.Empty) {
			Target.SendMessage(Message, Val, SendMessageOptions.DontRequireReceiver);
		} else {
			Target.SendMessage(Message, SendMessageOptions.DontRequireReceiver);
		}
	}
}
