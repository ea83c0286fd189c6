/*
 * When the object named "player" hits this barrier, the car is pushed two lanes away from the
 * barrier's side and takes 0.1 damage. No push happens when the two are within 0.2 units
 * horizontally.
 */
using UnityEngine;

public class RoadBarrierBehaviour : MonoBehaviour {
	void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.name == "player") {
			// A negative offset means the barrier is to the left, so the car moves two lanes in
			// the +1 direction.
			if(transform.position.x-GameManager.instance.playerCarBehaviour.transform.position.x < -0.2f) {
				GameManager.instance.playerCarBehaviour.ChangeTrack(1,false);
				GameManager.instance.playerCarBehaviour.ChangeTrack(1,false);
			} else if(transform.position.x-GameManager.instance.playerCarBehaviour.transform.position.x > 0.2f) {
				GameManager.instance.playerCarBehaviour.ChangeTrack(-1,false);
				GameManager.instance.playerCarBehaviour.ChangeTrack(-1,false);
			}

			GameManager.instance.DamagePlayer(0.1f, true);
		}
	}
}
