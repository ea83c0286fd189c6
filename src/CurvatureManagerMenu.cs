/*
 * Runs the same curvature drive as CurvatureManager, but only for materials whose shader is
 * "Custom/bend spec". It keeps its own static instance, list and random target. Awake prepares the
 * list, and Start fills it and writes the starting offset and distance. Update then keeps stepping
 * offset.x toward a random target and pushes the vector to those materials.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class CurvatureManagerMenu : MonoBehaviour {

    /// <summary>
    /// Bounds for the horizontal target, the step speed and the distance value sent to _Dist,
    /// edited in the inspector.
    /// </summary>
    [Serializable]
    public class CurveParameters
    {

        public float MaxHorizontal = 30.0F;
        public float MinHorizontal = -30.0F;

        public float ChangeCurveSpeed = 1.0F;

        public float Distance = 30.0F;

    }

    public CurveParameters Parameters;

    private List<Material> materials;

    /// <summary>
    /// Last Awake wins if more than one of these components exists.
    /// </summary>
    public static volatile CurvatureManagerMenu instance;

    public Vector4 offset = Vector4.zero;
    public Vector4 DEBUG_offset = Vector4.zero;

    public float nextChangeTimer = 0.0F;

    public float nextHorizontalCurve = 0.0F;
    /// <summary>
    /// Sign of the current move, -1 or +1, set only when a new target is chosen.
    /// </summary>
    private float horizontalDirection;

    public System.Random _rand = new System.Random();

    public float currentSpeed = 0.0F;

    public bool DEBUG_UpdateCurve = false;
    public bool DisableDinamicCurvature = false;

    private void Awake()
    {
        materials = new List<Material>();

        instance = this;
    }

	void Start ()
    {
		// Gathers all loaded materials, not only those on renderers in the open scene.
		Material[] lst = (Material[])Resources.FindObjectsOfTypeAll(typeof(Material));

        foreach (Material mat in lst)
        {
            if (mat.shader.name == "Custom/bend spec")
            {
                materials.Add(mat);
            }
        }

        SetCurve(offset);
        SetDistance(Parameters.Distance);
        SetDistance(100.0F);

        // Matching the target to the current offset forces a new random target on the first frame.
        nextHorizontalCurve = offset.x;
	}

    void Update()
    {
        if (!DisableDinamicCurvature)
        {
            // A new target is drawn only when offset.x sits exactly on the old one, which the
            // clamps below make possible.
            if (nextHorizontalCurve == offset.x)
            {
                if (_rand.NextDouble() > 0.5f)
                {
                    nextHorizontalCurve += Parameters.MaxHorizontal * 0.5f;
                    if (nextHorizontalCurve > Parameters.MaxHorizontal)
                    {
                        nextHorizontalCurve = Parameters.MaxHorizontal;
                    }


                }
                else
                {
                    // Example with MinHorizontal -30 and offset.x 0: the target goes to -15, then
                    // -30, and any further pick is clamped at -30.
                    nextHorizontalCurve += Parameters.MinHorizontal * 0.5f;
                    if (nextHorizontalCurve < Parameters.MinHorizontal)
                    {
                        nextHorizontalCurve = Parameters.MinHorizontal;
                    }
                }
              
                if (nextHorizontalCurve < offset.x)
                {
                    horizontalDirection = -1.0F;
                }
                else
                {
                    horizontalDirection = 1.0F;
                }
            }

            if (nextHorizontalCurve != offset.x)
            {
                float t = Time.deltaTime * Parameters.ChangeCurveSpeed;

                // Moves offset.x by t units toward the target, at most one unit per frame, because
                // Mathf.Lerp clamps t to [0,1].
                offset.x = Mathf.Lerp(offset.x, offset.x + horizontalDirection, t);
               
                if (horizontalDirection == -1.0F)
                {
                    // Snapping onto the target keeps offset.x inside the bounds and lets the
                    // equality check fire next frame.
                    if (offset.x < nextHorizontalCurve)
                    {
                        offset.x = nextHorizontalCurve;
                    }
                }
                else
                {
                    if (offset.x > nextHorizontalCurve)
                    {
                        offset.x = nextHorizontalCurve;
                    }
                }

                SetCurve(offset);
            }

            // Both distance writes repeat every frame, leaving 200 in _Dist.
            SetDistance(Parameters.Distance);
            SetDistance(200.0F);
        }

    }

    private float GetHorizontalCurve()
    {
        // Uniform draw between MinHorizontal (inclusive) and MaxHorizontal (exclusive).
        return ((((float)_rand.NextDouble()) * (Parameters.MaxHorizontal - Parameters.MinHorizontal))) + Parameters.MinHorizontal;
    }

    private void SetCurve(Vector4 value)
    {

        foreach (Material mat in materials)
        {
            mat.SetVector("_QOffset", value);
        }
    }

    private void SetDistance(float value)
    {
        foreach (Material mat in materials)
        {
            mat.SetFloat("_Dist", value);
        }
    }

}
