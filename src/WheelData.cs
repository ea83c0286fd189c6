/*
 * Holds a single public Transform reference, named position, and no behaviour.
 */
using UnityEngine;

public class WheelData {
	public Transform position;
}
