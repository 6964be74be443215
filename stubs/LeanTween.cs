// Stand-in for the LeanTween plug-in: the calls that src/ makes, tweening for real over the engine's
// scaled time. Values reach their end exactly; eases are all linear.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class LTDescr
{
	static int lastId;
	public int id = ++lastId;
	internal GameObject target;
	internal float time, delay, passed;
	internal int legs = 1;
	internal bool pingPong, started, backwards, hasFrom;
	internal Vector3 from, to, mask;
	internal Func<Vector3> get;
	internal Action<Vector3> set;
	Action onStart, onComplete;

	public LTDescr setFrom(Vector3 value) { from = value; hasFrom = true; return this; }
	public LTDescr setFrom(float value) { return setFrom(new Vector3(value, value, value)); }
	public LTDescr setDelay(float value) { delay = value; return this; }
	public LTDescr setOnStart(Action action) { onStart = action; return this; }
	public LTDescr setOnComplete(Action action) { onComplete = action; return this; }
	public LTDescr setLoopPingPong() { return setLoopPingPong(-1); }
	// Each loop goes out and back; -1 loops for ever.
	public LTDescr setLoopPingPong(int loops) { pingPong = true; legs = loops < 0 ? -1 : loops * 2; return this; }
	public LTDescr setRepeat(int repeat) { legs = repeat; return this; }
	public LTDescr setLoopOnce() { legs = 1; return this; }
	/// <summary>
	/// These ease setters return the tween unchanged, so a pop such as the next button's
	/// ease-out-back stays between its from and to values. In LeanTween it would overshoot them.
	/// </summary>
	public LTDescr setEaseInBack() { return this; }
	public LTDescr setEaseOutBack() { return this; }
	public LTDescr setEaseOutBounce() { return this; }
	public LTDescr setEaseOutExpo() { return this; }

	internal void Update(float dt)
	{
		if (!ReferenceEquals(target, null) && !target)
		{
			LeanTween.tweens.Remove(this);
			return;
		}
		if (delay > 0)
		{
			delay -= dt;
			if (delay > 0) return;
			dt = -delay;
		}
		if (!started)
		{
			started = true;
			if (!hasFrom && get != null) from = get();
			if (onStart != null) onStart();
		}
		passed += dt;
		Apply(passed / time);
		if (passed < time)
		{
			return;
		}
		passed = 0;
		backwards = pingPong && !backwards;
		if (legs > 0 && --legs == 0)
		{
			LeanTween.tweens.Remove(this);
			if (onComplete != null) onComplete();
		}
	}

	void Apply(float ratio)
	{
		if (set == null)
		{
			return;
		}
		Vector3 a = backwards ? to : from, b = backwards ? from : to, now = get();
		set(new Vector3(mask.x == 0 ? now.x : Mathf.Lerp(a.x, b.x, ratio), mask.y == 0 ? now.y : Mathf.Lerp(a.y, b.y, ratio), mask.z == 0 ? now.z : Mathf.Lerp(a.z, b.z, ratio)));
	}
}

public class LTSeq
{
	public float totalDelay;

	public LTSeq append(float delay) { totalDelay += delay; return this; }
	public LTSeq append(Action callback) { LeanTween.delayedCall(totalDelay, callback); return this; }

	public LTSeq append(LTDescr tween)
	{
		tween.delay += totalDelay;
		totalDelay = tween.delay + tween.time;
		return this;
	}
}

public static class LeanTween
{
	internal static List<LTDescr> tweens = new List<LTDescr>();

	internal static LTDescr Add(GameObject target, Func<Vector3> get, Action<Vector3> set, Vector3 to, Vector3 mask, float time)
	{
		LTDescr d = new LTDescr { target = target, get = get, set = set, to = to, mask = mask, time = time };
		tweens.Add(d);
		return d;
	}

	internal static void Update(float dt)
	{
		foreach (LTDescr d in tweens.ToList().Where(d => tweens.Contains(d)))
		{
			Engine.Guard(() => d.Update(dt));
		}
	}

	static LTDescr Local(GameObject g, Vector3 to, Vector3 mask, float time) { return Add(g, () => g.transform.localPosition, v => g.transform.localPosition = v, to, mask, time); }
	static LTDescr Scale(GameObject g, Vector3 to, Vector3 mask, float time) { return Add(g, () => g.transform.localScale, v => g.transform.localScale = v, to, mask, time); }
	static LTDescr Rotate(GameObject g, Vector3 to, Vector3 mask, float time) { return Add(g, () => g.transform.localEulerAngles, v => g.transform.localEulerAngles = v, to, mask, time); }

	public static LTDescr move(GameObject g, Vector3 to, float time) { return Add(g, () => g.transform.position, v => g.transform.position = v, to, Vector3.one, time); }
	public static LTDescr moveLocal(GameObject g, Vector3 to, float time) { return Local(g, to, Vector3.one, time); }
	public static LTDescr moveLocalX(GameObject g, float x, float time) { return Local(g, new Vector3(x, 0, 0), new Vector3(1, 0, 0), time); }
	public static LTDescr moveLocalY(GameObject g, float y, float time) { return Local(g, new Vector3(0, y, 0), new Vector3(0, 1, 0), time); }
	public static LTDescr scale(GameObject g, Vector3 to, float time) { return Scale(g, to, Vector3.one, time); }
	public static LTDescr scaleY(GameObject g, float y, float time) { return Scale(g, new Vector3(0, y, 0), new Vector3(0, 1, 0), time); }
	public static LTDescr rotateX(GameObject g, float angle, float time) { return Rotate(g, new Vector3(angle, 0, 0), new Vector3(1, 0, 0), time); }
	public static LTDescr rotateZ(GameObject g, float angle, float time) { return Rotate(g, new Vector3(0, 0, angle), new Vector3(0, 0, 1), time); }

	// The alpha of the object's Image colour.
	public static LTDescr alpha(RectTransform rt, float to, float time)
	{
		Image i = rt.GetComponent<Image>();
		return Add(rt.gameObject, () => new Vector3(i ? i.color.a : 0, 0, 0), v => { if (i) i.color = new Color(i.color.r, i.color.g, i.color.b, v.x); }, new Vector3(to, 0, 0), new Vector3(1, 0, 0), time);
	}

	// Shows the sprites in turn on the object's Image, ten a second.
	public static LTDescr play(RectTransform rt, Sprite[] sprites)
	{
		Image i = rt.GetComponent<Image>();
		return Add(rt.gameObject, () => Vector3.zero, v => i.sprite = sprites[Mathf.Min((int)v.x, sprites.Length - 1)], new Vector3(sprites.Length, 0, 0), new Vector3(1, 0, 0), sprites.Length / 10f);
	}

	public static LTDescr delayedCall(float delay, Action callback) { return delayedCall(null, delay, callback); }
	public static LTDescr delayedCall(GameObject g, float delay, Action callback) { return Add(g, null, null, Vector3.zero, Vector3.zero, delay).setOnComplete(callback); }

	public static void cancel(GameObject g) { tweens.RemoveAll(d => ReferenceEquals(d.target, g)); }
	public static void cancel(RectTransform rt) { cancel(rt.gameObject); }

	public static LTSeq sequence(bool initSequence = true) { return new LTSeq(); }
}
