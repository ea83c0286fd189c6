using UnityEngine;

public class follow : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Copies only the car body's position each frame, not its rotation.
		transform.position = CarBehaviour.instance.rigidbody.transform.position;
	}
}
