/*
 * Turns device tilt, on-screen arrow buttons or touch steering, chosen by the "steering"
 * preference, into lane changes on the player car. Lane changes are rate-limited through lastTick.
 * Start derives handling, top-speed and responsiveness values from the chosen car index and its
 * upgrade levels in preferences.
 */
using UnityEngine;

public class PlayerInput : SingletonBehaviour<PlayerInput> {
    Vector3 _touchCoords = new Vector3();
    const float _max_Z_Accel = 0.3f;
    const float _min_Y_Accel = 0.05f;
    const float _max_Y_Accel = 0.6f;
	public float speedChangeResponsiveness = 2.5f;
    float _horizontal = 0f;

    CarBehaviour carBehaviour { get { return GameManager.instance.playerCarBehaviour; } }

    [Range(0, 1)]
    public float steering = 1;

    /// <summary>
    /// Cap on steering strength and base for the button repeat delay; steering 1 gives 0.985.
    /// </summary>
    float minTick = 0.965f;
    float lastTick = 0f;
    public int buttonDirection = 0;
    public GameObject[] arrows;
    int steeringMode = 0;
    float vMax = 0f;
	int car = 0;
    void Start() {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        minTick = steering * 0.02f + 0.965f;
        steeringMode = PlayerPrefs.GetInt("steering", 0);
        if(steeringMode == 1) {
            foreach(GameObject go in arrows)
                go.SetActive(true);
        } else if(steeringMode == 2) {

        } else if(steeringMode == 0) {

        }

		car = PlayerPrefs.GetInt("car",0);
        // Example: car 2 with handling upgrade 3 gives steering 0.30 + 0.30 + 0.15 = 0.75, so
        // minTick becomes 0.98.
        steering    = 0.30f + car*0.15f + PlayerPrefs.GetInt("c_uh"+car.ToString(),0)*0.05f;
        vMax        = 1.1f  + car*0.05f + PlayerPrefs.GetInt("c_us"+car.ToString(),0)*0.025f;
		speedChangeResponsiveness += 0.5f*PlayerPrefs.GetInt("car",0) + PlayerPrefs.GetInt("c_ub"+car.ToString(),0)*0.075f;
    }

    void Update() {
        // Recomputed every frame because Start overwrites steering after the first computation.
        minTick = steering * 0.02f + 0.965f;
        if(GameManager.instance.playerCarBehaviour == null)
            return;    
        Vector3 accelerationInput = Input.acceleration;
        float xPos = accelerationInput.x;
        // Swaps axes so y carries the sideways tilt used below.
        accelerationInput.x = -accelerationInput.y;
        accelerationInput.y = xPos;
        if(Input.acceleration.z < -_max_Z_Accel) {
        } else if(Input.acceleration.z > _max_Z_Accel) {
        }
		GameManager.instance.speedMultiplier = Mathf.Lerp(GameManager.instance.speedMultiplier,Mathf.Clamp(-Input.acceleration.z*1.5f*0,0.675f,vMax),Time.deltaTime*speedChangeResponsiveness);

        if(steeringMode == 0) {
            // Left tilt is scaled by 0.8 and right by 0.6 of the normalised magnitude. Tilts
            // within ±0.05 give no input.
            if(accelerationInput.y < -_min_Y_Accel) {
                float magnitude = Mathf.Abs(accelerationInput.y);
                magnitude = Mathf.Clamp(magnitude, 0f, _max_Y_Accel);
                _horizontal = -0.8f * (magnitude / _max_Y_Accel );
            } else if(accelerationInput.y > _min_Y_Accel) {
                float magnitude = Mathf.Abs(accelerationInput.y);
                magnitude = Mathf.Clamp(magnitude, 0f, _max_Y_Accel);
                _horizontal = 0.6f * (magnitude / _max_Y_Accel );
            } else {
                _horizontal = 0;
            }
            // Example: y = -0.3 gives -0.4, then -1.8 after scaling, clamped to -0.98 when minTick
            // is 0.98.
            _horizontal = Mathf.Clamp(_horizontal * 4.5f, -minTick, minTick);
            // A stronger input shortens the wait between lane changes: |h| = 0.98 allows a change
            // every 0.02 s, and |h| = 0.27 every 0.73 s. Inputs of 0.1 or less never steer.
            if(Time.time - lastTick > 1 - Mathf.Abs(_horizontal) && Mathf.Abs(_horizontal) > 0.1f) {
                carBehaviour.ChangeTrack((int)Mathf.Sign(_horizontal), false);
                lastTick = Time.time;
            }
        } else if(steeringMode == 1) {
            // Held buttons repeat at a fixed interval of 1 - minTick, e.g. 0.02 s for minTick
            // 0.98.
            if(buttonDirection == 1 && Time.time - lastTick > 1f - minTick) {
                lastTick = Time.time;
                carBehaviour.ChangeTrack(1, false);
            }
            if(buttonDirection == -1 && Time.time - lastTick > 1f - minTick) {
                lastTick = Time.time;
                carBehaviour.ChangeTrack(-1, false);
            }
        } else {
            // The touch value is negated relative to the tilt path, then goes through the same
            // clamp and timing.
            _horizontal = -Mathf.Clamp(TouchSteering.instance.steerValue, -minTick, minTick);
            if(Time.time - lastTick > 1 - Mathf.Abs(_horizontal) && Mathf.Abs(_horizontal) > 0.1f) {
                carBehaviour.ChangeTrack((int)Mathf.Sign(_horizontal), false);
                lastTick = Time.time;
            }
        }
    }
}
