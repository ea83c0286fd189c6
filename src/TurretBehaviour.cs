using UnityEngine;

public class TurretBehaviour : MonoBehaviour {
	public GameObject rocket;
	bool shotfired = false;
	// Use this for initialization
	void Start () {
	
	}
	
	void Shoot() {
	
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
