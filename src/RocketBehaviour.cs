/*
 * Moves a rocket along its negative forward axis and removes it after 2.5 s unless it hits
 * something. Hostile rockets react only to the player and deal 0.25 damage. Others destroy any
 * non-player object they hit.
 */
using UnityEngine;
using System.Collections;

public class RocketBehaviour : MonoBehaviour {
	public float speed = 10;
	public bool hostile = false;
	void Start () {
		StartCoroutine("Die");
	}
	IEnumerator Die() {
		yield return new WaitForSeconds(2.5f);
		Destroy(gameObject);
	}

	void OnDisable() {
		StopAllCoroutines();
	}

	void FixedUpdate () 	{
		rigidbody.MovePosition(rigidbody.position-transform.forward*speed*Time.fixedDeltaTime);
	}

	void OnCollisionEnter(Collision collision) {
		if(hostile) {
			if(collision.gameObject.name == "player") {
				Blow();
				GameManager.instance.DamagePlayer(0.25f, true);
			}
		} else {
			if(collision.gameObject.name != "player") {
				Blow();
				Destroy(collision.gameObject);
			}
		}
	}
	void Blow() {
		// Cancels the 2.5 s timeout so it cannot destroy the rocket before the explosion finishes.
		StopCoroutine("Die");
		StartCoroutine("blow");
	}

	IEnumerator blow() {
		transform.FindChild("boom").particleSystem.Play();
		// Keeps the rocket in place and invisible while the "boom" child particles play for 4 s.
		collider.enabled = false;
		speed = 0;
		GetComponent<MeshRenderer>().enabled = false;
		yield return new WaitForSeconds(4f);
		Destroy(gameObject);
	}
}
