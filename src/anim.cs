/*
 * After four seconds the object snaps to its GOAT_ child, plays the death clip backwards to stand
 * up, then blends into a double-speed run while moving forward every frame.
 */
using UnityEngine;

public class anim : MonoBehaviour {

	private bool running;
	private bool stand;
	private bool moving;
	
	// Use this for initialization
	void Start () {
		Invoke("StandUp", 4);
	}
	
	// Update is called once per frame
	void Update () {
		if (!running && stand && !animation.IsPlaying("death")) {
			running = true;
			Run();
		}
		if (moving) {
			transform.localPosition += Vector3.forward * 0.25f;
		}
	}
	
	void Run () {
		animation["run"].speed = 2.0f;
		animation.Blend("run", 1, 0.4f);
		moving = true;
	}
	
	void StandUp() {
		transform.position = transform.FindChild("GOAT_").transform.position;
		transform.rotation = Quaternion.identity;
		animation["death"].speed = -1.5f;
		// Negative speed with the time at the clip's end plays death in reverse.
		animation["death"].time = animation["death"].length;
		animation.Blend("death");
		stand = true;
	}
}
