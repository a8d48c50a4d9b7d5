/*
 * Turns mouse input into picking. Every frame it casts a ray from the main camera through the
 * cursor, stores the hit object in Globals.pickedObject, and on button press or release sends
 * Click or Cut to that object by name. Globals.MBL tracks whether the left button is held: a press
 * over an object sets it, and any release clears it.
 */
using UnityEngine;

public class PickScript : MonoBehaviour {

    public Ray ray;
    public RaycastHit hit;
    public GameObject ropePrefab;

    /// <summary>
    /// Seconds after Start during which mouse releases send no Cut.
    /// </summary>
    private const float _delay = 1.1f; //controler delay(for start)
    private GameObject _ball;
    private float _timer;


    // Use this for initialization
    void Start () 
        {

            _timer = Time.time;
        }
    
    // Update is called once per frame
    void Update () 
        {


            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Application.LoadLevel("MainMenu");
            }

            if (Input.GetMouseButtonUp(0))
            {
                Globals.MBL = false;
            }

            ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            // Only colliders within 1000 units of the camera count.
            if (Physics.Raycast(ray, out hit, 1000)) // mouse occurs to hit something
            {
                // Send over pickedObject
                if (hit.collider != null)
                {
                    Globals.pickedObject = hit.collider.gameObject;
                }
                else
                {
                    Globals.pickedObject = null;
                }
                
                
                // Example: with _timer at 3.0, a release at 4.0 gives 1.0, which is not above 1.1,
                // so nothing is cut.
                if ( Input.GetMouseButtonUp(0) && Time.time - _timer > _delay)
                {
                
                    // A child's parent receives Cut before the child does; both get the hit object
                    // as the argument.
                    if(hit.collider.gameObject.transform.parent != null)
                    {
                        //send message to parent
                         hit.collider.gameObject.transform.parent.gameObject.SendMessage ("Cut", hit.collider.gameObject, SendMessageOptions.DontRequireReceiver);
                        //send message to object also 
                        hit.collider.gameObject.SendMessage("Cut", hit.collider.gameObject, SendMessageOptions.DontRequireReceiver);
                    }
                    else
                    {
                        hit.collider.gameObject.SendMessage ("Cut", hit.collider.gameObject, SendMessageOptions.DontRequireReceiver);
                    }

                    
                } 

                if (Input.GetMouseButtonDown (0)) {
                    Globals.MBL = true;
                    hit.collider.gameObject.SendMessage ("Click", hit.collider.gameObject, SendMessageOptions.DontRequireReceiver);

                                            

                               }
            }
            else
            {
                Globals.pickedObject = null;
            }


        } 
}
