using UnityEngine;

public class MouseOverGui : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Have to use UICamera not regular Camera to times mouse hover
		if (UICamera.hoveredObject == this.gameObject){
			// Runs every frame while hovered, so gas holds only during hover.
			GameManager.instance.gasPressed();
			print (Time.time);
		}

	}
}
