// Stand-in for the iTween tweening library and its extension methods: a tween is a component on
// the object that moves, turns or scales it from where it is to the end value over "time" (after
// "delay"), then sends "oncomplete" (with "oncompleteparams") to "oncompletetarget" or to the object
// itself. A looping tween runs until it is stopped. Easing curves are not modelled.
using System;
using System.Collections;
using UnityEngine;

public enum EaseType { linear, spring, easeInOutBounce }
public enum LoopType { none, loop, pingPong }

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, spring, easeInQuad, easeInOutExpo, easeInBack, easeInOutBounce }
	public enum LoopType { none, loop, pingPong }

	enum Kind { Move, Rotate, Scale, Punch }

	[NonSerialized] Kind m_kind;
	[NonSerialized] Hashtable m_args;
	[NonSerialized] bool m_from;
	[NonSerialized] bool m_add;
	[NonSerialized] bool m_running;
	[NonSerialized] float m_elapsed;
	[NonSerialized] Vector3 m_start;
	[NonSerialized] Vector3 m_end;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i].ToString().ToLowerInvariant()] = args[i + 1];
		return table;
	}

	static void Launch(GameObject target, Kind kind, Hashtable args, bool from, bool add)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.m_kind = kind;
		tween.m_args = args;
		tween.m_from = from;
		tween.m_add = add;
		if (Number(args, "delay", 0f) <= 0f) tween.Begin();
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args, false, false); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, Kind.Move, args, true, false); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args, false, false); }
	public static void RotateFrom(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args, true, false); }
	public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args, false, true); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args, false, false); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args, true, false); }

	/// <summary>
	/// The scale is held at its start for the whole time in this stub, whereas iTween shakes the
	/// scale by amount and then settles back.
	/// </summary>
	public static void PunchScale(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Kind.Punch, Hash("amount", amount, "time", time), false, false);
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponentsInChildren<iTween>())
			if (tween.gameObject == target)
			{
				tween.m_running = false;
				tween.enabled = false;
				Destroy(tween);
			}
	}

	/// <summary>
	/// Both fades do nothing here, while iTween adds a full-screen fade texture and animates its
	/// alpha.
	/// </summary>
	public static void CameraFadeAdd() { }
	public static void CameraFadeTo(float amount, float time) { }

	static float Number(Hashtable args, string key, float fallback)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	bool Local { get { return m_args.ContainsKey("islocal") && (bool)m_args["islocal"]; } }

	Vector3 Current
	{
		get
		{
			if (m_kind == Kind.Move) return Local ? transform.localPosition : transform.position;
			if (m_kind == Kind.Rotate) return (Local ? transform.localRotation : transform.rotation).eulerAngles;
			return transform.localScale;
		}
		set
		{
			if (m_kind == Kind.Move) { if (Local) transform.localPosition = value; else transform.position = value; }
			else if (m_kind == Kind.Rotate)
			{
				Quaternion q = Quaternion.Euler(value.x, value.y, value.z);
				if (Local) transform.localRotation = q; else transform.rotation = q;
			}
			else transform.localScale = value;
		}
	}

	void Begin()
	{
		m_running = true;
		m_start = Current;
		if (m_kind == Kind.Punch) { m_end = m_start; return; }
		Vector3 end = m_add ? Vector3.zero : m_start;
		object whole = m_kind == Kind.Move ? (m_args.ContainsKey("position") ? m_args["position"] : null) : (m_kind == Kind.Scale && m_args.ContainsKey("scale") ? m_args["scale"] : null);
		if (m_kind == Kind.Move && m_args.ContainsKey("path")) { Vector3[] path = (Vector3[])m_args["path"]; m_start = path[0]; whole = path[path.Length - 1]; }
		if (whole is Vector3) end = (Vector3)whole;
		else if (whole is Transform) end = ((Transform)whole).position;
		end.x = Number(m_args, "x", end.x);
		end.y = Number(m_args, "y", end.y);
		end.z = Number(m_args, "z", end.z);
		if (m_add) end = m_start + end;
		m_end = end;
		if (m_from) { m_end = m_start; m_start = end; Current = m_start; }
	}

	void Update()
	{
		float delay = Number(m_args, "delay", 0f), time = Number(m_args, "time", 1f);
		m_elapsed += Time.deltaTime;
		if (!m_running)
		{
			if (m_elapsed < delay) return;
			Begin();
		}
		float t = time <= 0f ? 1f : (m_elapsed - delay) / time;
		string loop = m_args.ContainsKey("looptype") ? m_args["looptype"].ToString() : "none";
		if (t < 1f || loop != "none")
		{
			float f = t % 2f;
			if (loop == "pingPong" && f > 1f) f = 2f - f;
			else f = f % 1f;
			Current = m_kind == Kind.Punch ? m_start : m_start + (m_end - m_start) * f;
			return;
		}
		Current = m_end;
		m_running = false;
		enabled = false;
		Destroy(this);
		if (!m_args.ContainsKey("oncomplete")) return;
		GameObject target = m_args.ContainsKey("oncompletetarget") ? (GameObject)m_args["oncompletetarget"] : gameObject;
		target.SendMessage(m_args["oncomplete"].ToString(), m_args.ContainsKey("oncompleteparams") ? m_args["oncompleteparams"] : null, SendMessageOptions.DontRequireReceiver);
	}
}

public static class iTweenExtensions
{
	public static void MoveTo(this GameObject go, Vector3 position, float time, float delay, EaseType easeType)
	{
		iTween.MoveTo(go, iTween.Hash("position", position, "time", time, "delay", delay));
	}

	public static void MoveTo(this GameObject go, Vector3 position, float time, float delay, EaseType easeType, LoopType loopType)
	{
		iTween.MoveTo(go, iTween.Hash("position", position, "time", time, "delay", delay, "looptype", loopType));
	}

	public static void ScaleTo(this GameObject go, Vector3 scale, float time, float delay, EaseType easeType, LoopType loopType)
	{
		iTween.ScaleTo(go, iTween.Hash("scale", scale, "time", time, "delay", delay, "looptype", loopType));
	}
}
