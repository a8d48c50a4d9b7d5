/*
 * Ball controller that reacts to level objects by their tags, using messages. Entering a trigger
 * tells that object, such as the white cat, black cat, portal, fish or trampoline, what happened
 * and plays a named sound. Staying inside a wind zone asks the zone to push this rigidbody. Solid
 * collisions play a random pop clip. Falling below a fixed height reports Ballfell to the object
 * tagged CatBlanco.
 */
using UnityEngine;

public class BallScript : MonoBehaviour {

	/// <summary>
	/// World y below which the ball counts as fallen.
	/// </summary>
	const float _deathLevel = -20;
	
	private bool _firstTouch;
	private GameObject _sprite;
	private GameObject _catBlanco;
	private GameObject _sphere;
	private SfxManagerScript _sfxManager;

	public AudioClip[] PopSound;
	public AudioClip BatutPop;

	const float _popSfxVol = 0.35f;
	const float _batutSfxVol = 0.35f;

	// Use this for initialization
	void Start () {

		_sprite = transform.GetChild(0).gameObject;
		_catBlanco = GameObject.FindGameObjectWithTag("CatBlanco");
		_sphere = transform.FindChild("Sphere").gameObject;
		_sfxManager = GameObject.FindGameObjectWithTag("Sfx").GetComponent<SfxManagerScript>();
	}
	
	void FixedUpdate () {
	
		// Keeps the ball on the z = 0 plane each physics step.
		if( transform.position.z != 0)
		{
			transform.position = new Vector3( transform.position.x, transform.position.y, 0);
		}

		// Ballfell is sent on each physics step for as long as the ball stays below the level.
		if( transform.position.y < _deathLevel)
		{
			_catBlanco.SendMessage("Ballfell");
		}

	}

	void OnTriggerEnter(Collider other)
	{
		switch( other.tag )
		{
			case "CatBlanco":

				// Reaching the white cat reports the catch, plays the win sound and removes the
				// ball.
				other.SendMessage("Ball", SendMessageOptions.DontRequireReceiver );
				_sfxManager.PlayShot("Win");
				Destroy( gameObject );

				break;

			case "BlackCat":

				other.SendMessage("Ball");
				// The black cat hides the sphere and stops all motion before the ball is
				// destroyed.
				_sphere.renderer.enabled = false;

				rigidbody.velocity = Vector3.zero;
				rigidbody.angularVelocity = Vector3.zero;

				if( _sfxManager != null )
				{
					_sfxManager.PlayShot("BadCat");
				}

				Destroy( gameObject );

				break;
			case "Portal":
				
				if( other.transform.parent != null )
				{
					// The portal's parent receives Teleport with this ball, so it can move it.
					other.transform.parent.gameObject.SendMessage("Teleport", gameObject, SendMessageOptions.DontRequireReceiver );
				}

				if( _sfxManager != null )
				{
					_sfxManager.PlayShot("Portal");
				}

				break;
			case "Fish":

				other.SendMessage("Pickup", SendMessageOptions.DontRequireReceiver );

				if( _sfxManager != null )
				{
					_sfxManager.PlayShot("Fish");
				}

				break;
			case "Batut":
				
				// The trampoline gets this rigidbody so it can apply the bounce itself.
				other.SendMessage("Jump", rigidbody, SendMessageOptions.DontRequireReceiver );

				if( _sfxManager != null )
				{
					_sfxManager.PlayShot("Batut");
				}

				break;
		}
	}

	/// <summary>
	/// Runs on each physics step while inside a wind trigger; the zone receives the rigidbody, and
	/// a zone without a matching handler is skipped.
	/// </summary>
	void OnTriggerStay( Collider other )
	{
		switch( other.tag )
		{
			case "WindRight":

				other.gameObject.SendMessage("WindRight", gameObject.rigidbody, SendMessageOptions.DontRequireReceiver );

				break;

			case "WindLeft":
				other.gameObject.SendMessage("WindLeft", gameObject.rigidbody, SendMessageOptions.DontRequireReceiver );

				break;

			case "WindUp":

				other.gameObject.SendMessage("WindUp",gameObject.rigidbody, SendMessageOptions.DontRequireReceiver );

				break;

			case "WindDown":

				other.gameObject.SendMessage("WindDown", gameObject.rigidbody, SendMessageOptions.DontRequireReceiver );

				break;
		}

	}
	
	void OnCollisionEnter( Collision hit )
	{
		if( PopSound.Length > 0)
		{
			// The int overload of Random.Range excludes the maximum, so the index is always from 0
			// to Length - 1.
			int _sound = Random.Range( 0 , PopSound.Length );

			if( _sfxManager != null )
			{
				// Volume is the base 0.35 scaled by the global sound effects setting.
				_sfxManager.PlayShot( PopSound[ _sound ], _popSfxVol * Globals.SfxVolume ); 
			}
		}
	}
	
	void OnCollisionExit( Collision other )
	{
		
	}

	void DetouchBaloon()
	{
		Debug.Log("free ball");

		// Replaces all constraints, leaving z rotation and x/y movement free while z position
		// stays locked.
		rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionZ;
	}
}
