// Stand-in for NGUI's tweens: move a position or a widget's colour over a duration, then run onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public float duration;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float factor;

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener, new() {
		T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
		tween.duration = duration;
		tween.factor = 0;
		tween.enabled = true;
		return tween;
	}

	protected abstract void Sample(float factor);

	void Update() {
		// Time advances by Time.deltaTime here, whereas NGUI's tweens ignore the time scale by
		// default.
		factor = duration > 0 ? Mathf.Clamp01(factor + Time.deltaTime / duration) : 1;
		Sample(factor);
		if (factor >= 1) {
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}
}

public class TweenPosition : UITweener {
	public Vector3 from, to;
	protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) {
		TweenPosition t = Begin<TweenPosition>(go, duration);
		t.from = go.transform.localPosition;
		t.to = pos;
		return t;
	}
}

public class TweenColor : UITweener {
	public Color from, to;
	protected override void Sample(float f) { GetComponent<UIWidget>().color = Color.Lerp(from, to, f); }

	public static TweenColor Begin(GameObject go, float duration, Color color) {
		TweenColor t = Begin<TweenColor>(go, duration);
		t.from = go.GetComponent<UIWidget>().color;
		t.to = color;
		return t;
	}
}
