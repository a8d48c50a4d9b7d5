/*
 * Fits this object's camera into a screen box marked by two transforms. Each LateUpdate projects
 * them through the source camera, sets the viewport rect to the box, and scales the orthographic
 * size by the box's height fraction.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
    Camera mCam;
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;

    public float fullSize = 1f;

    void Start()
    {
        mCam = camera;

        if (sourceCamera == null)
        {
            sourceCamera = Camera.main;
        }
    }

    void LateUpdate()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
            // Fractions with a bottom origin, so br.y is the bottom edge; on 800x600 with tl
            // (100,500) and br (300,200), rect is (0.125, 0.333, 0.25, 0.5).
            Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
            float size = fullSize * rect.height;

            if (rect != mCam.rect)
            {
                mCam.rect = rect;
            }

            if (mCam.orthographicSize != size)
            {
                mCam.orthographicSize = size;
            }
        }
    }
}
