// Stand-in for the iTween tweening plugin: each call adds a component that moves or scales its object along an ease curve, then removes itself.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInOutBack, easeOutExpo, easeInBack, spring }

	enum eKind { MoveTo, MoveAdd, ScaleTo }

	static readonly List<iTween> s_live = new List<iTween>();

	eKind m_kind;
	EaseType m_ease;
	float m_time, m_delay, m_elapsed;
	float?[] m_values;      // x, y, z as given; null axes stay
	float[] m_from, m_to;   // set when the delay has run out
	bool m_done;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, eKind.MoveTo); }
	public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, args, eKind.MoveAdd); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, eKind.MoveAdd); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, eKind.ScaleTo); }

	static void Launch(GameObject target, Hashtable args, eKind kind)
	{
		// A new tween replaces the one of its sort (move or scale) still running on the object.
		s_live.RemoveAll(o => o == null || o.m_done);
		foreach (iTween old in s_live)
			if (old.gameObject == target && (old.m_kind == eKind.ScaleTo) == (kind == eKind.ScaleTo))
			{
				old.m_done = true;
				Destroy(old);
			}

		iTween tween = target.AddComponent<iTween>();
		tween.m_kind = kind;
		tween.m_values = new float?[] { Arg(args, "x"), Arg(args, "y"), Arg(args, "z") };
		tween.m_time = Arg(args, "time") ?? 1f;
		tween.m_delay = Arg(args, "delay") ?? 0f;
		tween.m_ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
		s_live.Add(tween);
	}

	static float? Arg(Hashtable args, string key)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : (float?)null;
	}

	void Update()
	{
		if (m_done)
			return;
		m_elapsed += Time.deltaTime;
		if (m_elapsed < m_delay)
			return;

		Vector3 cur = m_kind == eKind.ScaleTo ? transform.localScale : transform.position;
		float[] v = { cur.x, cur.y, cur.z };
		if (m_from == null)
		{
			m_from = (float[])v.Clone();
			m_to = new float[3];
			for (int i = 0; i < 3; i++)
				m_to[i] = m_values[i] == null ? v[i] : m_values[i].Value + (m_kind == eKind.MoveAdd ? v[i] : 0f);
		}

		float t = m_time > 0f ? Mathf.Clamp01((m_elapsed - m_delay) / m_time) : 1f;
		float e = Ease(m_ease, t);
		for (int i = 0; i < 3; i++)
			if (m_values[i] != null)
				v[i] = t >= 1f ? m_to[i] : m_from[i] + (m_to[i] - m_from[i]) * e;

		if (m_kind == eKind.ScaleTo)
			transform.localScale = new Vector3(v[0], v[1], v[2]);
		else
			transform.position = new Vector3(v[0], v[1], v[2]);

		if (t >= 1f)
		{
			m_done = true;
			Destroy(this);
		}
	}

	// Fraction of the way along (0 at t = 0, 1 at t = 1; the back and spring curves overshoot on the way).
	static float Ease(EaseType ease, float t)
	{
		const float back = 1.70158f;
		switch (ease)
		{
			case EaseType.easeInBack:
				return t * t * ((back + 1f) * t - back);
			case EaseType.easeOutExpo:
				return t >= 1f ? 1f : 1f - MathF.Pow(2f, -10f * t);
			case EaseType.easeInOutBack:
				float s = back * 1.525f, u = t * 2f;
				if (u < 1f)
					return 0.5f * u * u * ((s + 1f) * u - s);
				u -= 2f;
				return 0.5f * (u * u * ((s + 1f) * u + s) + 2f);
			default: // spring: a damped swing about the end value that dies out at t = 1
				return 1f - (1f - t) * MathF.Exp(-4f * t) * MathF.Cos(3f * MathF.PI * t);
		}
	}

	void OnDestroy()
	{
		s_live.Remove(this);
	}
}
