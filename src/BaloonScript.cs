/*
 * Drives a balloon tied by a rope drawn from its top anchor to FixBottom. Update redraws the rope
 * and pulls the balloon back toward its starting rope height plus a drifting sideways offset, and
 * removes it above the height limit. Cut is the pop handler, and its effect depends on baloonType;
 * Free detaches the balloon by sending DetouchBaloon to the platform or the ball. The _changeBoost
 * flag is shared by Update, Cut and Free, so detaching and most ChangeBoost notices happen once
 * per balloon. Start must run before Update or Cut, since both rely on the sprite, anchor and
 * sound manager it looks up.
 */
using UnityEngine;

public class BaloonScript : MonoBehaviour {

	/// <summary>
	/// Chooses how Start sets the sprite and how Cut reacts; Cut has no steel case, so cutting a
	/// steel balloon does nothing there.
	/// </summary>
	public enum type : int { regular = 0, steel = 1, stars = 2, tween = 3, black = 4};
	/// <summary>
	/// Height in world units above which Update removes the balloon.
	/// </summary>
	const float _maxHeigth = 1000f;
	/// <summary>
	/// Range of the random sideways wind offset; _minWindSpeed is also the value sent with
	/// ChangeBoost when the balloon leaves over the height limit.
	/// </summary>
	const float _maxWindSpeed = 0.25f;
	const float _minWindSpeed = 0.05f;
	/// <summary>
	/// Range in seconds of the delay between new wind offsets.
	/// </summary>
	const float _minWindDelay = 0.3f;
	const float _maxWindDelay = 1.0f;
	/// <summary>
	/// Units per second for the corrective moves in Update.
	/// </summary>
	const float _xSpeed = 1.0f;
	const float _ySpeed = 1.0f;
	const float _blowSfxVol = 0.35f;
	/// <summary>
	/// Applied to the SphereCollider in Start, replacing any radius set in the scene.
	/// </summary>
	const float _touchRadius = 0.8f;
	/// <summary>
	/// Also the upper edge of the sideways dead zone in Update.
	/// </summary>
	const float _ropeWidth = 0.2f;

	/// <summary>
	/// Cleared for steel balloons, which keeps the regular pop branch in Cut from running.
	/// </summary>
	private bool _canBlow = true;
	/// <summary>
	/// Once-only flag shared by Free, Cut and Update; it is set the first time the balloon detaches
	/// or notifies the platform.
	/// </summary>
	private bool _changeBoost;

	private float _timer;
	private float _delay;
	/// <summary>
	/// Distance within which a popping black balloon cuts other balloons.
	/// </summary>
	private float _damageRadius = 250f;
	
	public GameObject baloonBlow;
	public GameObject platform; //object for interactive platform
    public type baloonType;
	public bool LinkToBall;
	public Transform FixBottom;
	public AudioClip BlowSfx;

	private tk2dAnimatedSprite _sprite;
	/// <summary>
	/// Set per type in Start and changed in Cut: 2 for tween balloons, 1 for the other types.
	/// </summary>
	int _upForce;

	/// <summary>
	/// Set false when a regular balloon pops; Update then hides the rope each frame.
	/// </summary>
	private bool _renderLine= true;
	private LineRenderer _lineRenderer;			//rope
	private Transform _fixPointTop;
	private bool _cutTheRope;
	/// <summary>
	/// Vertical rope length at start; Update keeps the current length between this and 0.1 more.
	/// </summary>
	private float _deltaHeight;

	private Vector3 _windPosition;
	private float _windSpeed;
	/// <summary>
	/// Added to the sideways rope offset so the balloon drifts; replaced after each random delay.
	/// </summary>
	private float _windOffset;

	private SfxManagerScript _sfxManager;
	
	private void AnimationEventDelegate (tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum)
	{
	}
	
	/// <summary>
	/// Registered in Start; whenever a clip completes, such as the one a regular pop plays, the
	/// balloon is destroyed.
	/// </summary>
	private void AnimationCompleteDelegate (tk2dAnimatedSprite sprite, int clipId) 
	{
		Destroy(transform.gameObject);
	}

	/// <summary>
	/// Sets up rope, sprite depth and the sprite per balloon type. _fixPointTop and FixBottom must
	/// exist or the height read below throws.
	/// </summary>
	void Start () {
			
		_sfxManager = GameObject.FindGameObjectWithTag("Sfx").GetComponent<SfxManagerScript>();

		_lineRenderer = gameObject.GetComponent<LineRenderer>();
		gameObject.GetComponent<SphereCollider>().radius = _touchRadius;

		GameObject _fixTop = Globals.Traverse( gameObject, "fixT");
		GameObject _spriteObject = Globals.Traverse( gameObject, "Sprite");

		if( _fixTop != null )
		{
			// Puts the rope anchor in front of the sprite, which is pushed back to z = 100.
			_fixTop.transform.localPosition = new Vector3( 0, 0, -100 );
		}

		if( _spriteObject != null )
		{
			_spriteObject.transform.localPosition = new Vector3( 0, 0, 100 );
		}

		if( _lineRenderer != null)
		{
			_lineRenderer.SetWidth( _ropeWidth, _ropeWidth); //rope
			_lineRenderer.SetVertexCount( 2 );

			_fixPointTop = transform.FindChild("Sprite/fixT");
		}

		_deltaHeight = _fixPointTop.position.y - FixBottom.position.y;

		// _timer starts at 0, so the first wind change comes once Time.time passes this first
		// delay.
		GenerateDelay();
		_sprite = GetComponentInChildren<tk2dAnimatedSprite>();
		
		_sprite.animationEventDelegate = AnimationEventDelegate;
		_sprite.animationCompleteDelegate = AnimationCompleteDelegate;

		switch( baloonType )
		{
			case type.regular:

				// Red is twice as likely (cases 2 and 4).
				int _num = Random.Range(1, 6);

				switch( _num )
				{
				case 1:
					_sprite.spriteId = _sprite.GetSpriteIdByName("BaloonBlue");
					break;
				case 2:
					_sprite.spriteId = _sprite.GetSpriteIdByName("BaloonRed");
					break;
				case 3:
					_sprite.spriteId = _sprite.GetSpriteIdByName("BaloonYellow");
					break;
				case 4:
					_sprite.spriteId = _sprite.GetSpriteIdByName("BaloonRed");
					break;
				case 5:
					_sprite.spriteId = _sprite.GetSpriteIdByName("BaloonGreen");
					break;
				}

				_upForce = 1;

				break;

			case type.steel:
				_sprite.spriteId = _sprite.GetSpriteIdByName("steel_balloon");
				_sprite.color = Color.white;

				_canBlow = false;
				_upForce = 1;
				_cutTheRope = false;

				break;

			case type.stars:

				_sprite.Play("magic");
				_upForce = 1;
				break;

			case type.tween:

				// Gives 1 to 6; case 7 is never reached.
				int _number = Random.Range(1, 7);

				switch( _number )
				{
				case 1:
					_sprite.spriteId = _sprite.GetSpriteIdByName("baloonsBG");
					break;
				case 2:
					_sprite.spriteId = _sprite.GetSpriteIdByName("baloonsBY");
					break;
				case 3:
					_sprite.spriteId = _sprite.GetSpriteIdByName("baloonsGR");
					break;
				case 4:
					_sprite.spriteId = _sprite.GetSpriteIdByName("baloonsBY");
					break;
				case 5:
					_sprite.spriteId = _sprite.GetSpriteIdByName("baloonsBG");
					break;
				case 6:
					_sprite.spriteId = _sprite.GetSpriteIdByName("baloonsYR");
					break;
				case 7:
					_sprite.spriteId = _sprite.GetSpriteIdByName("baloonsYR");
					break;
				}

				_upForce = 2;

				break;

			case type.black:
				
				_sprite.spriteId = _sprite.GetSpriteIdByName("baloon_3");
				_upForce = 1;

				break;
		}
	}
	
	/// <summary>
	/// Each frame nudges the balloon toward its starting rope length and a random sideways offset,
	/// so it sways on the rope.
	/// </summary>
	void Update () {

		//draw line
		if( _fixPointTop != null && FixBottom != null)
		{
			_lineRenderer.SetPosition(0, _fixPointTop.position);
			_lineRenderer.SetPosition(1, FixBottom.position);
		}

		if( _renderLine == false)
		{
			_lineRenderer.renderer.enabled = false;
		}

		//Fix balloon
		if( _fixPointTop.position.y - FixBottom.position.y < _deltaHeight )
		{
			// With a starting length of 3, a length of 2.9 makes the balloon rise 1 unit per
			// second until it is back to 3; between 3 and 3.1 it does not move vertically.
			transform.Translate(0,_ySpeed * Time.deltaTime,0);
		}
		else if( _fixPointTop.position.y - FixBottom.position.y > _deltaHeight + 0.1f )
		{
			transform.Translate(0,-_ySpeed * Time.deltaTime,0);
		}

		// The dead zone runs from 0.1 to the rope width, 0.2, after adding the wind offset.
		if (_fixPointTop.position.x + _windOffset - FixBottom.position.x < 0.1f)
		{
			transform.Translate(_xSpeed * Time.deltaTime,0, 0);
		}
		else if( _fixPointTop.position.x + _windOffset - FixBottom.position.x > _ropeWidth)
		{
			transform.Translate(-_xSpeed * Time.deltaTime, 0, 0);
		}

		// Above the height limit the balloon notifies the platform once and removes itself.
		if( transform.position.y > _maxHeigth )
		{
			if( !_changeBoost )
			{
				_changeBoost = true;
				platform.SendMessage("ChangeBoost",  _minWindSpeed, SendMessageOptions.DontRequireReceiver );
			}

			Destroy( gameObject );
		}

		// Every 0.3 to 1.0 seconds a new wind offset between 0.05 and 0.25 is chosen.
		if( _timer + _delay < Time.time)
		{
			// The timer restarts at the current time before a new delay is drawn; a 0.6 second
			// delay drawn at 10 seconds gives the next change just after 10.6 seconds.
			_timer = Time.time;
			GenerateDelay();
			_windOffset = Random.Range( _minWindSpeed , _maxWindSpeed );
		}

		//for stars
		if( _sprite.scale.x < 6f )
		{
			// Lerp by Time.deltaTime closes only a fraction of the gap each frame, so growth slows
			// as the scale nears 6; a scale reset to one by Cut grows back this way.
			_sprite.scale = Vector3.Lerp( _sprite.scale, new Vector3( 6,6,6), Time.deltaTime );
		}
	}

	/// <summary>
	/// Pop handler. Ignored while paused. Each type changes differently: stars become tween, tween
	/// becomes regular, regular frees itself, black pops neighbours.
	/// </summary>
	void Cut( GameObject obj )
	{
		if( Globals.Pause == true )
		{
			return;
		}

		switch( baloonType )
		{
			case type.regular:

				// _changeBoost makes a regular balloon act only once; steel balloons never pop
				// because _canBlow is false.
				if( !_changeBoost && _canBlow )
				{
					// Free runs before _changeBoost is set here, because Free does nothing when
					// the flag is already true.
					Free();

					_changeBoost = true;
					platform.SendMessage("ChangeBoost",  0.15f, SendMessageOptions.DontRequireReceiver );
					_renderLine = false;
					// The clip started here ends in AnimationCompleteDelegate, which destroys the
					// balloon.
					_sprite.Play(0f);

					if( _sfxManager != null )
					{
						_sfxManager.PlayShot("Baloon");
					}
				}

				break;

			case type.stars :

				// A stars balloon becomes a tween balloon and stays attached; the next Cut handles
				// it as tween.
				baloonType = type.tween;
				_sprite.Stop();

				if( _sfxManager != null )
				{
					_sfxManager.PlayShot("Magic");
				}

				// Switches to the item sprite collection first, so the following name lookups
				// resolve in it.
				_sprite.SetSprite( Globals.SpriteCollectionItems , "baloonsBG");

				int rand = Random.Range(1, 7);
				
				// Resets the scale, which Update then grows back toward 6.
				_sprite.scale = Vector3.one;

				switch( rand )
				{
				case 1:
					_sprite.spriteId = _sprite.GetSpriteIdByName("baloonsBG");
					break;
				case 2:
					_sprite.spriteId = _sprite.GetSpriteIdByName("baloonsBY");
					break;
				case 3:
					_sprite.spriteId = _sprite.GetSpriteIdByName("baloonsGR");
					break;
				case 4:
					_sprite.spriteId = _sprite.GetSpriteIdByName("baloonsBY");
					break;
				case 5:
					_sprite.spriteId = _sprite.GetSpriteIdByName("baloonsGR");
					break;
				case 6:
					_sprite.spriteId = _sprite.GetSpriteIdByName("baloonsYR");
					break;
				case 7:
					_sprite.spriteId = _sprite.GetSpriteIdByName("baloonsYR");
					break;
				}

				// Spawns the pop effect at the balloon's position, moved 15 units toward negative
				// z.
				Instantiate( baloonBlow, transform.position + new Vector3(0,0,-15f), Quaternion.identity );
				
				_upForce = 2;
				platform.SendMessage("ChangeBoost",  0.15f, SendMessageOptions.DontRequireReceiver );
				break;

			case type.tween:

				// A tween balloon becomes a regular balloon in one of its two colours, chosen by
				// col, which is 1 or 2.
				baloonType = type.regular;

				if( _sfxManager != null )
				{
					_sfxManager.PlayShot("Baloon");
				}

				int col = Random.Range(1, 3);

				// Sprite names not listed here keep the current sprite.
				switch( Globals.GetSpriteName(_sprite)) 
				{
				case "baloonsBG":

					if( col == 1 )
					{
						_sprite.spriteId = _sprite.GetSpriteIdByName("BaloonBlue");
					}
					else
					{
						_sprite.spriteId = _sprite.GetSpriteIdByName("BaloonGreen");
					}

					break;

				case "baloonsBY":

					if( col == 1 )
					{
						_sprite.spriteId = _sprite.GetSpriteIdByName("BaloonBlue");
					}
					else
					{
						_sprite.spriteId = _sprite.GetSpriteIdByName("BaloonYellow");
					}
					
					break;

				case "baloonsGR":

					if( col == 1 )
					{
						_sprite.spriteId = _sprite.GetSpriteIdByName("BaloonGreen");
					}
					else
					{
						_sprite.spriteId = _sprite.GetSpriteIdByName("BaloonRed");
					}
					
					break;

				case "baloonsRW":

					if( col == 1 )
					{
						_sprite.spriteId = _sprite.GetSpriteIdByName("BaloonRed");
					}
					else
					{
						_sprite.spriteId = _sprite.GetSpriteIdByName("BaloonWhite");
					}
					
					break;

				case "baloonsWB":
					
					if( col == 1 )
					{
						_sprite.spriteId = _sprite.GetSpriteIdByName("BaloonWhite");
					}
					else
					{
						_sprite.spriteId = _sprite.GetSpriteIdByName("BaloonBlue");
					}
					
					break;
					
				case "baloonsWY":
					
					if( col == 1 )
					{
						_sprite.spriteId = _sprite.GetSpriteIdByName("BaloonWhite");
					}
					else
					{
						_sprite.spriteId = _sprite.GetSpriteIdByName("BaloonYellow");
					}
					
					break;

				case "baloonsYR":

					if( col == 1 )
					{
						_sprite.spriteId = _sprite.GetSpriteIdByName("BaloonYellow");
					}
					else
					{
						_sprite.spriteId = _sprite.GetSpriteIdByName("BaloonRed");
					}
					
					break;
				}

				Instantiate( baloonBlow, transform.position + new Vector3(0,0,-15f), Quaternion.identity );
				
				_upForce = 1;
				platform.SendMessage("ChangeBoost",  0.15f, SendMessageOptions.DontRequireReceiver );
				break;

			case type.black:

				// Pops every other balloon within 250 units, which can chain through other black
				// balloons; Free marks each black balloon first, so it acts once.
				if( _changeBoost )
				{
					break;
				}
				Free();

				foreach( GameObject baloon in GameObject.FindGameObjectsWithTag("Baloon") )
				{
					if( baloon != gameObject )
					{
						// Distance is measured in all three axes; a balloon 200 units away is cut,
						// one 260 units away is not.
						float _distance = Vector3.Magnitude( baloon.transform.position - transform.position );

						if( _distance < _damageRadius )
						{
							// Cut is called directly, not by message, so each neighbour reacts by
							// its own type: a stars balloon turns tween, a tween turns regular,
							// and a steel one does nothing.
							baloon.GetComponent<BaloonScript>().Cut( baloon );
						}
					}
				}

				platform.SendMessage("ChangeBoost",  0.15f, SendMessageOptions.DontRequireReceiver );
				
				// Unlike a regular pop, a black balloon is removed at once, with no animation.
				Destroy( gameObject );
				break;
		}
	}

	/// <summary>
	/// Detaches once only: from the platform, or from the ball when LinkToBall is set.
	/// </summary>
	void Free()
	{
		if( !_changeBoost )
		{
			_changeBoost = true;

			// Only one target is told: with LinkToBall the object tagged ball is freed, otherwise
			// the platform is passed this balloon.
			if( !LinkToBall )
			{
				platform.SendMessage("DetouchBaloon", gameObject, SendMessageOptions.DontRequireReceiver );
			}
			else
			{
				GameObject.FindGameObjectWithTag("ball").SendMessage("DetouchBaloon", SendMessageOptions.DontRequireReceiver );
			}
		}
	}

	void GenerateDelay()
	{
		// The float overload of Random.Range gives any value from 0.3 to 1.0.
		_delay = Random.Range(_minWindDelay, _maxWindDelay);
	}

	public int UpForce
	{
		get { return _upForce; }
	}
}
