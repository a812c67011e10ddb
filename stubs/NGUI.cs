// Stand-in for the NGUI user-interface kit: the widgets and helpers that the scripts and the host
// call, nothing drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
	public string spriteName = "";
}

public class UIPanel : MonoBehaviour
{
}

public class UIScrollBar : MonoBehaviour
{
	public float value;
}

// The button's click handlers, as the scene wires them; NGUI sends OnClick to the clicked object.
public class UIButton : MonoBehaviour
{
	public List<Action> onClick = new List<Action> ();
	void OnClick () { foreach (Action a in onClick) a (); }
}

// Scales from `from` to `to` over `duration` seconds while enabled, then turns itself off and calls
// its onFinished handlers.
public class TweenScale : MonoBehaviour
{
	public Vector3 from = Vector3.zero, to = Vector3.one;
	public float duration = 0.3f;
	public List<Action> onFinished = new List<Action> ();
	float factor;

	void Update ()
	{
		factor = Math.Min (1, factor + Time.deltaTime / duration);
		transform.localScale = from + (to - from) * factor;
		if (factor >= 1) {
			factor = 0;
			enabled = false;
			foreach (Action a in onFinished) a ();
		}
	}
}

public static class NGUITools
{
	public static GameObject AddChild (GameObject parent, GameObject prefab)
	{
		GameObject go = Engine.Clone (prefab, parent.transform);
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		Engine.AwakeTree (go);
		return go;
	}
}
