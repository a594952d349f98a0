// Stand-in for the iTween tweening plug-in: a tween is an iTween component on its target that moves it over frames (linearly) and then removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeOutCirc
	}

	enum Kind
	{
		Shake,
		Rotate
	}

	bool running;
	Kind kind;
	float duration;
	float elapsed;
	bool ignoreTimeScale;
	Quaternion fromRotation;
	Vector3 value;
	Vector3 offset;

	public static Hashtable Hash(params object[] args)
	{
		if (args.Length % 2 != 0)
			Debug.LogError("iTween.Hash: an odd number of arguments");
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	// Nothing to preload here.
	public static void Init(GameObject target)
	{
	}

	// Shakes the position by up to amount on each axis, less and less, for time seconds.
	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Kind.Shake, amount, time, false);
	}

	public static void RotateTo(GameObject target, Vector3 rotation, float time)
	{
		Launch(target, Kind.Rotate, rotation, time, false);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Vector3 rotation = args.Contains("rotation") ? (Vector3)args["rotation"] : target.transform.eulerAngles;
		float time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		bool unscaled = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		Launch(target, Kind.Rotate, rotation, time, unscaled);
	}

	// Called each frame: one frame's step towards position, at speed units a second, else in time seconds.
	public static void MoveUpdate(GameObject target, Hashtable args)
	{
		Vector3 goal = (Vector3)args["position"];
		Transform t = target.transform;
		if (args.Contains("speed")) {
			t.position = Vector3.MoveTowards(t.position, goal, Convert.ToSingle(args["speed"]) * Time.deltaTime);
		} else {
			float time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
			t.position = Vector3.Lerp(t.position, goal, time > 0f ? Time.deltaTime / time : 1f);
		}
	}

	// Called each frame: one frame's step from current towards target, speed being the share of the gap closed per second.
	public static Vector2 Vector2Update(Vector2 currentValue, Vector2 targetValue, float speed)
	{
		return currentValue + (targetValue - currentValue) * Mathf.Clamp01(speed * Time.deltaTime);
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
			tween.Halt();
	}

	public static void Stop(GameObject target, bool includechildren)
	{
		if (!includechildren) {
			Stop(target);
			return;
		}
		foreach (iTween tween in target.GetComponentsInChildren<iTween>(true))
			tween.Halt();
	}

	// A new tween of a kind takes over from the one running on the target.
	static void Launch(GameObject target, Kind kind, Vector3 value, float time, bool ignoreTimeScale)
	{
		foreach (iTween old in target.GetComponents<iTween>())
			if (old.running && old.kind == kind)
				old.Halt();
		iTween tween = target.AddComponent<iTween>();
		tween.running = true;
		tween.kind = kind;
		tween.value = value;
		tween.duration = time;
		tween.ignoreTimeScale = ignoreTimeScale;
		tween.fromRotation = target.transform.rotation;
	}

	// A shake stops where it started.
	void Halt()
	{
		if (running && kind == Kind.Shake)
			transform.position -= offset;
		offset = Vector3.zero;
		running = false;
		Destroy(this);
	}

	void Update()
	{
		if (!running) {
			Destroy(this);
			return;
		}
		elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
		if (kind == Kind.Rotate) {
			transform.rotation = t < 1f ? Quaternion.Slerp(fromRotation, Quaternion.Euler(value), t) : Quaternion.Euler(value);
		} else {
			float left = 1f - t;
			Vector3 shake = new Vector3(UnityEngine.Random.Range(-value.x, value.x), UnityEngine.Random.Range(-value.y, value.y), UnityEngine.Random.Range(-value.z, value.z)) * left;
			transform.position += shake - offset;
			offset = shake;
		}
		if (t >= 1f)
			Halt();
	}
}
