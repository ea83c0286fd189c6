/*
 * Chase camera that follows a target rigidbody down the road. Awake sets the game to near-frozen
 * time with a lowered look point and raised height. SmoothCameraStart_ then restores normal time
 * and eases both values back. FixedUpdate places the camera behind and above the target, applies
 * decaying shake, and rolls and yaws it with its sideways velocity.
 */
using UnityEngine;
using System.Collections;
using System;

public class StraightEndlessCamera : SingletonBehaviour<StraightEndlessCamera> {
    public Rigidbody target;           // a target for a camera.
    public float distance = 1f;        // distance from target, user can change this value by script or in editor.
    public float height = 1f;          // height from target.
    public float lookAbove = 1f;       // up or down (in range of approx -2 to 2)
    public float speed = 4f;           // speed of camera following.
    [Range(0, 1)]
    public float cameraCentering = 0.9f;
    float shake_decay;
    float shake_intensity;

    float swayFactor = 1;
    float cameraSpeed = 0;
    Transform _transform;
    void Awake() {
        _transform = transform;
        _transform.position = Vector3.zero;
        // The inspector values are saved so the intro can ease back to them from the exaggerated
        // start.
        startLookAbove = lookAbove;
        startHeight = height;
        lookAbove = -lookAbove * 1.5f;
        height = height * 1.75f;
        startSpeed = speed;
        // Time runs at 1% until the start coroutine resets it two frames later.
        Time.timeScale = 0.01f;
        Screen.sleepTimeout = 0;
    }
    void Start() {
        transform.position =
            Vector3.forward * (target.position.z - distance) +
            Vector3.right * -2.5f;
        StartCoroutine(SmoothCameraStart_());
    }
    
    void OnDisable() {
        StopAllCoroutines();
    }
    
    float lookAboveVelocity;
    float heightVelocity;
    float startLookAbove;
    float startHeight;
    float startSpeed;
    IEnumerator SmoothCameraStart_() {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        Time.timeScale = 1;       
        speed = 3;
        swayFactor = 4;
        // Each value is damped toward a point 0.01 past its goal so it crosses over and snaps
        // exactly, letting the equality checks end the loop.
        while(lookAbove != startLookAbove || height != startHeight) {
            if(lookAbove >= startLookAbove) lookAbove = startLookAbove;
            else lookAbove = Mathf.SmoothDamp(lookAbove,startLookAbove+0.01f,
            ref lookAboveVelocity,0.4f);
            
            if(height <= startHeight) height = startHeight;
            else height = Mathf.SmoothDamp(height,startHeight-0.01f,
            ref heightVelocity,0.3f);
            yield return new WaitForFixedUpdate();
        }
        swayFactor = 1;
        speed = startSpeed;
    }

    void FixedUpdate() {   
        if(GameManager.instance.pause) return;
        if(target == null) {
            Debug.LogError("There is no camera target");
            return;
        }

        // Guards against a zero time step before moving.
        if(Time.deltaTime == 0) {
            Debug.Log("Time.deltaTime was 0, thanks Unity!");
            return;
        }
        if(shake_intensity > 0) {
            _transform.position += UnityEngine.Random.insideUnitSphere * shake_intensity;
            _transform.rotation = new Quaternion(
                    transform.rotation.x + UnityEngine.Random.Range(-shake_intensity, shake_intensity) * .2f,
                    transform.rotation.y + UnityEngine.Random.Range(-shake_intensity, shake_intensity) * .2f,
                    transform.rotation.z + UnityEngine.Random.Range(-shake_intensity, shake_intensity) * .2f,
                    transform.rotation.w + UnityEngine.Random.Range(-shake_intensity, shake_intensity) * .2f);
            // Starting from Shake's values, the jitter runs at 0.1, 0.07, 0.04 and 0.01, then
            // stops once the intensity goes below zero.
            shake_intensity -= shake_decay;
        }//Camera Position
        // Height follows 40% of the target's y. Z closes fixedDeltaTime*33 of the gap per step,
        // about 66% with the default 0.02 s step. X is damped toward target.x times
        // cameraCentering over 1/speed seconds.
        _transform.position =
            Vector3.up * (height + target.position.y*0.4f) + /*height*/
            Vector3.forward * Mathf.Lerp(transform.position.z,target.position.z - distance,Time.fixedDeltaTime*33) +
            /*distance*/
            Vector3.right * Mathf.SmoothDamp(_transform.position.x,target.position.x * (cameraCentering), ref cameraSpeed,1f/speed);

        // The look point shares the camera's x, so LookAt adds no yaw; yaw and roll come from the
        // lateral velocity below.
        _transform.LookAt(Vector3.up * (target.position.y * 0.5f + lookAbove) +
            Vector3.forward * (target.position.z) +
            Vector3.right * (_transform.position.x));
        Vector3 z = _transform.rotation.eulerAngles;
        // Sideways speed tilts the view, scaled up fourfold during the intro.
        z.z = -cameraSpeed * 0.5f * swayFactor;
        z.y = cameraSpeed * 0.75f * swayFactor;
        _transform.rotation = Quaternion.Euler(z);
	}

	public void Shake() {
		shake_intensity = 0.1f;
		shake_decay = 0.03f;
	}
}
