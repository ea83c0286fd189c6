/*
 * Holds one public flag, orbitActive, with no behaviour of its own.
 */
using UnityEngine;

public class CameraThingy : MonoBehaviour {
	public bool orbitActive;
}
