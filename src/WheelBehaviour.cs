/*
 * Spins a wheel about its local X axis and holds its local X and Z at the values captured when it
 * was enabled. Nothing happens unless a GameManager instance exists, time scale is exactly 1 and
 * the game isn't paused. Position holding is turned off when no GameManager exists at enable.
 */
using UnityEngine;

public class WheelBehaviour : MonoBehaviour {

    private Vector3 startPosition;
    private Vector3 startLocalPosition;

    private Vector3 position;
    private Vector3 localPosition;

    public bool rotateMe = true;

    private bool modifyPos = true;

    void OnEnable()
    {
        // With no GameManager present at enable, the start position is never stored, so position
        // holding is turned off.
        if (FindObjectOfType(typeof(GameManager)) == null)
        {
            modifyPos = false;
            return;
        }

        startPosition = transform.position;
        startLocalPosition = transform.localPosition;
    }

    void FixedUpdate()
    {
        if (GameManager.instance == null)
            return;

        // The wheel stays still during slow motion or a time-scale freeze as well as during pause.
        if (Time.timeScale != 1.0f)
            return;

        if (GameManager.instance.pause)
            return;

        if (rotateMe)
        {
            // The angle comes from total time, not from accumulating steps: 982 degrees per
            // second, so at 1 s it is 982°, the same as 262°.
            gameObject.transform.localRotation = Quaternion.Euler(new Vector3(982f * Time.time, 0, 0));
        }

        if (!modifyPos)
            return;

        position = transform.position;
        transform.position = position;

        localPosition = transform.localPosition;
        // Only local y is left free; x and z snap back to the values from enable.
        localPosition.x = startLocalPosition.x;
        localPosition.z = startLocalPosition.z;

        transform.localPosition = localPosition;
    }
}
