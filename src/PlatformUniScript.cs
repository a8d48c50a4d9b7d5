/*
 * Drives a platform held by any number of balloons in Baloons, with low indices counted as the
 * left side and high ones as the right. One second after Start, Init records the baseline lift,
 * whether the balloon count is even and the centre index, then runs ChangeBoost. ChangeBoost sets
 * a target height from the lift change and a target tilt from the lift on each side, and
 * DetouchBaloon reruns it whenever a balloon is cleared. FixedUpdate eases the platform toward
 * those targets and keeps Tract objects pinned to their pivots. Once no balloon remains, it starts
 * a single fall with a sound, a steady downward force and destruction after ten seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlatformUniScript : MonoBehaviour
{
    /// <summary>
    /// Dead band for the height tracking in MoveAndRotate; Init also reuses it as the delay before
    /// the first ChangeBoost.
    /// </summary>
    private const float _approxPosition = 0.1f;
    /// <summary>
    /// Example: WindReaction 1 and a 0.02 s step move the platform 0.02 units and each balloon
    /// 0.03.
    /// </summary>
    private const float _baloonWindCoef = 1.5f; //Strong of wind on baloon

    public float rotationSpeed = 1f;
    public float MoveSpeed = .5f;
    public float Offset = 50; //offset
    public float WindReaction = 1; //Strong of wind on platform
    public GameObject[] Baloons;
    public List<GameObject> Tract = new List<GameObject>();
    public float MaxAngle = 90f;
    public GameObject CentralBaloon;
    public bool Vertical; //rotation around y axe!

    private bool _haveBaloons = true;
    private bool _tract = true;
    private float _windLimit = 1.5f;

    private Quaternion _endRot;
    private bool _falling = false;
    private float _offset;
    private float _startingUpForce;
    private float _startHeight;
    private bool _inertion = false;
    private GameObject[] _tractPivot;
    private int _centerIndex;
    private bool _even;
    private SfxManagerScript _sfxManager;
    private Transform _tubeObj;
    private Collider _currentOther;
    private Transform _otherTube;


    void Start()
    {
        _sfxManager = GameObject.FindGameObjectWithTag("Sfx").GetComponent<SfxManagerScript>();

        _startHeight = rigidbody.position.y;
        _offset = _startHeight;
        StartCoroutine(Init(1f));

        _tractPivot = new GameObject[Tract.Count];
        // Null Tract entries get no pivot, which leaves a null slot at the same index; every later
        // loop skips them by the same null check.
        for (int i = 0; i < Tract.Count; i++)
        {
            if (Tract[i] != null)
            {
                _tractPivot[i] = new GameObject();
                _tractPivot[i].transform.position = Tract[i].transform.position;
                _tractPivot[i].transform.parent = gameObject.transform;
            }
        }
        _tubeObj = transform.FindChild("Tube1");
    }

    

    void FixedUpdate()
	{
        //If platform doesn't receive neither up, nor down forces, then platform moves to the right-hand side.
        rigidbody.MovePosition(new Vector3(rigidbody.position.x + 0.000001f, rigidbody.position.y, rigidbody.position.z));

        if (_haveBaloons)
		{
			MoveAndRotate(); 
            if (_tract)
            {
                for (int i = 0; i < Tract.Count; i++)
                {
                    if (Tract[i] != null)
                    {
                        Tract[i].transform.position = _tractPivot[i].transform.position;
                        Tract[i].transform.rotation = rigidbody.rotation;
                    }
                }
            }
		}

        else
        {
            // StartFalling sets _falling, so the fall is set up once while the downward force
            // below is added on every step.
            if (!_falling)
            {
                StartFalling();
            }

            rigidbody.AddForce(new Vector3(0f, -1500, 0));

            if(_tract)
            {
                for (int i = 0; i < Tract.Count; i++)
                {
                    // Objects tagged Fish are no longer pinned once the platform falls.
                    if (Tract[i] != null &&  Tract[i].tag != "Fish")
                    {
                         Tract[i].transform.position = _tractPivot[i].transform.position;
                        Tract[i].transform.rotation = rigidbody.rotation;
                    }
                }
            }
        }
        // Finding that every balloon is gone only takes effect on the next step, because
        // _haveBaloons was already read above.
        bool anyBaloon = false;
        foreach (GameObject baloon in Baloons) 
        {
            if(baloon!=null)
            {
                anyBaloon = true;
            } 
        }
        if(!anyBaloon) 
        {
            _haveBaloons=false;
        }

    }

    //change loop(rotation speed + ofset)
    IEnumerator ChangeBoost(float delay)
	{
		yield return new WaitForSeconds(delay);
        Debug.Log("Change boost");

        float upForceDelta = TotalUpForce() - _startingUpForce;
		_offset = _startHeight + upForceDelta * Offset;

        // This loop only ever sets _haveBaloons to true; clearing it is left to the scan in
        // FixedUpdate.
        for (int i = 0; i < Baloons.Length; i++)
        {
            if(Baloons[i] != null)
            {
                _haveBaloons = true;
            }
        }

        if (_haveBaloons)
		{
			float ratio	= 1f;

            float leftUpForce	= SideUpForce(false);
            float rightUpForce	= SideUpForce(true);
           
            Debug.Log("upForce left : " + leftUpForce);
            Debug.Log("upForce right : " + rightUpForce);
            // With a side at zero, ratio stays 1 and the angle is the lift difference times
            // MaxAngle: right 2 and left 0 give 2 * 90 = 180 with the default MaxAngle. With both
            // sides present, left 3 and right 1 give ratio 1/3 and angle -2 * 90 / 3 = -60.
            if (leftUpForce != 0 && rightUpForce != 0)
            {
                if (leftUpForce > rightUpForce)
                {
                    ratio = rightUpForce / leftUpForce;
                }
                else
                {
                    ratio = leftUpForce / rightUpForce;
                }
            }
            else
            {
                ratio = 1f;
            }
			float angle = (rightUpForce - leftUpForce) * MaxAngle * ratio;
            Debug.Log("angle: " + angle);
			_endRot = Quaternion.Euler(new Vector3(0,0,angle));
		}
        else
        {
            
            
            if (!_falling)
            {
                StartFalling();
                
            }

        }
	}


    //start falling coroutine
    void StartFalling()
    {
        // Reached from both FixedUpdate and ChangeBoost, whose callers check _falling first. It
        // hands the body to physics, puts it on layer 10, plays the Platform sound and schedules
        // destruction in 10 s.
        rigidbody.useGravity = true;
        rigidbody.isKinematic = false;
        rigidbody.constraints = RigidbodyConstraints.None;
        gameObject.layer = 10;
        _falling = true;
        transform.position = new Vector3(transform.position.x, transform.position.y, 190);
        _sfxManager.PlayShot("Platform");

        Destroy(gameObject, 10);
    }

    //(coroutine) caller for ChangeBoost (with 0,15 sec delay)onball explode
    void DetouchBaloon(GameObject Baloon)
	{
                // Every slot holding this balloon is cleared and starts its own ChangeBoost after
                // 0.15 s.
                for (int i = 0; i < Baloons.Length; i++) 
                {
                    if(Baloons[i] == Baloon)
                    {
                        
                        Baloons[i] = null;
                        StartCoroutine("ChangeBoost", .15f);
                    }
                }
    }
	// used for final UpForce
	float TotalUpForce()
	{
        float totalUpForce = 0;

        foreach (GameObject baloon in Baloons) 
        {
            if(baloon != null)
            {
                totalUpForce += baloon.GetComponent<BaloonScript>().UpForce;
            }
        }
		
        return totalUpForce;
		
	}

    float SideUpForce(bool side)
    {
        
        float sideUpForce = 0;
        // With an odd count, the centre slot is index _centerIndex - 1, which neither side sums.
        // Example: 5 balloons give _centerIndex 3, so left sums indices 0 and 1, right sums 4 and
        // 3, and index 2 is left out.
        if (!_even)
        {
            if (!side)
            {
                for (int i = 0; i < _centerIndex - 1; i++)
                {
                    if (Baloons[i] != null)
                    {

                        sideUpForce += Baloons[i].GetComponent<BaloonScript>().UpForce;
                    }
                }


            }
            else
            {
                for (int i = Baloons.Length - 1; i > _centerIndex - 1; i--)
                {
                    if (Baloons[i] != null)
                    {

                        sideUpForce += Baloons[i].GetComponent<BaloonScript>().UpForce;
                    }
                }
            }

        }
        else
        {
            // With an even count, the array is split at Length / 2, so 4 slots give left 0, 1 and
            // right 2, 3; CentralBaloon is skipped wherever it sits.
            if (!side)
            {
                for (int i = 0; i < Baloons.Length / 2; i++)
                {
                    if (Baloons[i] != null)
                    {
                        if (CentralBaloon != null && Baloons[i] == CentralBaloon) { continue; }

                        sideUpForce += Baloons[i].GetComponent<BaloonScript>().UpForce;
                    }
                }


            }
            else
            {
                for (int i = Baloons.Length - 1; i > Baloons.Length / 2 - 1; i--)
                {
                    if (Baloons[i] != null)
                    {
                        if (CentralBaloon != null && Baloons[i] == CentralBaloon) { continue; }
                        sideUpForce += Baloons[i].GetComponent<BaloonScript>().UpForce;
                    }
                }

            }
        }
      
        return sideUpForce;
    }

    int BaloonsCount()
    {
        int countNotNull = 0;
        foreach (GameObject baloon in Baloons)
        {
            if (baloon != null)
            {
                countNotNull++;
            }
        }
        return countNotNull;
    }
    
    /// <summary>
    /// Uses the count of non-null balloons, not the array length, with integer division: 3 balloons
    /// give (2 / 2) + 1 = 2 and 4 give (3 / 2) + 1 = 2.
    /// </summary>
    int CenterIndex() 
    {
        return (BaloonsCount() -1)/2 + 1;
    }

    // used for upForce 
    IEnumerator Init(float delay)
    {
        yield return new WaitForSeconds(delay);
        _startingUpForce = TotalUpForce();
        // Parity and centre are fixed from the balloons present at this point and are not
        // recomputed when balloons later detach, so SideUpForce keeps the same split.
        if (BaloonsCount() % 2 == 0)
        {
            _even = true;
        }
        else
        {
            _even = false;
        }
        _centerIndex = CenterIndex();
        StartCoroutine(ChangeBoost(_approxPosition));
    }

    void OnTriggerStay(Collider other)
    {

        switch (other.tag)
        {
            case "WindRight":
                rigidbody.MovePosition(new Vector3(rigidbody.position.x + WindReaction * Time.deltaTime, rigidbody.position.y, rigidbody.position.z));
                foreach (GameObject baloon in Baloons )
                {
                    if (baloon != null)
                    {
                        baloon.rigidbody.MovePosition(new Vector3(baloon.rigidbody.position.x + WindReaction * Time.deltaTime * _baloonWindCoef, baloon.rigidbody.position.y, baloon.rigidbody.position.z));
                    }
                }
                break;
            case "WindLeft":
                rigidbody.MovePosition(new Vector3(rigidbody.position.x - WindReaction * Time.deltaTime, rigidbody.position.y, rigidbody.position.z));
                foreach (GameObject baloon in Baloons)
                {
                    if (baloon != null)
                    {
                        baloon.rigidbody.MovePosition(new Vector3(baloon.rigidbody.position.x - WindReaction * Time.deltaTime * _baloonWindCoef, baloon.rigidbody.position.y, baloon.rigidbody.position.z));
                    }
                }
                break;
               
        }
       
    }

    
	//(for Fixed update)
    void MoveAndRotate() 
    { 
        // Vertical platforms keep their rotation, although ChangeBoost still computes _endRot for
        // them.
        if (!Vertical)
        { 
            rigidbody.rotation = Quaternion.Slerp(transform.rotation, _endRot, rotationSpeed * Time.deltaTime); 
        }

        // Height tracking runs only while _tract is on, so DeactivateTract also stops vertical
        // motion toward _offset. With the 0.1 band and a target of 50, y at 49.85 moves up while y
        // at 49.95 does not.
        if (_tract)
        {
            if (rigidbody.position.y + _approxPosition < _offset) 
            {
                rigidbody.MovePosition(new Vector3(rigidbody.position.x, rigidbody.position.y + MoveSpeed * Time.deltaTime, rigidbody.position.z));
            }
            else if (rigidbody.position.y - _approxPosition > _offset) 
            {
                rigidbody.MovePosition(new Vector3(rigidbody.position.x, rigidbody.position.y - MoveSpeed * Time.deltaTime, rigidbody.position.z));
            }
        }
    }

    //active tract
    void ActivateTract()
    {
        _tract = true;
    }

    //deactive tract
    void DeactivateTract()
    {
        _tract = false;
    }
}
