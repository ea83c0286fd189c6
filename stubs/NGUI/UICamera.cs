// Stand-in for NGUI's UICamera: delivers a press, a release and a click to a widget's object,
// and remembers the object under the pointer.
using UnityEngine;

public static class UICamera {
	public static GameObject hoveredObject;

	static bool Reachable(GameObject go) {
		if (go == null || !go.activeInHierarchy) return false;
		UIButton button = go.GetComponent<UIButton>();
		return button == null || button.isEnabled;
	}

	public static void Press(GameObject go) {
		if (Reachable(go)) go.SendMessage("OnPress", true);
	}

	// The release, then the click and the button's onClick delegates.
	public static void Release(GameObject go) {
		if (!Reachable(go)) return;
		go.SendMessage("OnPress", false);
		if (!Reachable(go)) return;
		go.SendMessage("OnClick");
		UIButton button = go.GetComponent<UIButton>();
		if (button != null) EventDelegate.Execute(button.onClick);
	}
}
