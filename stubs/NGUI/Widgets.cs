// Stand-in for NGUI's widgets: labels, sprites, buttons, panels and click sounds. Nothing is drawn;
// the start's `show` lists the active widgets.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UISprite : UIWidget {
	public float fillAmount = 1;
}

public class UIPanel : MonoBehaviour { }

public class UIPlaySound : MonoBehaviour {
	public float volume = 1;
}

public class UIButton : MonoBehaviour {
	public bool isEnabled = true;
	public List<EventDelegate> onClick = new List<EventDelegate>();
}

public class EventDelegate {
	public delegate void Callback();
	Callback callback;

	public static void Add(List<EventDelegate> list, Callback callback) { list.Add(new EventDelegate { callback = callback }); }
	public static void Execute(List<EventDelegate> list) {
		foreach (EventDelegate d in list.ToArray()) d.callback();
	}
}

public static class NGUITools {
	// A copy of the prefab under the parent, at the parent's origin.
	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = prefab.transform.localScale;
		return go;
	}
}
