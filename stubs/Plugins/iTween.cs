// Replacement for iTween (an outside tweening library that no package registry serves), written
// from the game's calls: Hash and MoveTo with "x", "y", "z", "time", "delay" and "easetype".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Hashtable args;
	float elapsed;
	bool moving;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>Moves the object to the given coordinates; a new move replaces the one under way.</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.GetComponent<iTween>();
		if (!tween)
			tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.elapsed = 0;
		tween.moving = false;
		tween.enabled = true;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float delay = Get("delay", 0), time = Get("time", 1);
		if (elapsed < delay)
			return;
		if (!moving)
		{
			moving = true;
			from = transform.position;
			to = new Vector3(Get("x", from.x), Get("y", from.y), Get("z", from.z));
		}
		float t = time > 0 ? Math.Min(1, (elapsed - delay) / time) : 1;
		transform.position = from + (to - from) * Ease(t);
		if (t >= 1)
			enabled = false;
	}

	float Get(string key, float fallback) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;

	// easeOutQuint slows to a stop; spring overshoots and settles; anything else is linear.
	float Ease(float t)
	{
		switch (args["easetype"] as string)
		{
		case "easeOutQuint":
			return 1 - (float)Math.Pow(1 - t, 5);
		case "spring":
			return 1 - (float)(Math.Cos(t * 4.5 * Math.PI) * Math.Exp(-6 * t));
		default:
			return t;
		}
	}
}
