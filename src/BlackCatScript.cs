/*
 * Black cat that patrols between two border transforms by timing rather than by position checks.
 * Start turns the distances to each border into travel times at the set speed. Update walks left
 * first, then turns and walks the full span back and forth. When hit by the ball it plays a ball
 * animation and stops moving. Any completed animation clip reloads the current level.
 */
using UnityEngine;

public class BlackCatScript : MonoBehaviour {

	public Transform leftBorder;
	public Transform rightBorder;
	public float speed = 1f;

	private float _minX, _maxX;
	private tk2dSprite _sprite;
	private tk2dSpriteAnimator _spriteAnimator;

	private bool _ball;
	private bool _firstHalf = true;

	private float _leftTime;
	private float _rightTime;
	private float _pathTime;
	private float _timer;

	void AnimationCompleteDelegate (tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) 
	{
		Application.LoadLevel( Application.loadedLevel );
	}

	// Use this for initialization
	void Start () {
	
		_minX = leftBorder.position.x;
		_maxX = rightBorder.position.x;

		// Example: borders at x = -2 and 3, cat at 0, speed 1 give 2 s left, 3 s right and a 5 s
		// full span.
		_leftTime = Vector3.Magnitude( new Vector3(leftBorder.position.x, 0, 0 ) - new Vector3(transform.position.x, 0, 0 )) / speed;
		_rightTime = Vector3.Magnitude( new Vector3(rightBorder.position.x, 0, 0 ) - new Vector3(transform.position.x, 0, 0 )) / speed;
		_pathTime = _leftTime + _rightTime;
		_timer = Time.time;

		Debug.Log("left time: " + _leftTime );
		Debug.Log("right time: " + _rightTime );

		_sprite = gameObject.GetComponentInChildren<tk2dSprite>();
		_spriteAnimator = gameObject.GetComponentInChildren<tk2dSpriteAnimator>();
		// Assigns rather than adds, so this replaces any earlier completion handler.
		_spriteAnimator.AnimationCompleted = AnimationCompleteDelegate;

		GameObject _spriteObject = Globals.Traverse( gameObject, "Sprite");
		
		if( _spriteObject != null )
		{
			// Puts the sprite child at local z -101.
			_spriteObject.transform.localPosition = new Vector3( 0, 0, -101 );
		}
	}
	
	// Update is called once per frame
	void Update () {

		// Once hit by the ball the cat freezes in place.
		if( _ball ) { return ; }

		if( _firstHalf )
		{
			// The first leg runs only to the left border, taking _leftTime; with the example
			// above, 2 s from 0 to -2.
			if( Time.time < _timer + _leftTime )
			{
				transform.Translate( -Vector3.right * speed * Time.deltaTime );
			}
			else
			{
				_sprite.FlipX = true;
				_timer = Time.time;
				_firstHalf = false;
			}
		}
		else 
		{
			// FlipX marks the direction of travel: true means moving right, and each later leg
			// lasts the full _pathTime.
			if( _sprite.FlipX )
			{
				if( Time.time < _timer + _pathTime )
				{
					transform.Translate( Vector3.right * speed * Time.deltaTime );
				}
				else
				{
					_sprite.FlipX = false;
					_timer = Time.time;
				}
			}
			else
			{
				if( Time.time < _timer + _pathTime )
				{
					transform.Translate( -Vector3.right * speed * Time.deltaTime );
				}
				else
				{
					_sprite.FlipX = true;
					_timer = Time.time;
				}

			}
		}
	}

	void Ball()
	{
		// Guards against replaying the clip when several Ball messages arrive.
		if( !_ball )
		{
			_spriteAnimator.Play("BadCatBall");
			_ball = true;
		}
	}

}
