using UnityEngine;

public class DebugScript : MonoBehaviour
{
    tk2dTextMesh _text;
    // Use this for initialization
    void Start()
    {
        _text = GetComponent<tk2dTextMesh>();
    }

    // Update is called once per frame
    void Update()
    {
        _text.text = "W: " + Camera.main.pixelWidth + "  H: " + Camera.main.pixelHeight;
        // tk2dTextMesh shows the new text only after Commit.
        _text.Commit();
    }
}
