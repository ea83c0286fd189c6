// Loads the start's scenes and drives them through the start's own commands, as a person would.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : System.IDisposable {
	readonly System.IO.StringWriter log = new System.IO.StringWriter();

	protected GameTest() {
		System.Console.SetOut(log);
		PlayerPrefs.DeleteAll();
		GameManager.gameEnded = false;
		UnibillScript.test = false;
		Time.timeScale = 1;
		Time.fixedDeltaTime = 0.02f;
		GnatMisc.random = new System.Random(7);
		Engine.Errors.Clear();
		Scenes.Register();
		Engine.LoadLevelNow(0);
		Engine.Frame();
	}

	// No message of the game's threw.
	public void Dispose() { Assert.Empty(Engine.Errors); }

	// What the game printed since the test began.
	protected string Log { get { return log.ToString(); } }

	protected static void Do(string command) { Program.Run(command.Split(' ')); }
	// A tap, then the frame in which the game answers it.
	protected static void Tap(string name) {
		Do("tap " + name);
		Engine.Frame();
	}
	protected static void Wait(float seconds) { Engine.Run(seconds); }
	protected static GameObject Find(string name) { return GameObject.Find(name); }
	protected static bool Shown(string name) { return Find(name) != null; }
	protected static string Text(string name) { return Find(name).GetComponent<UILabel>().text; }
	protected static float Fill(string name) { return Find(name).GetComponent<UISprite>().fillAmount; }
	protected static int Pref(string key) { return PlayerPrefs.GetInt(key); }
	protected static T One<T>() where T : Object { return (T)Object.FindObjectOfType(typeof(T)); }

	// Loads a race through the roads panel, as a person does, and waits for the camera to ease in.
	protected static void Race(string map = "City") {
		Tap("Roads");
		Tap(map);
		Wait(0.5f);
	}

	// No traffic for the rest of the race; called before the first wave, which comes after 22 units.
	protected static void NoTraffic() { Do("send MobManager DelayGeneration 1000"); }

	// A traffic car as MobManager makes one, dz ahead of the player at x, driving at speed along z.
	protected static MobBehaviour Traffic(float x, float dz, float speed) {
		GameObject car = (GameObject)Object.Instantiate(MobManager.instance.mobs[0].mobPrefab, new Vector3(x, 0, Player.position.z + dz), Quaternion.Euler(0, speed < 0 ? 180 : 0, 0));
		GameObject exp = (GameObject)Object.Instantiate(MobManager.instance.explosion);
		exp.transform.parent = car.transform;
		exp.name = "exp";
		MobBehaviour mob = car.AddComponent<MobBehaviour>();
		mob.speed = speed;
		return mob;
	}

	protected static int Count(string name) { return Engine.Objects.Count(o => o.name == name && o.activeInHierarchy); }
	protected static CarBehaviour Car { get { return Game.playerCarBehaviour; } }
	protected static GameManager Game { get { return GameManager.instance; } }
	protected static Transform Player { get { return Game.playerTransform; } }
	protected static int Track { get { return StraightEndlessGenerator.XTrack(Player.position.x); } }
}
