using UnityEngine;

public class BatutScript : MonoBehaviour {

	public float angularAcceleration;
	private float _timer;
	
	public float bouncePower = 20000f;
	private float _reloadTime = 0.5f;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Allows one bounce per 0.5 s; vertical speed is cleared first so every bounce gives the same
	/// lift.
	/// </summary>
	void Jump( Rigidbody body )
	{
		if( _timer + _reloadTime < Time.time )
		{
			_timer = Time.time;
			body.velocity = new Vector3( body.velocity.x, 0, 0);
			body.AddForce( new Vector3(0, bouncePower, 0));
		}
	}
}
