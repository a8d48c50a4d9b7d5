using UnityEngine;

/// <summary>
/// The white cat (tag CatBlanco). The ball sends it Ball when it arrives, and Ballfell every physics
/// step while it is under the death level; each is passed on to the Manager once.
/// </summary>
public class CatAnimControlScript : MonoBehaviour {

	public bool CatWithBall;

	private bool _ballFell;

	void Ball() {
		if (!CatWithBall) {
			CatWithBall = true;
			GameObject.Find("Manager").SendMessage("Finish");
		}
	}

	/// <summary>
	/// A fall after the cat holds the ball restarts nothing.
	/// </summary>
	void Ballfell() {
		if (!_ballFell && !CatWithBall) {
			_ballFell = true;
			GameObject.Find("Manager").SendMessage("Restart");
		}
	}
}
