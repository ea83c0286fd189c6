// Stand-in for the Unity engine's player loop: messages found by name, scenes built by the start's builders,
// Instantiate of prefabs, scaled time with FixedUpdate, coroutines, Invoke and end-of-frame destroys.
// Engine is the stand-in's own face to the start program; the rest mirrors the engine's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public string name; public object wait; public double at; public long mark; public bool done; }
		internal class Invocation { public MonoBehaviour owner; public string name; public double at; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Invocation> invokes = new List<Invocation>();
		static List<Routine> routines = new List<Routine>();
		static Dictionary<int, Tuple<string, Action>> levels = new Dictionary<int, Tuple<string, Action>>();
		internal static bool building, inFixed, inEndOfFrame;
		internal static double time, fixedTime;
		internal static float frameDelta;
		static long frame, fixedSteps;
		static int pendingLevel = -1;
		internal static int loadedLevel;
		internal static string loadedLevelName = "";
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static Vector3 acceleration;
		internal static Vector3? finger;

		/// <summary>Exceptions thrown by the game's messages; like Unity, the loop logs them and goes on.</summary>
		public static readonly List<string> Errors = new List<string>();
		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed); } }

		public static void RegisterLevel(int index, string name, Action build) { levels[index] = Tuple.Create(name, build); }
		public static void LoadLevelNow(int index) { pendingLevel = index; LoadPending(); }
		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		public static void Tilt(Vector3 value) { acceleration = value; }
		public static void Touch(Vector3? position) { finger = position; }
		public static void Run(float seconds) {
			for (int i = 0, n = (int)Math.Round(seconds * 60); i < n; i++) Frame();
		}

		public static void Frame() {
			frame++;
			// Each frame advances a fixed 1/60 second times timeScale, so deltaTime never follows
			// real time as it does in Unity.
			frameDelta = Time.timeScale / 60f;
			double end = time + frameDelta;
			RunStarts();
			while (fixedTime + Time.fixedDeltaTime <= end + 1e-9) {
				fixedTime += Time.fixedDeltaTime;
				time = fixedTime;
				fixedSteps++;
				inFixed = true;
				Broadcast("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				Resume(r => r.wait is WaitForFixedUpdate && r.mark <= fixedSteps);
				inFixed = false;
			}
			time = end;
			RunStarts();
			Broadcast("Update");
			// Only null and WaitForSeconds yields resume here, besides WaitForFixedUpdate and
			// WaitForEndOfFrame below. Any other yielded value, a Coroutine included, is never
			// resumed in this stub. Unity would resume it on the next frame, or when the awaited
			// coroutine ends.
			Resume(r => (r.wait == null || r.wait is WaitForSeconds && r.at <= time + 1e-6) && r.mark <= frame);
			foreach (Invocation i in invokes.ToArray())
				if (i.at <= time + 1e-6 && invokes.Remove(i) && i.owner) Call(i.owner, i.name, false, null);
			Broadcast("LateUpdate");
			inEndOfFrame = true;
			Resume(r => r.wait is WaitForEndOfFrame && r.mark <= frame);
			inEndOfFrame = false;
			keysDown.Clear();
			foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
			destroyQueue.Clear();
			LoadPending();
		}

		internal static void LoadLevel(int index) { pendingLevel = index; }
		internal static void LoadLevel(string name) {
			foreach (var l in levels) if (l.Value.Item1 == name) pendingLevel = l.Key;
		}
		static void LoadPending() {
			if (pendingLevel < 0) return;
			int index = pendingLevel;
			pendingLevel = -1;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keep) DestroyNow(go);
			Physics.touching.Clear();
			loadedLevel = index;
			loadedLevelName = levels[index].Item1;
			int first = objects.Count;
			building = true;
			try { levels[index].Item2(); } finally { building = false; }
			foreach (GameObject go in objects.Skip(first).ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (go.activeInHierarchy) Wake(c);
		}

		// ---- components and messages ----
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static MethodInfo FindMethod(Type type, string name, bool hasArg, object arg) {
			string key = type.FullName + "." + name + (hasArg ? "(" + (arg == null ? "null" : arg.GetType().Name) : "");
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null && t != typeof(Component); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					ParameterInfo[] p = m.GetParameters();
					bool fits = hasArg ? p.Length == 1 && (arg == null || p[0].ParameterType.IsInstanceOfType(arg))
						: p.Length == 0 || p.Length == 1 && p[0].IsOptional;
					if (m.Name == name && fits) { found = m; break; }
				}
			return methods[key] = found;
		}
		internal static object Call(Component c, string name, bool hasArg, object arg) {
			MethodInfo m = FindMethod(c.GetType(), name, hasArg, arg);
			if (m == null) return null;
			object[] args = m.GetParameters().Length == 0 ? null : new[] { hasArg ? arg : m.GetParameters()[0].DefaultValue };
			try {
				return m.Invoke(c, args);
			} catch (TargetInvocationException e) {
				string text = e.InnerException.GetType().Name + " in " + c.GetType().Name + "." + name + ": " + e.InnerException.Message;
				Errors.Add(text);
				Console.WriteLine(text + "\n" + e.InnerException.StackTrace);
				return null;
			}
		}
		static void Broadcast(string message) {
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed)
					foreach (Component c in go.components.ToArray())
						if (c is Behaviour b && b.live && b.started && !b.destroyed) Call(b, message, false, null);
		}
		static void RunStarts() {
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is Behaviour b && b.live && !b.started && !b.destroyed) {
						b.started = true;
						Call(b, "Start", false, null);
					}
		}

		internal static void Attach(GameObject go, Component c) {
			c.go = go;
			go.components.Add(c);
		}
		internal static void Wake(Component c) {
			if (!c.awoken) {
				c.awoken = true;
				Call(c, "Awake", false, null);
			}
			if (c is Behaviour b && b.enabled && c.go.activeInHierarchy && !c.destroyed) Enable(b);
		}
		internal static void Enable(Behaviour b) {
			if (b.live) return;
			b.live = true;
			Call(b, "OnEnable", false, null);
		}
		internal static void Disable(Behaviour b) {
			if (!b.live) return;
			b.live = false;
			Call(b, "OnDisable", false, null);
		}
		internal static void Activate(GameObject go) {
			foreach (Component c in go.components.ToArray())
				if (go.activeInHierarchy) Wake(c);
			foreach (Transform child in go.transform)
				if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
		}
		internal static void Deactivate(GameObject go) {
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour b) {
					Disable(b);
					if (b is MonoBehaviour mb) Stop(mb);
				}
			foreach (Transform child in go.transform)
				if (child.gameObject.activeSelf) Deactivate(child.gameObject);
		}
		static void Stop(MonoBehaviour mb) {
			StopCoroutines(mb, null);
			invokes.RemoveAll(i => i.owner == (object)mb);
		}

		internal static void DestroyNow(Object o) {
			if (o == null) return;
			if (o is GameObject go) {
				if (go.activeInHierarchy) Deactivate(go);
				Dispose(go);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			} else {
				Component c = (Component)o;
				if (c is Behaviour b) { Disable(b); if (b is MonoBehaviour mb) Stop(mb); }
				if (c.awoken) Call(c, "OnDestroy", false, null);
				c.destroyed = true;
				c.go.components.Remove(c);
			}
		}
		static void Dispose(GameObject go) {
			foreach (Component c in go.components.ToArray()) {
				if (c.awoken) Call(c, "OnDestroy", false, null);
				if (c is MonoBehaviour mb) Stop(mb);
				c.destroyed = true;
			}
			foreach (Transform child in go.transform) Dispose(child.gameObject);
			go.destroyed = true;
			objects.Remove(go);
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body, string name) {
			if (body == null) return null;
			Routine r = new Routine { owner = owner, body = body, name = name };
			routines.Add(r);
			Step(r);
			return new Coroutine();
		}
		static void Step(Routine r) {
			bool more;
			try {
				more = r.body.MoveNext();
			} catch (Exception e) {
				Errors.Add(e.GetType().Name + " in " + r.owner.GetType().Name + ": " + e.Message);
				Console.WriteLine(e);
				more = false;
			}
			if (!more || r.done) { r.done = true; routines.Remove(r); return; }
			r.wait = r.body.Current;
			if (r.wait is WaitForSeconds w) r.at = time + w.seconds;
			r.mark = r.wait is WaitForFixedUpdate ? fixedSteps + (inFixed ? 0 : 1)
				: r.wait is WaitForEndOfFrame ? frame + (inEndOfFrame ? 1 : 0) : frame + 1;
		}
		static void Resume(Func<Routine, bool> due) {
			foreach (Routine r in routines.ToArray())
				if (!r.done && due(r)) {
					if (!r.owner || !r.owner.gameObject.activeInHierarchy) { r.done = true; routines.Remove(r); }
					else Step(r);
				}
		}
		internal static void StopCoroutines(MonoBehaviour owner, string name) {
			foreach (Routine r in routines.ToArray())
				if (r.owner == (object)owner && (name == null || r.name == name)) { r.done = true; routines.Remove(r); }
		}

		// ---- Instantiate: copies what Unity serializes ----
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Clone(source, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map.ToArray())
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, from.GetType(), map);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			if (!building && copy.activeInHierarchy) Activate(copy);
			return map[original];
		}
		static GameObject Clone(GameObject source, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
				if (!(c is Transform) && !c.destroyed) {
					Component n = (Component)Activator.CreateInstance(c.GetType(), true);
					Attach(copy, n);
					map[c] = n;
				}
			foreach (Transform child in source.transform) {
				GameObject childCopy = Clone(child.gameObject, map);
				childCopy.transform.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy.transform);
			}
			return copy;
		}
		static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map) {
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly && Serializable(f.FieldType))
						f.SetValue(to, CopyValue(f.GetValue(from), map));
		}
		static bool Serializable(Type t) {
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
			if (t.IsValueType) return t.Namespace == "UnityEngine";
			return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System");
		}
		static object CopyValue(object v, Dictionary<Object, Object> map) {
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (v is Array a) {
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			if (v is IList list) {
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			object fresh = Activator.CreateInstance(v.GetType(), true) ?? v;
			CopyFields(v, fresh, v.GetType(), map);
			return fresh;
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class WaitForFixedUpdate { }
	public class WaitForEndOfFrame { }

	public static class Time {
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float time { get { return (float)Engine.time; } }
		public static float deltaTime { get { return Engine.inFixed ? fixedDeltaTime : Engine.frameDelta; } }
	}

	public static class Application {
		public static int loadedLevel { get { return Engine.loadedLevel; } }
		public static string loadedLevelName { get { return Engine.loadedLevelName; } }
		public static void LoadLevel(int index) { Engine.LoadLevel(index); }
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		/// <summary>
		/// Only logs the address; Unity opens it in the system's browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Open URL: " + url); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	// Kept in memory for the life of the process.
	public static class PlayerPrefs {
		/// <summary>
		/// Unity keeps these values between runs; this stub never saves them.
		/// </summary>
		static Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	/// <summary>
	/// Only the letter keys exist here, with Unity's values for them; Unity's KeyCode also holds
	/// digits, arrows, mouse buttons and more.
	/// </summary>
	public enum KeyCode { A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

	// Set by the start: keys down for one frame, the device's tilt and one finger.
	public static class Input {
		public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
		public static bool GetKeyDown(string name) { return Enum.TryParse(name, true, out KeyCode k) && GetKeyDown(k); }
		/// <summary>
		/// True only on the frame the key was pressed, unlike Unity, where GetKey stays true for as
		/// long as the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return GetKeyDown(key); }
		public static Vector3 acceleration { get { return Engine.acceleration; } }
		/// <summary>
		/// Only button 0 can report true, and only while a finger is set by Touch; Unity also
		/// reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && Engine.finger.HasValue; }
		public static Vector3 mousePosition { get { return Engine.finger ?? Vector3.zero; } }
	}

	public static class Screen {
		/// <summary>
		/// A fixed size that nothing updates; Unity reports the real screen or window.
		/// </summary>
		public static int width = 800, height = 480;
		public static int sleepTimeout;
	}
	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public class TextAsset : Object {
		public string text;
	}

	public static class Resources {
		// The file of that name, with or without its extension, under Resources/ beside the program.
		public static Object Load(string path) {
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			if (!Directory.Exists(dir)) return null;
			foreach (string file in Directory.GetFiles(dir))
				if (Path.GetFileName(file) == path || Path.GetFileNameWithoutExtension(file) == path)
					return new TextAsset { name = path, text = File.ReadAllText(file) };
			return null;
		}
		public static Object[] FindObjectsOfTypeAll(Type type) {
			// Only materials are searched; Unity returns every loaded object of the type.
			Object[] all = Material.all.Where(type.IsInstanceOfType).ToArray();
			Array typed = Array.CreateInstance(type, all.Length);
			Array.Copy(all, typed, all.Length);
			return (Object[])typed;
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	public class ExecuteInEditMode : Attribute { }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	// The editor's drawing aids; nothing is drawn here.
	public static class Gizmos {
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
	public class GUIContent { }
	public class GUIStyle { }
	public class Font : Object { }
}
