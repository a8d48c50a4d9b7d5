/*
 * Drives a platform held up by a left and a right balloon. Start records the height and, a second
 * later, the combined lift. When a balloon detaches, its field is cleared and ChangeBoost runs
 * 0.15 s later: it derives a target height from the lost lift, a target tilt from the remaining
 * lift, and a new state. FixedUpdate eases toward these targets, or once both balloons are gone
 * pushes the falling platform down until Falling destroys it. Tract objects follow pivots parented
 * to the platform while tracking is on.
 */
using UnityEngine;
using System.Collections;

public class Platform2Script : MonoBehaviour 
{
    /// <summary>
    /// L and R stand for the left and right balloons, with 1 for present and 0 for gone; the
    /// default L1R1 applies until ChangeBoost first runs.
    /// </summary>
    private enum state { L1R1, L1R0, L0R1, L0R0}
    private const float _approxPosition = 5f;

    public float rotationSpeed = 1f;
    public float MoveSpeed = .5f;
    public float Offset = 50;
    public float WindReaction = 20;

    public GameObject baloonLeft;
    public GameObject baloonRight;
    public GameObject[] Tract; 

    private Quaternion _endRot;
    private state _currentState;
    private bool _falling = false;
    private float _offset;
    private float _startingUpForce;
    private float _startHeight;
    private bool _tract = true;
    private bool _inertion = false;
    private GameObject[] _tractPivot;

    // Use this for initialization
    void Start()
    {

        _startHeight = rigidbody.position.y;
        _offset = _startHeight;
        StartCoroutine(Init(1f));

        // Each pivot is an empty object created at its Tract object's position and parented to the
        // platform, so it follows the platform's motion; FixedUpdate copies that position back
        // onto the Tract object.
        _tractPivot = new GameObject[Tract.Length];
        for (int i = 0; i < Tract.Length; i++)
        {
            _tractPivot[i] = new GameObject();
            _tractPivot[i].transform.position = Tract[i].transform.position;
            _tractPivot[i].transform.parent = gameObject.transform;
        }

    }
    void FixedUpdate()
    {
        if (_tract)
        {
            for (int i = 0; i < Tract.Length; i++)
            {
                Tract[i].transform.position = _tractPivot[i].transform.position;
                Tract[i].transform.rotation = rigidbody.rotation;
            }
        }

        switch (_currentState)
        {
            case state.L1R1:
                MoveAndRotate();
                break;
            case state.L0R1:
                MoveAndRotate();
                break;
            case state.L1R0:
                MoveAndRotate();
                break;
            // With no balloons left, the body is handed to physics, moved to layer 10 and pushed
            // down on every physics step until Falling destroys it.
            case state.L0R0:
                rigidbody.isKinematic = false;
                rigidbody.constraints = RigidbodyConstraints.None;
                rigidbody.useGravity = true;
                gameObject.layer = 10;

                rigidbody.AddForce(new Vector3(0f, -1000000f, 0f));
              
                break;
        }

    }

    //change loop(rotation speed + ofset)
    IEnumerator ChangeBoost(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Example: with a starting lift of 2 and a detached balloon of lift 1, delta is -1, so
        // with Offset 50 the target drops 50 units below the start height.
        float upForceDelta = TotalUpForce() - _startingUpForce;
        _offset = _startHeight + upForceDelta * Offset;
        if (baloonLeft && baloonRight)
        {
            _currentState = state.L1R1;
            // ratio is the smaller lift over the larger, so it lies in (0, 1] for positive lifts.
            // Example: left 1 and right 2 give ratio 0.5 and angle (2 - 1) * 90 * 0.5 = 45
            // degrees; equal lifts give 0.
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
        // A lone right balloon targets +90 degrees about z, and a lone left one targets -90.
        if (!baloonLeft && baloonRight)
        {
            _currentState = state.L0R1;
            _endRot = Quaternion.Euler(new Vector3(0, 0, 90f));
        }
        if (baloonLeft && !baloonRight)
        {
            _currentState = state.L1R0;
            _endRot = Quaternion.Euler(new Vector3(0, 0, -90f));
        }
        if (!baloonLeft && !baloonRight)
        {
            _currentState = state.L0R0;
            rigidbody.useGravity = true;
            rigidbody.constraints = RigidbodyConstraints.None;


            // _falling keeps Falling from being started twice if ChangeBoost runs again.
            if (!_falling)
            {
                _falling = true;
                StartCoroutine(Falling(2f));
            }

        }

    }
    //(coroutine) caller for ChangeBoost (with 0,15 sec delay)
    void DetouchBaloon(GameObject Baloon)
    {
        if (Baloon == baloonLeft)
        {
            baloonLeft = null;
            StartCoroutine("ChangeBoost", 0.15f);

        }
        if (Baloon == baloonRight)
        {
            baloonRight = null;
            StartCoroutine("ChangeBoost", 0.15f);
        }
    }
    // used for final UpForce
    float TotalUpForce()
    {
        float upForceLeft = 0f;
        float upForceRight = 0f;

        if (baloonLeft != null)
        {
            upForceLeft = baloonLeft.GetComponent<BaloonScript>().UpForce;
        }
        if (baloonRight != null)
        {
            upForceRight = baloonRight.GetComponent<BaloonScript>().UpForce;
        }
        return upForceLeft + upForceRight;

    }

    //destroy platform(after delay)
    IEnumerator Falling(float delay)
    {
        yield return new WaitForSeconds(delay);
        Destroy(gameObject);
    }

    IEnumerator Init(float delay)
    {
        yield return new WaitForSeconds(delay);
        _startingUpForce = TotalUpForce();
    }

    void OnTriggerStay(Collider other)
    {

        switch (other.tag)
        {
            case "WindRight":
                // Inside a wind trigger, each physics call shifts x by WindReaction * deltaTime:
                // 0.4 units with the default 20 at a 0.02 s step. WindUp and WindDown do nothing.
                rigidbody.MovePosition(new Vector3(rigidbody.position.x + WindReaction * Time.deltaTime, rigidbody.position.y, rigidbody.position.z));

                break;
            case "WindLeft":
                rigidbody.MovePosition(new Vector3(rigidbody.position.x - WindReaction * Time.deltaTime, rigidbody.position.y, rigidbody.position.z));

                break;
            case "WindUp":

                break;
            case "WindDown":

                break;
        }

    }

    //(for Fixed update)
    void MoveAndRotate()
    {
        //rotate only!
        rigidbody.rotation = Quaternion.Slerp(transform.rotation, _endRot, rotationSpeed * Time.deltaTime);

        // Example: with target 100 and y at 94, 99 < 100, so the platform rises by MoveSpeed *
        // deltaTime; at y 97 it lies inside the 5-unit band and stays put.
        if (rigidbody.position.y + _approxPosition < _offset)
        {
            rigidbody.MovePosition(new Vector3(rigidbody.position.x, rigidbody.position.y + MoveSpeed * Time.deltaTime, rigidbody.position.z));
        }
        else if (rigidbody.position.y - _approxPosition > _offset)
        {
            rigidbody.MovePosition(new Vector3(rigidbody.position.x, rigidbody.position.y - MoveSpeed * Time.deltaTime, rigidbody.position.z));
        }

    }
    //active tract
    void ActivateTract()
    {
        // While tracking is off, FixedUpdate leaves the Tract objects where they are.
        _tract = true;
    }

    //deactive tract
    void DeactivateTract()
    {
        _tract = false;
    }

}
