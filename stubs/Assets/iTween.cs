// Stand-in for iTween (asset store): ValueTo runs linearly from "from" to "to" over "time" seconds
// of scaled time, sending "onupdate" each frame and "oncomplete" at the end; ColorFrom and
// ScaleFrom start at the given value and return to the object's own; Stop ends them.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	float time;
	float elapsed;
	Action<float> apply;
	string oncomplete;
	bool done;

	/// <summary>Keys match whatever their case.</summary>
	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		float from = Convert.ToSingle(args["from"]);
		float to = Convert.ToSingle(args["to"]);
		string onupdate = args["onupdate"] as string;
		Launch(target, Convert.ToSingle(args["time"]), args["oncomplete"] as string, t => {
			if (onupdate != null)
				target.SendMessage(onupdate, from + (to - from) * t);
		});
	}

	public static void ColorFrom(GameObject target, Color color, float time)
	{
		Material material = target.GetComponent<Renderer>().material;
		Color own = material.color;
		Launch(target, time, null, t => material.color = Color.Lerp(color, own, t));
	}

	public static void ScaleFrom(GameObject target, Vector3 scale, float time)
	{
		Transform transform = target.transform;
		Vector3 own = transform.localScale;
		Launch(target, time, null, t => transform.localScale = scale + (own - scale) * t);
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>()) {
			tween.done = true;
			Destroy(tween);
		}
	}

	static void Launch(GameObject target, float time, string oncomplete, Action<float> apply)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.time = time;
		tween.oncomplete = oncomplete;
		tween.apply = apply;
		apply(0f);
	}

	void Update()
	{
		if (done)
			return;
		elapsed += Time.deltaTime;
		float t = time > 0f ? Mathf.Clamp(elapsed / time, 0f, 1f) : 1f;
		apply(t);
		if (t >= 1f) {
			done = true;
			Destroy(this);
			if (oncomplete != null)
				gameObject.SendMessage(oncomplete);
		}
	}
}
