using UnityEngine;

/// <summary>
/// Pushes the rigidbody along y each physics step; the default of -1 pulls it downward.
/// </summary>
public class BaloonGravity : MonoBehaviour {

	public float gravity = -1f;

	// Use this for initialization
	void Start () {
	}
	
	void FixedUpdate () {

		gameObject.rigidbody.AddForce( new Vector3(0,gravity * Time.deltaTime,0) );

	}
}
