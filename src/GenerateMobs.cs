/*
 * Chooses one preset at random and places a coin 0.05 above each of its child transforms, parented
 * to that child so the coin moves with it.
 */
using UnityEngine;

public class GenerateMobs : MonoBehaviour
{
    public Transform[] coinGenerationPresets;
    public GameObject coinPrefab;
	// Use this for initialization
	void Start ()
    {
        foreach (Transform child in coinGenerationPresets[GnatMisc.random.Next(coinGenerationPresets.Length)])
        {
            GameObject coin = Instantiate(coinPrefab, child.transform.position + Vector3.up * 0.05f, Quaternion.identity) as GameObject;
            coin.transform.parent = child.transform;
        }
	}
}
