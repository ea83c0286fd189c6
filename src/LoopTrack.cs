/*
 * Each fixed step, loopObject moves forward along z and wraps back once it passes 40. Meanwhile
 * this object sways on sine and cosine paths around its starting x and y and rolls slightly.
 */
using UnityEngine;

public class LoopTrack : MonoBehaviour
{
    public Transform loopObject;
    float starty;
    float startx;
    public float speed = 1;
	// Use this for initialization
	void Start ()
    {
        starty = transform.position.y;
        startx = transform.position.x;
	}
	
    void FixedUpdate()
    {
        // The remainder keeps the sign of z, so a z that passes 40 wraps to just above 0 while a
        // negative z is not changed.
        loopObject.position = loopObject.position.x * Vector3.right + loopObject.position.y * Vector3.up + (loopObject.position.z + Time.fixedDeltaTime * speed) % 40 * Vector3.forward;
        transform.position = (starty + Mathf.Sin(Time.time) * 0.4f) * Vector3.up + Vector3.right * (startx + Mathf.Cos(Time.time * 0.75f) * 0.7f) + Vector3.forward * transform.position.z;
        transform.Rotate(transform.forward, Mathf.Sin(Time.time * 0.5f) * 0.1f);
    }
}
