/*
 * Draws a rope through its child segments with line renderers and can split it once. Before a cut,
 * one line runs through every child in order. Cut frees the cut segment's joint, tells the balloon
 * "Free" and splits the children into parts1 (before the cut segment) and parts2 (the cut segment
 * onward). After that, Update draws each part with its own renderer. HidePart then hides the
 * second line and destroys its segments.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class RopeScript : MonoBehaviour
{
    public GameObject baloon;
    public GameObject platform;
    public bool canCut = true;

    private LineRenderer _lineRenderer;
    private LineRenderer _lineRenderer2;
    List<GameObject> parts1 = new List<GameObject>();
    List<GameObject> parts2 = new List<GameObject>();
    private GameObject _part2;
    private bool _cuted;
    private bool _part2hided;

    void Start()
    {
        _lineRenderer = this.gameObject.GetComponent<LineRenderer>();

        // There is one vertex per child, so the child order is the order along the rope.
        int vertexNum = this.gameObject.transform.childCount;

        _lineRenderer.SetWidth(2, 2);
        _lineRenderer.SetVertexCount(vertexNum);

        // The second renderer sits on the first child and is sized for all children until Cut
        // resizes it.
        _part2 = transform.GetChild(0).gameObject;

        _lineRenderer2 = _part2.GetComponent<LineRenderer>();
        _lineRenderer2.SetVertexCount(vertexNum);

        for (int i = 0; i < this.gameObject.transform.childCount; i++)
        {
            parts1.Add(this.gameObject.transform.GetChild(i).gameObject);
        }
    }

    void Update()
    {
        // After the balloon is gone the rope destroys itself 5 seconds later; this call repeats
        // every frame while the balloon stays null.
        if(baloon == null)
        {
            Destroy(gameObject, 5f);
        }
        if (!_cuted)
        {
            for (int i = 0; i < parts1.Count; i++)
            {
                _lineRenderer.SetPosition(i, parts1[i].transform.position);
            }            
        }
        else
        {
            // After a cut, the first part is drawn only while the platform exists; otherwise its
            // line is hidden.
            if (platform != null)
            {
                for (int i = 0; i < parts1.Count; i++)
                {
                    _lineRenderer.SetPosition(i, parts1[i].transform.position);
                }
            }
            else
            {
                _lineRenderer.enabled = false;
            }

            // HidePart sets this flag after destroying the parts2 segments, which stops Update
            // from reading them.
            if (!_part2hided)
            {
                for (int i = 0; i < parts2.Count; i++)
                {
                    _lineRenderer2.SetPosition(i, parts2[i].transform.position);
                }
            }
        }
    }

    private void Cut(GameObject cutSegment)
    {
        // Only the first cut takes effect; once _cuted is set, later calls do nothing.
        if (!_cuted && canCut)
        {
            Debug.Log("Cut rope: " + cutSegment.name);
            // The segment is looked up by name among the direct children, so a name shared by two
            // segments finds only the first.
            GameObject cutPart = transform.FindChild(cutSegment.name).gameObject;
            _cuted = true;            
            if (baloon)
            {
                baloon.SendMessage("Free");
            }
            
            // Freeing all three linear motions of this segment's joint lets the lower part move
            // away from the rest.
            cutPart.GetComponent<ConfigurableJoint>().xMotion = ConfigurableJointMotion.Free;
            cutPart.GetComponent<ConfigurableJoint>().yMotion = ConfigurableJointMotion.Free;
            cutPart.GetComponent<ConfigurableJoint>().zMotion = ConfigurableJointMotion.Free;
            
            parts1.Clear();
            parts2.Clear();

            // For example, with children s0 to s4 and a cut at s2, parts1 becomes s0 and s1, and
            // parts2 becomes s2, s3 and s4.
            bool first = true;
            for (int i = 0; i < this.gameObject.transform.childCount; i++)
            {
                if (first)
                {
                    if (this.gameObject.transform.GetChild(i).gameObject == cutPart)
                    {
                        first = false;
                        parts2.Add(this.gameObject.transform.GetChild(i).gameObject);                        
                    }
                    else
                    {
                        parts1.Add(this.gameObject.transform.GetChild(i).gameObject);
                    }
                }
                else
                {
                    parts2.Add(this.gameObject.transform.GetChild(i).gameObject);
                    // With no balloon, the last child is given a BaloonGravity with gravity -1000.
                    if (!baloon && i == this.gameObject.transform.childCount - 1)
                    {
                        this.gameObject.transform.GetChild(i).gameObject.AddComponent<BaloonGravity>();
                        this.gameObject.transform.GetChild(i).gameObject.GetComponent<BaloonGravity>().gravity = -1000f;
                    }
                }
            }
            // The vertex counts must match the list lengths, because Update writes one position
            // per segment.
            _lineRenderer.SetVertexCount(parts1.Count);
            _lineRenderer2.SetVertexCount(parts2.Count);
        }              
    }

    private void HidePart()
    {
        _lineRenderer2.enabled = false;
        _part2hided = true;
        foreach (GameObject particle in parts2)
        {
            Destroy(particle);
        }
    }
}
