/*
 * Counts every collision and logs the running count and the time when the other object is tagged
 * "Tube".
 */
using UnityEngine;

public class TestPhysics : MonoBehaviour 
{
    private int _touchCount;
    
	void Start () 
    {
	
	}
	
	void Update () 
    {
	
	}

    void OnCollisionEnter(Collision collision)
    {
        // Counts every collision, not only those with a Tube.
        _touchCount++;
        if (collision.gameObject.tag == "Tube")
        {
            Debug.Log("Touch count:  " + _touchCount + "  time:   " + Time.time);
        }
    }
}
