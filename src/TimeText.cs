/*
 * Floating label that GoUp or GoRight slides away over five seconds while tweening its color to
 * white in one second, then destroys itself when the move ends.
 */
using UnityEngine;

public class TimeText : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnFinished(){
		Destroy (this.gameObject);
	}

	public void GoUp(){
		// The offset is 70% of screen height.
		var t = TweenPosition.Begin (this.gameObject, 5, gameObject.transform.position + Vector3.up * (Screen.height*0.7f));
		EventDelegate.Add (t.onFinished, OnFinished);
		TweenColor.Begin(gameObject, 1f, Color.white);

	}

	public void GoRight(){
		var t = TweenPosition.Begin (this.gameObject, 5, gameObject.transform.position + Vector3.right * (Screen.width*0.7f));
		EventDelegate.Add (t.onFinished, OnFinished);
		TweenColor.Begin(gameObject, 1f, Color.white);
	}
}
