using UnityEngine;

public class TurretBehaviour : MonoBehaviour {
	public GameObject rocket;
	bool shotfired = false;
	// Use this for initialization
	void Start () {
	
	}
	
	void Shoot() {
		// The rocket flies along -forward, so it faces away from the player.
		GameObject r = Instantiate(rocket, transform.position, Quaternion.LookRotation(transform.position - GameManager.instance.playerTransform.position)) as GameObject;
		r.GetComponent<RocketBehaviour>().hostile = true;
	}
	// Update is called once per frame
	void FixedUpdate () {
		if(GameManager.instance.pause) return;
		if(!shotfired){
			if(GameManager.instance.playerCarBehaviour.transform.position.z + 13 > transform.position.z){
				Shoot();
				shotfired = true;
			}
		}
	}
}
