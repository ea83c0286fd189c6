using UnityEngine;

/// <summary>
/// Keeps its camera at distance from target, circling it and looking at it.
/// </summary>
public class CameraOrbit : MonoBehaviour {
	public Transform target;
	public float distance = 4;
	const float height = 1, degreesPerSecond = 30;
	float angle;

	void LateUpdate() {
		if (target == null) return;
		angle += degreesPerSecond * Time.deltaTime;
		transform.position = target.position + Quaternion.Euler(0, angle, 0) * Vector3.back * distance + Vector3.up * height;
		transform.LookAt(target.position);
	}
}
