// Stand-in for the iTween plug-in: Hash, MoveTo, ScaleTo, RotateTo and Stop with the keys that src/
// passes, handing on to the LeanTween stand-in. oncomplete is a SendMessage to oncompletetarget.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
	public enum EaseType { linear, easeOutBack, easeInBack, easeOutElastic }

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		if (args["islocal"] is true) Tween(target, args, () => t.localPosition, v => t.localPosition = v);
		else Tween(target, args, () => t.position, v => t.position = v);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		Tween(target, args, () => t.localScale, v => t.localScale = v);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		Tween(target, args, () => t.localEulerAngles, v => t.localEulerAngles = v);
	}

	public static void Stop(GameObject target)
	{
		LeanTween.cancel(target);
	}

	static void Tween(GameObject target, Hashtable args, Func<Vector3> get, Action<Vector3> set)
	{
		bool whole = args["scale"] is Vector3;
		Vector3 to = whole ? (Vector3)args["scale"] : new Vector3(Value(args, "x"), Value(args, "y"), Value(args, "z"));
		Vector3 mask = whole ? Vector3.one : new Vector3(args.ContainsKey("x") ? 1 : 0, args.ContainsKey("y") ? 1 : 0, args.ContainsKey("z") ? 1 : 0);
		// Easing keys are ignored and a missing time gives 0, where iTween's default time is one
		// second.
		LTDescr d = LeanTween.Add(target, get, set, to, mask, Value(args, "time")).setDelay(Value(args, "delay"));
		if (args["oncomplete"] is string method)
		{
			GameObject receiver = args["oncompletetarget"] as GameObject ?? target;
			d.setOnComplete(() => receiver.SendMessage(method));
		}
	}

	static float Value(Hashtable args, string key)
	{
		return args[key] == null ? 0 : Convert.ToSingle(args[key]);
	}
}
