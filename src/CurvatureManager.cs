/*
 * Bends the scene by pushing an offset vector and a distance value into every loaded material
 * whose shader name is in a fixed list. Awake creates the material list and sets the static
 * instance, and Start fills the list once and writes the first values. Each frame, Update picks a
 * new horizontal target whenever offset.x has reached the previous one. It then moves offset.x
 * toward that target and writes the whole vector to the collected materials.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class CurvatureManager : MonoBehaviour {

    /// <summary>
    /// Inspector settings: MaxHorizontal and MinHorizontal bound the target for offset.x,
    /// ChangeCurveSpeed scales the per-frame step, and Distance is sent to the shaders' _Dist.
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

    /// <summary>
    /// Created empty in Awake and filled only in Start, so SetCurve and SetDistance reach no
    /// material before Start runs.
    /// </summary>
    private List<Material> materials;

    /// <summary>
    /// Set in Awake, so with several managers the last one to wake is the one stored.
    /// </summary>
    public static volatile CurvatureManager instance;

    public Vector4 offset = Vector4.zero;
    public Vector4 DEBUG_offset = Vector4.zero;

    public float nextChangeTimer = 0.0F;

    public float nextHorizontalCurve = 0.0F;
    /// <summary>
    /// Either -1 or +1, chosen when a new target is picked; it sets which side the overshoot clamp
    /// checks.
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
		// Returns every Material loaded in memory, including assets not used by any renderer in
		// the scene.
		Material[] lst = (Material[])Resources.FindObjectsOfTypeAll(typeof(Material));

        foreach (Material mat in lst)
        {
            // Exact, case-sensitive name match, so a material on any other shader is never bent.
            if (mat.shader.name == "Custom/Curved lightmapped" || mat.shader.name == "QuantumTheory/CubeMapBendSpecLMCut" || mat.shader.name == "Custom/bend lm spec" || mat.shader.name == "Custom/bend lm spec map" || mat.shader.name == "Custom/bend ambient" || mat.shader.name == "Custom/bend lm fix" || mat.shader.name == "Custom/bend unlit" || mat.shader.name == "Custom/bend spec")
            {
                materials.Add(mat);
            }
        }

        SetCurve(offset);
        SetDistance(Parameters.Distance);
        SetDistance(100.0F);

        // Starting the target equal to offset.x makes the first Update pick a fresh target at
        // once.
        nextHorizontalCurve = offset.x;
	}

    void Update()
    {
        if (!DisableDinamicCurvature)
        {
            if (nextHorizontalCurve == offset.x)
            {
                if (_rand.NextDouble() > 0.5f)
                {
                    // Example with MaxHorizontal 30 and offset.x 0: the target becomes 15, then 30
                    // on the next pick, and after that 45 is clamped back to 30.
                    nextHorizontalCurve += Parameters.MaxHorizontal * 0.5f;
                    if (nextHorizontalCurve > Parameters.MaxHorizontal)
                    {
                        nextHorizontalCurve = Parameters.MaxHorizontal;
                    }


                }
                else
                {
                    nextHorizontalCurve += Parameters.MinHorizontal * 0.5f;
                    if (nextHorizontalCurve < Parameters.MinHorizontal)
                    {
                        nextHorizontalCurve = Parameters.MinHorizontal;
                    }
                }
              
                // If clamping left the target equal to offset.x, nothing moves this frame and a
                // new target is rolled on the next one.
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

                // Lerp from a to a plus or minus one gives a shift of t units, and Mathf.Lerp
                // clamps t to 1. With deltaTime 0.02 and speed 1 that is 0.02 per frame, so
                // covering 15 units takes 750 frames.
                offset.x = Mathf.Lerp(offset.x, offset.x + horizontalDirection, t);
               
                // Clamping at the target stops overshoot and makes the equality test above exact,
                // which is what triggers the next pick.
                if (horizontalDirection == -1.0F)
                {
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

            // Both writes run every frame while dynamic curvature is on, and the last value
            // written is 200.
            SetDistance(Parameters.Distance);
            SetDistance(200.0F);
        }

    }

    private float GetHorizontalCurve()
    {
        // Uniform value in [MinHorizontal, MaxHorizontal); for example, a roll of 0.25 with bounds
        // ±30 gives -15.
        return ((((float)_rand.NextDouble()) * (Parameters.MaxHorizontal - Parameters.MinHorizontal))) + Parameters.MinHorizontal;
    }

    private void SetCurve(Vector4 value)
    {

        // Setting a property on a Material changes it for every renderer that uses that material.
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
