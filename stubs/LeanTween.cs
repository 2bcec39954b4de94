// A small replacement for the LeanTween asset: each tween is a component on the object it moves,
// stepped by the frame loop, linear unless eased.
using System;
using UnityEngine;

/// <summary>
/// Unlike LeanTween, whose LTDescr is a plain class stepped by one shared updater, each tween here
/// is a component added to the moved object.
/// </summary>
public class LTDescr : MonoBehaviour
{
	internal Action<float> apply;
	internal float time;
	float elapsed;
	bool easeInQuad;

	public LTDescr setEaseInQuad()
	{
		easeInQuad = true;
		return this;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = Math.Min(elapsed / time, 1);
		apply(easeInQuad ? t * t : t);
		enabled = t < 1;
	}
}

public static class LeanTween
{
	public static LTDescr move(GameObject gameObject, Vector3 to, float time)
	{
		Vector3 from = gameObject.transform.position;
		return Tween(gameObject, time, t => gameObject.transform.position = from + t * (to - from));
	}

	public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
	{
		float from = gameObject.transform.localPosition.y;
		return Tween(gameObject, time, t =>
		{
			Vector3 at = gameObject.transform.localPosition;
			gameObject.transform.localPosition = new Vector3(at.x, from + t * (to - from), at.z);
		});
	}

	public static LTDescr rotateX(GameObject gameObject, float to, float time)
	{
		Vector3 from = gameObject.transform.localEulerAngles;
		return Tween(gameObject, time, t => gameObject.transform.localEulerAngles = new Vector3(from.x + t * (to - from.x), from.y, from.z));
	}

	static LTDescr Tween(GameObject gameObject, float time, Action<float> apply)
	{
		LTDescr tween = gameObject.AddComponent<LTDescr>();
		tween.time = time;
		tween.apply = apply;
		return tween;
	}
}
