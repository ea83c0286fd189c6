/*
 * Drives the player car in a lane-based endless run. Each physics step advances world generation
 * and, while the terrain's y is nonzero, moves the rigidbody forward at GameManager's speed times
 * the local and global multipliers. It eases the car sideways toward the current track and tilts
 * it from the strafe velocity. ChangeTrack moves between lanes, and DisableSteeringFor can block
 * it for a time. Obstacle contacts are sorted by their normal into side pushes or a crash that
 * explodes the terrain and sets player HP to 0. Shoot spawns rockets with a half-second cooldown.
 */
using UnityEngine;
using System.Collections;

public class CarBehaviour : MonoBehaviour
{
	#region Static Properties
	/// <summary>
	/// Set in Awake; if several cars exist, the last one to wake is kept.
	/// </summary>
	public static CarBehaviour instance;
	
	#endregion
	#region Exposed Properties  
	
	/// <summary>
	/// Target lane index, clamped by ChangeTrack to 0..numberOfTracks-1.
	/// </summary>
	public int currentTrack = 10;
	
	
	/// <summary>
	/// Also used as the SmoothDamp time 1/strafeSpeed, so 3.5 gives about 0.29 s to close the
	/// lateral gap; it must not be 0.
	/// </summary>
	public float strafeSpeed = 3.5f;			
	
	public float yRotationFactor = 2.75f;
	public float zRotationFactor = 3.5f;
	
	
	public Transform shadow;
	
	[HideInInspector]	
	public float speedMultipler = 1;
	
	public float brakeMultipler = 0.6f;
	public float turboMultipler = 2;
	
	public float nitro = 1;
	
	public float nitroRegenRate = 0.005f;
	public float nitroBurnRate = 0.023f;
	
	public float turboFOV = 20;
	
	public float speed; 
	
	public GameObject sparksPrefab;	
	
	[Range(0.00f, 0.2f)]	
	public float damageResistance;
	#endregion
	#region Private Behaviour Properties
	
	Transform _transform;
	Rigidbody _rigidbody;
	
	float currentStrafeVelocity;
	float previousStrafeVelocity;
	float strafeVelocityChange;
	
	float smoothedStrafeVelocityChange;
	float smoothedStrafeVelocityChangeVelocity;
	
	float xRotationVelocity;	
	
	/// <summary>
	/// Scales forward distance only; the public speed field leaves it out.
	/// </summary>
	private float cointruckDistanceSpeedMultipler = 1;
	
	int currentGenerator;
	
	bool steeringDisabled;
	bool brakingDisabled;
	bool turboDisabled;
	
	Vector3 shadowRotation;
	Vector3 shadowStartRotation;
	
	float baseStrafeSpeed;
	float baseDamageResistance;
	
	WheelData[] wheelsData;
	
	
	float defaultFOV;
	float desiredFOV;
	
	float lastdmgtime;
	
	#endregion
	#region Properties
	#region Non Serialized Properties
	/// <summary>
	/// Reading this resets strafeSpeed and damageResistance to the values captured in Awake, so any
	/// change made to those fields at runtime is lost.
	/// </summary>
	public float StrafeSpeed{
		get{
			UpdateStats();
			
			return strafeSpeed;
		}
	}
	public float DamageResistance{
		get{
			UpdateStats();
			
			return damageResistance;
		}
	}
	float lastShotFired = 0;
	#endregion
	#endregion
	
	#region Unity Messages
	
	void Awake ()
	{
		instance = this;
		if (GameManager.instance == null) {
			enabled = false;
		}
		_transform = transform;
		_rigidbody = rigidbody;
		if (shadow != null) {
			shadowStartRotation = shadow.rotation.eulerAngles;
		}
		baseStrafeSpeed = strafeSpeed;
		baseDamageResistance = damageResistance;
		
		// Camera.main must exist by Awake; its field of view at that moment is the base for the
		// turbo widening.
		defaultFOV = Camera.main.fieldOfView;
		desiredFOV = defaultFOV;
	}
	
	void Start()
	{
		gameObject.tag = "Player";
		// Track changes are locked for the first 1.25 s.
		DisableSteeringFor(1.25f);
		
		
		
		WheelBehaviour[] wheels = GetComponentsInChildren<WheelBehaviour>(); 
		
		wheelsData = new WheelData[wheels.Length];
		
		for (int i = 0; i < wheels.Length; i++)
		{
			wheelsData[i] = new WheelData();
			wheelsData[i].position = wheels[i].transform;
		}
		
	}
	
	public void crashGlass(){
	}
	
	void UpdateStats()
	{
		strafeSpeed = baseStrafeSpeed;
		damageResistance = baseDamageResistance;
		
	}
	void OnEnable()
	{
		// Moves to the next generator when a generation list ends; OnDisable removes the handler
		// so a disabled car is not called.
		StraightEndlessGenerator.OnGenerationListEOL += ChangeGenerator;
	}
	
	void OnDisable()
	{
		StraightEndlessGenerator.OnGenerationListEOL -= ChangeGenerator;
	}
	
	#region Conditioning Methods
	
	public void DisableSteeringFor(float time)
	{
		// Restarting by name replaces the remaining lock instead of stacking: calling with 0.2
		// during a 1.25 s lock ends it after 0.2 s.
		StopCoroutine("DisableSteeringFor_");
		StartCoroutine("DisableSteeringFor_", time);
	}
	
	IEnumerator DisableSteeringFor_(float time)
	{
		steeringDisabled = true;
		
		yield return new WaitForSeconds(time);
		
		steeringDisabled = false;
	}
	
	public void ChangeTrack(int direction, bool ignoreDisable = false)
	{	
		// Only the sign of direction is used, so 5 moves one lane; from track 0, -1 stays at 0.
		if ((steeringDisabled && !ignoreDisable) || direction == 0) return;
		currentTrack = Mathf.Clamp(currentTrack + (int) Mathf.Sign(direction), 0, (StraightEndlessGenerator.numberOfTracks - 1));
	}
	
	void stopMovingForeward(){
		stopMoving = true;
	}
	bool stopMoving;
	
	void FixedUpdate()
	{	
		// While paused, generation, movement and the camera all freeze.
		if(GameManager.instance.pause){return;}
		
		ChunkGeneration();
		
		if(TerrainScript.instance.transform.position.y != 0)
		{
			// Position must be computed first, because it updates the strafe values that
			// CalculateDesiredRotation reads.
			_rigidbody.MovePosition(CalculateDesiredPosition());
			_rigidbody.MoveRotation(CalculateDesiredRotation());
		}
		
		if (shadow != null) {
			shadowRotation = shadow.rotation.eulerAngles;
		}
		
		if(speedMultipler < 1)
		{
			turboDisabled = true;
		}else{
			turboDisabled = false;
		}
		
		
		if(speedMultipler > 1)
		{
			// With defaultFOV 60 and speedMultipler 2 this targets 108.
			desiredFOV = defaultFOV*speedMultipler*0.9f;
		}else{
			desiredFOV = defaultFOV;
		}
		
		// At a 0.02 s physics step, each step closes 13% of the remaining field-of-view gap.
		Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, desiredFOV, Time.fixedDeltaTime*6.5f);
		
		
		// Resets the lane when the car's x maps below 0 or above numberOfTracks.
		if(StraightEndlessGenerator.XTrack(transform.position.x) < 0)
		{
			currentTrack = 0;
		}
		if(StraightEndlessGenerator.XTrack(transform.position.x) > StraightEndlessGenerator.numberOfTracks)
		{
			currentTrack = StraightEndlessGenerator.numberOfTracks - 1;
		}
		
	}
	#endregion
	
	void ChunkGeneration()
	{
		// When the car is more than 15 units past the current node, the active generator advances
		// one segment per physics step.
		if (StraightEndlessGenerator.currentNodePosition + 15 < _transform.position.z)
		{
			StraightEndlessGenerator.generators[currentGenerator].MoveToNextSegment();
		}
	}
	
	void ChangeGenerator()
	{
		// Cycles with wraparound: with 2 generators the index goes 0, 1, 0.
		currentGenerator = (1 + currentGenerator)%StraightEndlessGenerator.generators.Length;
	}
	
	Vector3 CalculateDesiredPosition()
	{	
		// Get Current Position
		Vector3 desiredPosition = _rigidbody.position;
		
		//Change X Position
		desiredPosition.x = Mathf.SmoothDamp(_rigidbody.position.x, StraightEndlessGenerator.TrackX(currentTrack), ref currentStrafeVelocity, 1/strafeSpeed, 12.5f, Time.fixedDeltaTime);
		
		// Move Forward
		desiredPosition.z = _rigidbody.position.z + GameManager.instance.speed*speedMultipler*GameManager.instance.speedMultiplier*Time.fixedDeltaTime*cointruckDistanceSpeedMultipler;
		
		// Unlike desiredPosition.z, this leaves out fixedDeltaTime and the cointruck factor.
		speed = GameManager.instance.speed*speedMultipler*GameManager.instance.speedMultiplier;
		
		
		
		// Change strafe velocity change
		strafeVelocityChange = previousStrafeVelocity - currentStrafeVelocity;
		
		// Reduces the change to -1, 0 or 1 with a 0.1 dead zone: going from 2 to 1.8 gives 0.2,
		// which becomes -1.
		if (strafeVelocityChange > 0.1f)
		{
			strafeVelocityChange = -1;
		}
		else if (strafeVelocityChange < -0.1f)
		{
			strafeVelocityChange = 1;
		}
		else
		{
			strafeVelocityChange = 0;
		}
		previousStrafeVelocity = currentStrafeVelocity;
		
		return desiredPosition;
	}
	
	Quaternion CalculateDesiredRotation()
	{
		// Get Desired Rotation
		Vector3 desiredRotation = _rigidbody.rotation.eulerAngles;
		
		// Ensures No Weird X Rotation
		desiredRotation.x = 0;
		
		// Only x is kept from this slerp, since y and z are replaced below.
		desiredRotation = Quaternion.Slerp(_rigidbody.rotation, Quaternion.Euler(desiredRotation), Time.fixedDeltaTime * 2).eulerAngles;
		
		// Adjust Desired Rotation based on Velocity
		desiredRotation.y = currentStrafeVelocity * yRotationFactor + 180;
		
		// Adjust strafe velocity change smoothing value
		smoothedStrafeVelocityChange = Mathf.SmoothDamp(smoothedStrafeVelocityChange, strafeVelocityChange, ref smoothedStrafeVelocityChangeVelocity, 0.5f/strafeSpeed);
		
		// Twist Z Rotation
		desiredRotation.z = smoothedStrafeVelocityChange * zRotationFactor;
		
		return Quaternion.Euler(desiredRotation);
	}
	
	void GenerateSparks(Vector3 position)
	{
		if (sparksPrefab != null)
		{
			Instantiate(sparksPrefab, position, Quaternion.identity);
		}
	}
	
	void OnCollisionEnter(Collision collision){
		if(collision.gameObject.tag == "Obstacle"){
			bool signalX = false;
			bool signalXX = false;
			bool signalZ = false;
			
			foreach(ContactPoint c in collision.contacts){
				// The first contact that matches decides the case, and the loop stops there;
				// contacts whose normals match no case are skipped.
				if(Mathf.RoundToInt(c.normal.x) == 1)
				{
					signalX = true;
					break;
				}
				if(Mathf.RoundToInt(c.normal.x) == -1)
				{
					signalXX = true;
					break;
				}
				// A frontal hit counts as a crash only when the global speed multiplier is above
				// 0.8; slower hits are handled as a side push.
				if(Mathf.RoundToInt(c.normal.z) == -1)
				{	
					if(GameManager.instance.speedMultiplier > 0.8f){
					signalZ = true;
					}else{
					signalXX = true;
					}
					break;
				}
				if(!(Mathf.RoundToInt(c.normal.z) == -1 || Mathf.RoundToInt(c.normal.y) == -1 || Mathf.RoundToInt(c.normal.z) == 1 || Mathf.RoundToInt(c.normal.y) == 1)) continue;
				signalZ = true;
				break;
			}
			
			if(signalX){
				collision.gameObject.rigidbody.useGravity = true;
				collision.gameObject.GetComponent<CarCollisions>().push(-collision.gameObject.transform.right);
				
				AudioSource a = GetComponent<AudioSource>();
				
				// Plays the sound only if it is not already playing and the obstacle's
				// MobBehaviour has positive speed.
				if(!a.isPlaying && collision.gameObject.GetComponent<MobBehaviour>().speed > 0)
				{
					a.Play();
				}
				
				
				DisableSteeringFor(0.2f);
				if(lastdmgtime + 0.2f < Time.time)
				{
					lastdmgtime = Time.time;
				}
			}else if(signalXX){
				collision.gameObject.rigidbody.useGravity = true;
				collision.gameObject.GetComponent<CarCollisions>().push(collision.gameObject.transform.right);
				
				AudioSource a = GetComponent<AudioSource>();
				
				if(!a.isPlaying && collision.gameObject.GetComponent<MobBehaviour>().speed > 0)
				{
					a.Play();
				}
				
				DisableSteeringFor(0.2f);
				if(lastdmgtime + 0.2f < Time.time)
				{
					lastdmgtime = Time.time;
				}
			}else if(signalZ){
				// Guarded so the explosion starts once, even though OnCollisionStay runs this
				// every step.
				if(!TerrainScript.instance.exploding)
				{
					GameManager.crashPosition = transform.position;
					TerrainScript.instance.explode(_rigidbody, collision.transform.position);
					GameManager.instance.playerHP = 0;
					collision.gameObject.GetComponent<MobBehaviour>().stopCar();
				}
				
				if(collision.transform.position.x < 0)
				{
					Debug.Log(collision.transform.name);
				}
			}
		}
		if(collision.gameObject.tag == "Pillar"){
			
		}
	}
	
	void OnCollisionStay(Collision collision){
		// Repeats the Enter logic on each physics step of contact, so pushes and steering locks
		// keep renewing.
		OnCollisionEnter(collision);
	}
	
	void OnTriggerEnter(Collider collision) {
	}
	
	void OnTriggerStay(Collider collision) {
	}
	
	public GameObject rocket;
	public void Shoot(){
		if(lastShotFired < Time.time - 0.5f)
		{
			GameObject r = Instantiate(rocket, transform.position + Vector3.forward*0.5f + Vector3.up*0.2f, Quaternion.Euler(0,180,0)) as GameObject;
			// The game's base speed is added to the prefab's speed.
			r.GetComponent<RocketBehaviour>().speed += GameManager.instance.speed;
			lastShotFired = Time.time;
		}
	}
	#endregion
}
