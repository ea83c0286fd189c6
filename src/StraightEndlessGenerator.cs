/*
 * Builds an endless straight road from segment prefabs laid end to end along z. All generators
 * share the static state: the active-segment queue, the next generation z and the node counter.
 * The starting generator resets that state in Awake and spawns the first segments. Each
 * MoveToNextSegment call advances the player's current segment, spawns one segment from this
 * generator's list, and hands the oldest queued segment to a delayed destroy once the queue
 * reaches generateAhead.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;
using System.Linq;

public class StraightEndlessGenerator : MonoBehaviour {
    [Serializable]
    public class Segment {
        public GameObject gameObject;
        public float size = 20f;
        public Vector3 rotation;

        public Segment(GameObject prefab, float size) {
            gameObject = prefab;
            this.size = size;
        }
    }
    public static int currentNode = 0;
    public bool isStartingGenerator = false;
    public bool randomizedGeneration = true;


    public static StraightEndlessGenerator[] generators;
    public string generatorName = "default";
    public static int numberOfTracks = 32;
    //must be same for preloaded segments
    public static float trackWidth = 0.2f;

    //segments ahead of player
    public static int generateAhead = 5;
    public Segment[] segmentPrefabList;
    private static Queue<Segment> activeSegments = new Queue<Segment>();

    private int previousSegmentIdx = 0;
    private Segment[] shuffledSegmentList;
    public static event Action OnSegmentChange;
    public static event Action OnGenerationListEOL;

    public static float startingGenerationZ = -5000;
    private static float currentSegmentPosition;
    void Awake() {
        if(isStartingGenerator) {
            // Only the starting generator rebuilds the shared queue and the generator list, and
            // rewinds positions to startingGenerationZ.
            ResetGenerators();
        }
        ShuffleSegments();
        currentNode = 0;
        if(!isStartingGenerator) return;
        // Runs generateAhead + 1 times, six with the default of 5.
        for(int i = -1; i < generateAhead; ++i) {
            MoveToNextSegment();
        }
    }

    void ShuffleSegments() {
        shuffledSegmentList =
            GnatMisc.RandomPermutation(segmentPrefabList)
            as Segment[];
    }

    public static StraightEndlessGenerator GetGeneratorByName(string name) {
        return generators.Where(g => g.generatorName == name).Where(g => g.GetComponent<StraightEndlessGenerator>()).FirstOrDefault();
    }
    public static StraightEndlessGenerator GetFirstGenerator() {
        return generators.Where(g => g.isStartingGenerator == true).Where(g => g.GetComponent<StraightEndlessGenerator>()).FirstOrDefault();
    }

    void SpawnSegment(int index) {
        Segment toSpawn;
        if(randomizedGeneration)
            toSpawn = shuffledSegmentList[index];
        else
            toSpawn = segmentPrefabList[index];

        GameObject segment = Instantiate(toSpawn.gameObject,
            new Vector3(0, 0, currentGenerationZ),
            Quaternion.Euler(toSpawn.rotation)) as GameObject;
        var spawnedSegment = new Segment(segment, toSpawn.size);
        activeSegments.Enqueue(spawnedSegment);
        segment.transform.parent = transform;
        // Names are node number, generator name, "_" and prefab name, e.g. "3default_road".
        segment.name = currentNode.ToString() + generatorName + "_" + toSpawn.gameObject.name;
        currentNode++;

        lastGeneratedSeg = spawnedSegment;		
        // With startingGenerationZ of -5000 and size-20 segments, they land at -5000, -4980 and so
        // on.
        currentGenerationZ += toSpawn.size;
        
    }


	static Segment lastGeneratedSeg;

	public static Segment lastGeneratedSegment {
		get { return lastGeneratedSeg; }
	}

    static Segment currentPlayerSegment;

    public static Segment oldestAliveSegment {
        get { return currentPlayerSegment; }
    }

    public static float currentNodePosition {
        get { return currentSegmentPosition; }
    }

    static float currentGenerationZ;
    public static void ResetGenerators() {
        activeSegments = new Queue<Segment>();
        generators = FindObjectsOfType(typeof(StraightEndlessGenerator)) as StraightEndlessGenerator[];
        currentSegmentPosition = startingGenerationZ;
        currentGenerationZ = startingGenerationZ;
    }

    public void MoveToNextSegment() {
        if(activeSegments.Count > 1) {
            // The second-oldest queued segment becomes the player's; its far edge z is exposed as
            // currentNodePosition.
            currentPlayerSegment = activeSegments.ElementAt(1);
            currentSegmentPosition = currentPlayerSegment.gameObject.transform.position.z + currentPlayerSegment.size;
        }
        // The index wraps with the list length. With three prefabs and previousSegmentIdx at 0,
        // indices 1 then 2 are spawned. After index 2, (2 + 1) % 3 == 0 raises OnGenerationListEOL
        // and reshuffles.
        SpawnSegment((previousSegmentIdx + 1) % segmentPrefabList.Length);
        previousSegmentIdx++;
        if((previousSegmentIdx + 1) % segmentPrefabList.Length == 0) {
            if(OnGenerationListEOL != null)
                OnGenerationListEOL();
            if(randomizedGeneration)
                ShuffleSegments();
        }

        if(activeSegments.Count >= generateAhead) {
			// Dequeued segments stay in the scene 5 more seconds before being destroyed.
			StartCoroutine(removeSegment(activeSegments.Dequeue().gameObject));
        }
        if(OnSegmentChange != null)
            OnSegmentChange();
    }

	IEnumerator removeSegment(GameObject go) {
		yield return new WaitForSeconds(5);
		Destroy(go);
	}
    /// <summary>
    /// Centre x of a track. With 32 tracks of width 0.2, track 0 is -3.1 and track 31 is 3.1. With
    /// an odd count of 5, track 2 sits at 0.
    /// </summary>
    public static float TrackX(int track) {
        if(numberOfTracks % 2 == 0) {
            //n even
            return -trackWidth * numberOfTracks / 2f + trackWidth / 2f + trackWidth * track;
        } else {
            //n odd
            return (trackWidth * track) - trackWidth * Mathf.FloorToInt(numberOfTracks / 2f);
        }
    }

    /// <summary>
    /// Inverse of TrackX rounded to the nearest track: x = -3.1 gives -15.5 + 15.5 = 0.
    /// </summary>
    public static int XTrack(float x) {
        return (int)Mathf.Round(x / trackWidth + (numberOfTracks - 1) / 2f);
    }
}
