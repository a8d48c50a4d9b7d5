/*
 * Runs a fan that blows a wind zone left or right and can be switched on and off. Start tags the
 * object by Dir, sets the particle speed from the box collider's width and starts with the
 * collider, emitter, renderer and animation off. OnOff toggles the collider, particles, animation
 * and sound unless the cat is carrying the ball. WindRight and WindLeft push a rigidbody by Power
 * along world x.
 */
using UnityEngine;

public class VentilatorScript : MonoBehaviour {

    public  enum direction
    {
        right = 0,
        left
    }
    private const float _ventSfxVol = 1f;
    public float Power = 1f;
    public direction Dir;
    public AudioClip VentSfx;

    private float _windPower;
    private ParticleEmitter _emiter;
    private ParticleRenderer _particleRenderer;
    private BoxCollider _windCollider;
    private tk2dAnimatedSprite _animSprite;
    private SfxManagerScript _sfxManager;
    private CatAnimControlScript _cat;

	void Start () 
    {
        _cat = GameObject.FindGameObjectWithTag("CatBlanco").GetComponent<CatAnimControlScript>();
        
        _windCollider = gameObject.GetComponent<BoxCollider>();
        // The collider's x size also sets particle speed; for example, a size.x of 30 gives an
        // emitter velocity of (30, 0, 0) for right and (-30, 0, 0) for left.
        _windPower = _windCollider.size.x;
        
        _emiter = gameObject.GetComponent<ParticleEmitter>();
        _particleRenderer = gameObject.GetComponent<ParticleRenderer>();
        _animSprite = gameObject.GetComponentInChildren<tk2dAnimatedSprite>();

        _sfxManager = GameObject.FindGameObjectWithTag("Sfx").GetComponent<SfxManagerScript>();

        switch (Dir)
        {
            case direction.left:
                // The tag is set from Dir when the scene runs.
                tag = "WindLeft";
                _emiter.localVelocity = new Vector3(-_windPower, 0, 0);
                break;
            case direction.right:
                tag = "WindRight";
                _emiter.localVelocity = new Vector3(_windPower, 0, 0);
                break;
        }

        _windCollider.enabled = false;
        _emiter.enabled = false;
        _particleRenderer.enabled = false;

        _animSprite.Stop();
	}

    private void OnOff()
    {
        // While the cat has the ball, toggling is ignored.
        if (_cat.CatWithBall)
        {
            return;
        }
        // The collider's enabled state is what marks the fan as on or off.
        if (_windCollider.enabled)
        {
            _windCollider.enabled = false;
            _particleRenderer.enabled = false;
            _animSprite.Stop();
            _sfxManager.PlayShot("Stop");
        }
        else
        {
            _windCollider.enabled = true;
            _emiter.enabled = true;
            _particleRenderer.enabled = true;
            _animSprite.Play();
            _sfxManager.PlayShot("VentRoom");
        }
    }

    private void WindRight(Rigidbody body)
    {
        // The push is Power along world x, not scaled by the collider size.
        body.AddForce(Vector3.right * Power);
    }

    private void WindLeft(Rigidbody body)
    {
        body.AddForce(Vector3.left * Power);
    }
}
