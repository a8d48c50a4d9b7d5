/*
 * Fires a spear and sticks it to whatever it hits. Shoot adds a relative force, turns on an extra
 * per-frame gravity force and starts LifeTimer. On a collision, the parent gets "Ready" with the
 * spear's x position, and the spear stops, loses its rigidbody and is reparented to the object it
 * hit. If nothing is hit within SpearLifeTime, the parent gets "HideLine" and the spear is
 * deactivated.
 */
using UnityEngine;
using System.Collections;

public class SpearScript : MonoBehaviour
{

    private const float ShootUpForce = 50f;

    public float Force;
    public float Gravity;
    public float SpearLifeTime = 5.0f;

    private bool _shoot = false;
    private bool _gravity = false;
    private bool _hit = false;

    void Start ()
    {

	}

    void Update()
    {
        // Gravity is applied as a force every frame while flying and stops after any collision.
        if (_gravity)
        {
            rigidbody.AddForce(new Vector3(0f, Gravity, 0f));
        }
    }

    private void Shoot()
    {
        _shoot = true;
        _gravity = true;

        rigidbody.AddRelativeForce(new Vector3(Force, ShootUpForce, 0f));

        StartCoroutine(LifeTimer(SpearLifeTime));

        Debug.Log("shoot");
    }

    private void OnCollisionEnter(Collision other)
    {
        // Only the first hit runs this block, because it destroys the rigidbody.
        if (rigidbody != null)
        {
            transform.parent.gameObject.SendMessage("Ready", rigidbody.position.x, SendMessageOptions.DontRequireReceiver);
            rigidbody.velocity = Vector3.zero;
            rigidbody.angularVelocity = Vector3.zero;
            rigidbody.rotation = Quaternion.identity;
            Destroy(rigidbody);
            // Reparenting makes the stuck spear follow the object it hit.
            transform.parent = other.transform;
            _hit = true;
        }

        transform.rotation = Quaternion.identity;
        _gravity = false;
        Debug.Log("Stop spear");
    }

    private IEnumerator LifeTimer(float delay)
    {
        yield return new WaitForSeconds(delay);
        // A spear that has hit something stays; only a miss is hidden.
        if (!_hit)
        {
            transform.parent.SendMessage("HideLine");
            this.gameObject.SetActive(false);
        }
    }
}
