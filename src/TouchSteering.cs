using UnityEngine;

/// <summary>
/// steerValue follows a held finger from 1 at the left edge of the screen to -1 at the right (PlayerInput negates it, so the car moves towards the finger); 0 with none.
/// </summary>
public class TouchSteering : SingletonBehaviour<TouchSteering> {
	public float steerValue;

	void Update() {
		if (Input.GetMouseButton(0))
			steerValue = Mathf.Clamp(1 - Input.mousePosition.x / Screen.width * 2, -1, 1);
		else
			steerValue = 0;
	}
}
