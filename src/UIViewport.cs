using UnityEngine;

[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
/// <summary>
/// Restricts this camera's rendering to the part of the screen between two anchor transforms.
/// </summary>
public class UIViewport : MonoBehaviour
{
    /// <summary>
    /// Source camera that will be used to calculate the viewport bounds.
    /// </summary>

    public Camera sourceCamera;

    /// <summary>
    /// Top-left world position that should serve as the viewport anchor.
    /// </summary>

    public Transform topLeft;

    /// <summary>
    /// Bottom-right world position that should serve as the viewport anchor.
    /// </summary>

    public Transform bottomRight;

    /// <summary>
    /// Size the camera should be in full-size viewport mode.
    /// </summary>

    public float fullSize = 1f;

    Camera mCam;

    // Use this for initialization
    void Start()
    {
        mCam = camera;
        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 sp0 = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 sp1 = sourceCamera.WorldToScreenPoint(bottomRight.position);
            // Normalized rect from the anchors: on 800x600, sp0 (100,500) and sp1 (500,200) give
            // (0.125, 0.333, 0.5, 0.5). topLeft must lie left of and above bottomRight.
            Rect rect = new Rect(sp0.x / Screen.width, sp1.y / Screen.height,
                (sp1.x - sp0.x) / Screen.width, (sp0.y - sp1.y) / Screen.height);

            // Scaling by the height fraction keeps the on-screen scale matching full-size mode; a
            // height of 0.5 halves the size.
            float size = fullSize * rect.height;

            // Properties are only assigned when they differ.
            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != size) mCam.orthographicSize = size;
        }
    }
}
