// Stand-in for the Unity engine's built-in components: Camera (a real perspective projection), renderers and
// materials (nothing is drawn), ParticleSystem, AudioSource and Animation (clip times only, no sound or pose).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float fieldOfView = 60, depth, orthographicSize = 5;
		public Rect rect = new Rect(0, 0, 1, 1);

		public static Camera[] allCameras {
			get { return Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Camera>()).Where(c => c.enabled).ToArray(); }
		}
		public static Camera main { get { return allCameras.FirstOrDefault(c => c.tag == "MainCamera"); } }

		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float w = rect.width * Screen.width, h = rect.height * Screen.height;
			float tan = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float x = local.x / (local.z * tan * w / h), y = local.y / (local.z * tan);
			return new Vector3(rect.x * Screen.width + (x + 1) * 0.5f * w, rect.y * Screen.height + (y + 1) * 0.5f * h, local.z);
		}
	}

	public class Shader : Object {
		static Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
		public static Shader Find(string name) {
			// Any name gives a shader here, made once and then reused; Unity's Shader.Find gives
			// null for a shader it cannot find.
			if (!shaders.TryGetValue(name, out Shader s)) shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object {
		internal static List<Material> all = new List<Material>();
		public Shader shader;
		Dictionary<string, object> properties = new Dictionary<string, object>();

		public Material(Shader shader) {
			this.shader = shader;
			all.Add(this);
		}
		public Material(Material source) : this(source == null ? Shader.Find("Diffuse") : source.shader) {
			if (source != null) properties = new Dictionary<string, object>(source.properties);
		}
		public void SetColor(string property, Color value) { properties[property] = value; }
		public Vector4 GetVector(string property) { return properties.TryGetValue(property, out object v) ? (Vector4)v : new Vector4(); }
		public void SetVector(string property, Vector4 value) { properties[property] = value; }
		public void SetFloat(string property, float value) { properties[property] = value; }
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material sharedMaterial;
		Material own;
		// Like Unity, the first use gives this renderer its own copy of the shared material.
		public Material material {
			get { return own ?? (own = new Material(sharedMaterial)); }
			set { own = value; }
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}

	public class AudioSource : Behaviour {
		public float volume = 1, pitch = 1, time;
		bool playing;
		public bool isPlaying { get { return playing; } }
		/// <summary>
		/// Playing lasts until Stop, as there is no clip; in Unity a clip that does not loop stops
		/// itself at its end.
		/// </summary>
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}

	public class AnimationClip : Object {
		public float length;
	}

	public class AnimationState {
		public string name;
		public float speed = 1, time, length;
		internal bool playing;
	}

	public class Animation : Behaviour {
		List<AnimationState> states = new List<AnimationState>();
		public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
		public void AddClip(AnimationClip clip, string newName) { states.Add(new AnimationState { name = newName, length = clip.length }); }
		/// <summary>
		/// Weight and fade length are ignored and the clip plays at once, while Unity fades its
		/// weight in over fadeLength.
		/// </summary>
		public void Blend(string animation, float targetWeight = 1, float fadeLength = 0.3f) { this[animation].playing = true; }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.playing; }
		void Update() {
			foreach (AnimationState s in states)
				if (s.playing) {
					s.time += Time.deltaTime * s.speed;
					if (s.time < 0 || s.time > s.length) s.playing = false;
				}
		}
	}
}
