/*
 * Exposes a static instance and reloads scene 0 while R is held. explode releases a rigidbody's
 * constraints and enables gravity. It plays the body's "boom" child and hides its "shadow_plane"
 * renderer. It then applies an explosion from one unit behind the body, a forward impulse and
 * torque about its right axis. exploding turns true 0.5 s later.
 */
using UnityEngine;

public class TerrainScript : MonoBehaviour {
	public static TerrainScript instance;
	void Awake () {
		instance = this;
	}
	// Use this for initialization
	void Start () {
	
	}

	Vector3 slowDownSpeed = new Vector3();
	// Update is called once per frame
	void Update () {
		if(Input.GetKey(KeyCode.R)) {
			Application.LoadLevel(0);
		}
	}
	public bool exploding = false;
	ParticleSystem boom;
	public float explosionPower = 30;
	public float explosionRadius = 10;
	public float upwardsModifier = 0.3f;
	public ForceMode forceMode = ForceMode.Impulse;
	public void explode(Rigidbody _rigidbody, Vector3 expPosition) {
		// explode lifts this object to y 0 and reload lowers it to y -1.
		transform.position = new Vector3(transform.position.x,0,transform.position.z);
		_rigidbody.constraints = RigidbodyConstraints.None;
		_rigidbody.useGravity = true;
        _rigidbody.transform.FindChild("boom").particleSystem.Play();
        _rigidbody.transform.FindChild("shadow_plane").gameObject.renderer.enabled = false;
		expPosition = _rigidbody.transform.position + -_rigidbody.transform.forward;
		_rigidbody.AddExplosionForce(explosionPower,expPosition,explosionRadius,upwardsModifier,forceMode);
		slowDownSpeed = _rigidbody.transform.forward;
		_rigidbody.AddForce(slowDownSpeed,forceMode);
		_rigidbody.AddTorque(_rigidbody.transform.right,forceMode);
		Invoke("setExploding",0.5f);
	}
	void setExploding() {
		exploding = true;
	}
	public void reload() {
		// Cancels a pending setExploding so a reload within 0.5 s does not leave exploding set.
		CancelInvoke("setExploding");
		exploding = false;
		transform.position = new Vector3(transform.position.x,-1,transform.position.z);
	}
}
