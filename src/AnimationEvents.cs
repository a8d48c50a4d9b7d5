/*
 * Animation event handler that switches this object's animator to the BadCatStand clip.
 */
using UnityEngine;

public class AnimationEvents : MonoBehaviour {

	void EventBlackCatSeat()
	{
		tk2dSpriteAnimator animator = gameObject.GetComponent<tk2dSpriteAnimator>();
		animator.Play("BadCatStand");
	}

}
