// A small replacement for the iTween tweening library, written from this project's callers: only
// MoveTo along x, once, with the back easings. Runs on the Unity engine stand-in's frames.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInBack, easeOutBack }
	public enum LoopType { none }

	const float overshoot = 1.70158f;
	Hashtable args;
	float elapsed, startX;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	// Once "delay" has passed, moves target's x from where it is then to "x" over "time" seconds.
	public static void MoveTo(GameObject target, Hashtable args) => target.AddComponent<iTween>().args = args;

	void Update()
	{
		float delay = (float)args["delay"], before = elapsed;
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (before < delay) startX = transform.position.x;
		float t = Math.Min(1, (elapsed - delay) / (float)args["time"]);
		var position = transform.position;
		position.x = startX + ((float)args["x"] - startX) * Ease((EaseType)args["easeType"], t);
		transform.position = position;
		if (t >= 1) Destroy(this);
	}

	static float Ease(EaseType type, float t)
	{
		if (type == EaseType.easeInBack) return t * t * ((overshoot + 1) * t - overshoot);
		float u = t - 1;
		return 1 + u * u * ((overshoot + 1) * u + overshoot);
	}
}
