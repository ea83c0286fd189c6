/*
 * Ragdoll for the driver and the store of its injuries. Awake makes every child rigidbody
 * kinematic until EnableRagdoll releases them. The crash camera methods raise or lower the
 * "CrashCamera" depth and aim its orbit at the "GOAT_" child. injurePlayerInCrash fills
 * injuriesList with distinct entries from the fixed table, adding more at a higher GameManager
 * speedMultiplier. injurePlayer appends one entry marked "+ NEW ".
 */
using UnityEngine;
using System.Collections.Generic;

public class ragdolldude : MonoBehaviour {
	private Camera cam;
	public static ragdolldude instance;
	private bool stop;
	public bool isEnabled;
	public bool onTheRoad;
	/// <summary>
	/// Each entry keeps the table's "+N pts" text, which bonesCounter parses for points.
	/// </summary>
	public List<string> injuriesList = new List<string>();
	static string[] injuries = new string[] {
		"broken leg  +15 pts",
		"broken knee  +10 pts",
		"dislocated ankle   +10 pts",
		"broken foot  +10 pts",
		"Open leg fracture   +20 pts",
		"Twisted ankel  +10 pts",
		"Broken pelvis   +15 pts",
		"broken rib  +10 pts",
		"6 broken ribs  +15 pts",
		"Fractured Rib Cage  +15 pts",
		"Broken Spinal  +15 pts",
		"Cracked Skull  +15 pts",
		"Neck injury  +15 pts",
		"Broken nose  +10 pts",
		"Broken teeth  +10 pts",
		"Fractured Jaw  +15 pts",
		"Broken left arm   +15 pts",
		"broken right  arm  +15 pts",
		"Broken lower back  +15 pts",
		"broken upper back  +15 pts",
		"Fractured left and right clavicle  +20 pts"
		
	};

	void Awake () {
		instance = this;
		DisableRagdoll ();
	}

	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {

	}

	void FixedUpdate () {

	}



	void DisableRagdoll () {
		Rigidbody[] rigidBody = GetComponentsInChildren<Rigidbody> (); 
		foreach (Rigidbody body in rigidBody) {     
			body.isKinematic = true;   
		}
	}

	public void EnableRagdoll () {
		isEnabled = true;
		Rigidbody[] rigidBody = GetComponentsInChildren<Rigidbody> (); 
		foreach (Rigidbody body in rigidBody) {     
			body.isKinematic = false;   
		}
		
	}


	public void setDudesCamera(){
		foreach (Camera c in Camera.allCameras) {
			if (c.name == "CrashCamera") {
				// Depth 1 draws this camera over lower-depth ones; exiting drops it to -2.
				c.depth = 1;
				c.GetComponent<CameraOrbit>().target = transform.FindChild("GOAT_");
			}
		}
	}

	public void exitDudesCamera(){
		
		foreach (Camera c in Camera.allCameras) {
			if (c.name == "CrashCamera") {
				// Leaving the crash view also switches physics on for the body.
				EnableRagdoll ();
				c.depth = -2;
				c.GetComponent<CameraOrbit>().target = transform.FindChild("GOAT_");
			}
		}
	}

	public static void injurePlayerInCrash(){

		if (instance == null)
			return;

		// Injures only while onTheRoad is false, and sets it, so repeated calls add nothing.
		if (!instance.onTheRoad) {
			instance.onTheRoad = true;
			float speed = GameManager.instance.speedMultiplier;
			// Example: a speedMultiplier of 1.5 gives 12 injuries; a value above 3 adds none.
			if(speed < 0.4){
				instance.injure(6);
			}
			else if(speed < 1){
				instance.injure(9);
			}else if(speed < 2){
				instance.injure(12);
			}
			else if(speed <= 3){
				instance.injure(15);
			}

		}
	}

	public static void injurePlayer(){

		if (instance == null)
			return;

		while(true) {
			string inj = injuries[Random.Range(0, injuries.Length)];
			// Skips entries already present with or without the "+ NEW " prefix.
			if(!instance.injuriesList.Contains(inj) && !instance.injuriesList.Contains("+ NEW " + inj)){

				instance.injuriesList.Add("+ NEW " + inj);
				break;
			}
		}
	}

	public void injure(int count){
		for (int i = 0; i < count; i++) {
			string inj = injuries[Random.Range(0, injuries.Length)];
			if(instance.injuriesList.Contains(inj)){
				inj = injuries[Random.Range(0, injuries.Length)];			}
			if(!instance.injuriesList.Contains(inj) && !instance.injuriesList.Contains("+ NEW " + inj)){
				instance.injuriesList.Add(inj);
			}
			else{
				// Duplicate draws do not count, so the loop repeats until count new entries are
				// added.
				i--;
			}
			
		}
	}




}
