/*
 * Spawns a flat blood decal where this object keeps touching an untagged collider, but only after
 * a 0.5 second start delay, while the object is below height 0.5, and at most once per 0.1 second
 * pause window.
 */
using UnityEngine;

public class BloodPaint : MonoBehaviour {
	
	public Transform bloodOnGround;
	
	private bool canShowBlood;
	private bool pause;
	private bool firstFall = true;
	// Use this for initialization
	void Start () {
		Invoke("showBlood", 0.5f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	void OnCollisionEnter(Collision collision) {
	}
	
	void OnCollisionStay(Collision collision) {
		if (!canShowBlood) {
			return;
		}
		if (collision.gameObject.tag == "Untagged") {
			if (collision.contacts.Length < 1) {
				return;
			}
			if (pause) {
				return;
			}
			// The pause flag blocks further decals until UnPause clears it 0.1 seconds later.
			Invoke("UnPause", 0.1f);
			pause = true;
			ContactPoint contact = collision.contacts[0];
			if (transform.position.y < 0.5f) {
				Quaternion groundRotation = Quaternion.Euler(90f, 0f, 0f);
				// Contact height is discarded, so the decal always sits just above y = 0.
				Vector3 position = new Vector3(contact.point.x, contact.point.y*0f + 0.001f, contact.point.z);
				Instantiate(bloodOnGround, position, groundRotation);
			}
		}
	}

	void UnPause() {
		pause = false;
	}
	
	public void showBlood() {
		canShowBlood = true;
	}
}
