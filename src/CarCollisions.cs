using UnityEngine;

/// <summary>
/// On a traffic car: a side hit from the player pushes it along the given direction.
/// </summary>
public class CarCollisions : MonoBehaviour {
	const float pushForce = 3;

	public void push(Vector3 direction) {
		rigidbody.AddForce(direction * pushForce, ForceMode.Impulse);
	}
}
