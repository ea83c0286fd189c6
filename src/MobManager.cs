/*
 * Spawns waves of moving obstacles ahead of the player on four lanes. FixedUpdate starts a wave
 * each time the player moves far enough past the last wave. Each wave uses one lane plus up to two
 * more, drawn with the lanes already queued passed as exclusions, and places a weighted-random mob
 * prefab on each lane. DelayGeneration suppresses a number of upcoming waves, and ClearMobs raises
 * killMobs so subscribers can remove their mobs.
 */
using UnityEngine;
using System.Collections.Generic;
public class MobManager : SingletonBehaviour<MobManager> {
	public float interval = 1.5f;
	public GameObject explosion, coinPrefab;
	public float[] ratios = new float[4];
	public System.Action killMobs;
	private int lastStep;
	public Mob[] mobs;
	private float totalWeight;
	/// <summary>
	/// Player z at which the last wave was triggered, offset by 40; set 50 ahead in Start, so the
	/// first wave waits until the player has moved 12.5 units.
	/// </summary>
	public Dictionary<GameObject,int> mobTrackInfo = new Dictionary<GameObject, int>();
	[System.Serializable]
	public class Mob {
		public GameObject mobPrefab;
		public float length;
		[Range(0,1)]
		public float probabilityWeight;
	}
	private float lastGenerationSpacestamp;
	public float generationSpaceStep = 2.5f;
	Queue<int> chosenLanes = new Queue<int>();
	float acceleration { get { return GameManager.instance.acceleration; } }
	float speed { get { return GameManager.instance.speed; } }
	private System.Random random { get { return GnatMisc.random; } }
	void Awake() {
		// Resets the static list of live mobs for each scene load.
		MobBehaviour.activeMobs = new List<GameObject>();

	}
	void Start () {
		lastGenerationSpacestamp = GameManager.instance.playerTransform.position.z+50;
		transform.position = Vector3.zero;
		transform.rotation = Quaternion.identity;
		foreach(Mob m in mobs) totalWeight += m.probabilityWeight;
	}
	/// <summary>
	/// Lane index to world x; any index outside 0..3 falls to the default of -2.75.
	/// </summary>
	float TrackToX(int track) {
		switch(track) {
			default: return -2.75f;
			case (0): return -2.75f; 
			case (1): return -0.95f; 
			case (2): return 0.95f; 
			case (3): return 2.75f; 
		}
	}
	/// <summary>
	/// Weighted pick: x lands in [0, totalWeight) and walks the weights. With weights 0.5, 0.3, 0.2
	/// and x = 0.65, the first fails, x becomes 0.15, and the second is chosen.
	/// </summary>
	Mob GetRandomMob() {
		Mob result = null;
		float x = Random.Range(0, totalWeight);
		foreach(Mob m in mobs) {
			if(x < m.probabilityWeight) {
				result = m;
				break;
			}
			x -= m.probabilityWeight;
		}
		return result;
	}
	public void ClearMobs() {
		if(killMobs != null) killMobs();
	}
	int wavesWithoutCars = 0;
	/// <summary>
	/// The next n waves still consume their lanes but spawn nothing; each wave counts one down.
	/// </summary>
	public void DelayGeneration(int n = 4) {
		wavesWithoutCars = n;
	}
	void FixedUpdate () {
		if(GameManager.instance.pause) return;
		if(lastGenerationSpacestamp + generationSpaceStep < GameManager.instance.playerTransform.position.z + 40) {
			lastGenerationSpacestamp = GameManager.instance.playerTransform.position.z + 40;
			chosenLanes.Enqueue(GnatMisc.random.Next(4));	
			for(int i = 0; i < GnatMisc.random.Next(2)+(GnatMisc.random.Next(10)<3?1:0); i++) chosenLanes.Enqueue(GnatMisc.NextExcluding(GnatMisc.random,4,chosenLanes));
			while(chosenLanes.Count != 0) {
				
				// Lanes 0 and 1 move with direction -1 and are rotated 180 degrees; lanes 2 and 3
				// use +1 and 0 degrees. Speed is the game speed times ratios[lane] times the
				// direction.
				int direction = chosenLanes.Peek() < 2 ? -1 : 1;
				int lane = chosenLanes.Peek();
				// Spawns 70 units ahead of the player, jittered up to 0.4 either side of the lane
				// centre.
				var enemyPosition = new Vector3(TrackToX(chosenLanes.Dequeue())+(float)GnatMisc.random.NextDouble()*0.8f - 0.4f, 0, GameManager.instance.playerTransform.position.z+70);	
				if(wavesWithoutCars == 0) {
					
					GameObject go = Instantiate(GetRandomMob().mobPrefab,enemyPosition,Quaternion.Euler(0,90*(1-direction),0)) as GameObject;
					go.AddComponent<MobBehaviour>().speed = GameManager.instance.speed * SingletonBehaviour<MobManager>.instance.ratios[lane] * direction;
					GameObject exp = Instantiate(explosion,enemyPosition,Quaternion.identity) as GameObject;
					// The explosion is parented to the mob as a child named "exp".
					exp.transform.parent = go.transform;
					exp.name = "exp";
				}
			}
			if(wavesWithoutCars > 0) wavesWithoutCars--;
		}
	}
}
