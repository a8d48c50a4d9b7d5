using UnityEngine;

/// <summary>
/// Collectible fish that, on pickup, spawns Effect at its position, sends Fish to the object named
/// Manager, and removes itself.
/// </summary>
public class BonusFish : MonoBehaviour {

	public GameObject Effect;
	GameObject _manager;

	private bool _pickup;

	// Use this for initialization
	void Start () {

		_manager = GameObject.Find("Manager");
	
	}

	void Pickup()
	{
		// The flag keeps the effect and message to once, even though the object is destroyed on
		// every call.
		if( !_pickup )
		{
			Instantiate( Effect, transform.position, Quaternion.identity );
			_manager.SendMessage("Fish", SendMessageOptions.DontRequireReceiver );
			_pickup = true;
		}

		Destroy( gameObject );
	}
}
