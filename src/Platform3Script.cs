/*
 * Drives a platform held by left, central and right balloons with the same scheme as the
 * two-balloon platform. Start records the height and, after one second, the initial combined lift.
 * Each detached balloon is cleared, and ChangeBoost runs 0.05 s later to derive a target height
 * from the lost lift and a target tilt from which balloons remain. FixedUpdate eases toward both
 * targets while any balloon is left, and switches to free physics once all three are gone; the
 * object is destroyed two seconds after that.
 */
using UnityEngine;
using System.Collections;

public class Platform3Script : MonoBehaviour {
	/// <summary>
	/// The names encode which of left (L), right (R) and central (C) remain, with 1 for present and
	/// 0 for gone; the first, L1R1C1, is the default before any detach.
	/// </summary>
	private enum state{L1R1C1,L0R1C1,L1R0C1,L1R1C0,L0R0C1,L1R0C0,L0R1C0,L0R0C0}
    private const float _approxPosition = 5f;

    public float RotationSpeed = 1f;
    public float MoveSpeed = 1f;
    public float Offset = 50;
    public GameObject baloonLeft;
    public GameObject baloonCentral;
    public GameObject baloonRight;

    private Quaternion _endRot;
    private float _offset;
    private state _currentState;
    private bool _falling = false;
    private float _startingUpForce;
    private float _startHeight;

    // Use this for initialization
    void Start () {

        _startHeight = rigidbody.position.y;
        _offset = _startHeight;
        StartCoroutine(Init(1f));
    }
	
    void FixedUpdate () {

        // Every state with at least one balloon behaves the same here; only the target rotation
        // set in ChangeBoost differs.
        switch(_currentState)
        {
            case state.L1R1C1:
                MoveAndRotate();
                break;
            case state.L0R1C1:
                MoveAndRotate();
                break;
            case state.L1R0C1:
                MoveAndRotate();
                break;
             case state.L1R1C0:
                MoveAndRotate();
                break;
            case state.L0R0C1:
                MoveAndRotate();
                break;
            case state.L1R0C0:
                MoveAndRotate();
                break;
            case state.L0R1C0:
                MoveAndRotate();
                break;
            // Unlike the two-balloon platform, no force is added here; the single downward push
            // comes from ChangeBoost.
            case state.L0R0C0:
                    rigidbody.isKinematic = false;
                    rigidbody.constraints = RigidbodyConstraints.None;
                    rigidbody.useGravity = true;
                gameObject.layer = 10;
                break;
        }

	}
    //change loop(rotation speed + ofset)
    IEnumerator ChangeBoost(float delay)
    {
        yield return new WaitForSeconds(delay);
        float upForceDelta = TotalUpForce() - _startingUpForce;
        _offset = _startHeight + upForceDelta * Offset;
        // The tilt comes from the side lifts and is computed whenever left and right both remain,
        // whatever the central balloon does. Example: left 3 and right 1 give ratio 1/3 and angle
        // (1 - 3) * 90 / 3 = -60 degrees.
        if (baloonLeft && baloonRight)
        {
            float ratio = 1f;
            float leftUpForce = baloonLeft.GetComponent<BaloonScript>().UpForce;
            float rightUpForce = baloonRight.GetComponent<BaloonScript>().UpForce;
            if (leftUpForce > rightUpForce)
            {
                ratio = rightUpForce / leftUpForce;
            }
            else
            {
                ratio = leftUpForce / rightUpForce;
            }
            float angle = (rightUpForce - leftUpForce) * 90f * ratio;
            Debug.Log("angle: " + angle);
            _endRot = Quaternion.Euler(new Vector3(0, 0, angle));
        }
        // The eight conditions cover every combination exactly once, so exactly one state is
        // chosen; the two states with both side balloons keep the angle computed above.
        if (baloonLeft && baloonRight &&baloonCentral)
            _currentState = state.L1R1C1;
        if (!baloonLeft && baloonRight &&baloonCentral)
        {
            // Losing one side while the centre remains gives a 45-degree tilt; a single side
            // balloon alone gives the full 90, and the centre alone levels the platform.
            _currentState = state.L0R1C1;
            _endRot = Quaternion.Euler(new Vector3(0, 0, 45));
        }
        if (baloonLeft && !baloonRight && baloonCentral)
        {
            _currentState = state.L1R0C1;
            _endRot = Quaternion.Euler(new Vector3(0, 0, -45));
        }
        if (baloonLeft && baloonRight && !baloonCentral)
            _currentState = state.L1R1C0;
        if (!baloonLeft && !baloonRight && baloonCentral)
        {
            _currentState = state.L0R0C1;
            _endRot = Quaternion.Euler(new Vector3(0, 0, 0));
        }
        if (baloonLeft && !baloonRight && !baloonCentral)
        {
            _currentState = state.L1R0C0;
            _endRot = Quaternion.Euler(new Vector3(0, 0, -90));
        }
        if (!baloonLeft && baloonRight && !baloonCentral)
        {
            _currentState = state.L0R1C0;
            _endRot = Quaternion.Euler(new Vector3(0, 0, 90));
        }
        if (!baloonLeft && !baloonRight && !baloonCentral)
        {
            _currentState = state.L0R0C0;
            rigidbody.isKinematic = false;
            rigidbody.useGravity = true;
            rigidbody.constraints = RigidbodyConstraints.None;
            // This is a one-time downward push of 10000 on the now dynamic body; Falling destroys
            // it after 2 s.
            rigidbody.AddForce(new Vector3(0f, -10000f, 0f));
            if (!_falling)
            {
                _falling = true;
                StartCoroutine(Falling(2f));
            }
            
        }

    }
    //(coroutine) caller for ChangeBoost (with 0,05 sec delay)
    void DetouchBaloon(GameObject Baloon)
    {
        if (Baloon == baloonLeft)
        {
            baloonLeft = null;
            StartCoroutine("ChangeBoost", .05f);

        }
        if (Baloon == baloonRight)
        {
            baloonRight = null;
            StartCoroutine("ChangeBoost", .05f);

        }
        if (Baloon == baloonCentral)
        {
            baloonCentral = null;
            StartCoroutine("ChangeBoost", .05f);

        }
    }
    //destroy platform(after delay)
    IEnumerator Falling(float delay)
    {
        yield return new WaitForSeconds(delay);
        Destroy(gameObject);
    }

    // used for final UpForce
    float TotalUpForce()
    {
        float upForceLeft = 0f;
        float upForceRight = 0f;
        float upForceCentral = 0f;
        if (baloonLeft != null)
        {
            upForceLeft = baloonLeft.GetComponent<BaloonScript>().UpForce;
        }
        if (baloonRight != null)
        {
            upForceRight = baloonRight.GetComponent<BaloonScript>().UpForce;
        }
        if (baloonCentral != null)
        {
            upForceCentral = baloonCentral.GetComponent<BaloonScript>().UpForce;
        }

        Debug.Log("TotalUpForce: " + (upForceLeft + upForceRight + upForceCentral));

        return upForceLeft + upForceRight + upForceCentral;


    }

    // used for upForce 
    IEnumerator Init(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Until this runs, _startingUpForce is 0, so a recomputation before then measures the
        // whole remaining lift as the change.
        _startingUpForce = TotalUpForce();
        Debug.Log(gameObject.name + " upforce:  " + _startingUpForce);
    }
	//(for Fixed update)
	void MoveAndRotate()
	{
        rigidbody.rotation = Quaternion.Slerp(transform.rotation, _endRot, RotationSpeed * Time.deltaTime);
        // The vertical step is applied only outside a 5-unit band around _offset, so the platform
        // does not step back and forth across the target height.
        if (rigidbody.position.y +_approxPosition < _offset)
        {
            
            rigidbody.MovePosition(new Vector3(rigidbody.position.x, rigidbody.position.y + MoveSpeed * Time.deltaTime, rigidbody.position.z));
        }
        else if (rigidbody.position.y -_approxPosition > _offset)
        {

            rigidbody.MovePosition(new Vector3(rigidbody.position.x, rigidbody.position.y - MoveSpeed * Time.deltaTime, rigidbody.position.z));
        }

	}

}
