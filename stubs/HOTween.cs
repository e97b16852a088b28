// Stand-in for the HOTween tweening library (Holoville.HOTween): linear tweens of Vector3, Color and float members, advanced by Engine.frame.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
	/// <summary>
	/// Only the two curves named here exist in this stub, while HOTween's EaseType has many more.
	/// </summary>
	public enum EaseType { EaseOutBack, EaseOutSine }

	public class TweenParms
	{
		internal List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
		internal float delay;
		internal Action onStart;
		internal Action onComplete;

		public TweenParms Prop(string name, object endValue)
		{
			props.Add(new KeyValuePair<string, object>(name, endValue));
			return this;
		}

		// Every tween here is linear.
		public TweenParms Ease(EaseType ease)
		{
			return this;
		}

		public TweenParms Delay(float delay)
		{
			this.delay = delay;
			return this;
		}

		public TweenParms OnStart(Action onStart)
		{
			this.onStart = onStart;
			return this;
		}

		public TweenParms OnComplete(Action onComplete)
		{
			this.onComplete = onComplete;
			return this;
		}
	}

	public class Tweener
	{
		internal class Prop
		{
			public string name;
			public PropertyInfo pi;
			public FieldInfo fi;
			public object from, to;

			public Type type { get { return pi != null ? pi.PropertyType : fi.FieldType; } }
			public object get(object target) { return pi != null ? pi.GetValue(target) : fi.GetValue(target); }
			public void set(object target, object v) { if (pi != null) pi.SetValue(target, v); else fi.SetValue(target, v); }
		}

		internal object target;
		internal float duration, delay, elapsed;
		internal List<Prop> props = new List<Prop>();
		internal Action onStart, onComplete;
		internal bool started;
		internal int createdFrame;
	}

	public static class HOTween
	{
		private static List<Tweener> tweens = new List<Tweener>();

		public static Tweener To(object target, float duration, TweenParms p)
		{
			Tweener tw = new Tweener();
			tw.target = target;
			tw.duration = duration;
			tw.delay = p.delay;
			tw.onStart = p.onStart;
			tw.onComplete = p.onComplete;
			tw.createdFrame = Engine.frameCount;
			foreach (KeyValuePair<string, object> kv in p.props)
			{
				Tweener.Prop prop = member(target.GetType(), kv.Key);
				if (prop == null)
				{
					Debug.Log("HOTween: " + target.GetType().Name + " has no property or field '" + kv.Key + "'");
					continue;
				}
				prop.to = convert(kv.Value, prop.type);
				// A new tween of the same target and property replaces the running one.
				foreach (Tweener old in tweens)
					if (ReferenceEquals(old.target, target)) old.props.RemoveAll(o => o.name == kv.Key);
				tw.props.Add(prop);
			}
			tweens.RemoveAll(t => t.props.Count == 0);
			tweens.Add(tw);
			return tw;
		}

		internal static void step(float dt)
		{
			foreach (Tweener tw in tweens.ToArray())
			{
				if (!tweens.Contains(tw) || tw.createdFrame == Engine.frameCount) continue;
				UnityEngine.Object uo = tw.target as UnityEngine.Object;
				if ((object)uo != null && uo == null)
				{
					tweens.Remove(tw);
					continue;
				}
				tw.elapsed += dt;
				if (tw.elapsed < tw.delay - 1e-4f) continue;
				if (!tw.started)
				{
					tw.started = true;
					foreach (Tweener.Prop p in tw.props) p.from = p.get(tw.target);
					if (tw.onStart != null) tw.onStart();
					if (!tweens.Contains(tw)) continue;
				}
				float t = tw.duration <= 0 ? 1 : (tw.elapsed - tw.delay) / tw.duration;
				if (t > 1 - 1e-4f) t = 1;
				foreach (Tweener.Prop p in tw.props) p.set(tw.target, lerp(p.from, p.to, t));
				if (t >= 1)
				{
					tweens.Remove(tw);
					if (tw.onComplete != null) tw.onComplete();
				}
			}
		}

		internal static void clear()
		{
			tweens.Clear();
		}

		private static Tweener.Prop member(Type type, string name)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; t != null; t = t.BaseType)
			{
				PropertyInfo pi = t.GetProperty(name, flags);
				if (pi != null && pi.CanRead && pi.CanWrite) return new Tweener.Prop { name = name, pi = pi };
				FieldInfo fi = t.GetField(name, flags);
				if (fi != null) return new Tweener.Prop { name = name, fi = fi };
			}
			return null;
		}

		private static object convert(object v, Type type)
		{
			if (type == typeof(float) && !(v is float)) return Convert.ToSingle(v);
			return v;
		}

		private static object lerp(object a, object b, float t)
		{
			if (b is float)
			{
				float fa = (float)a, fb = (float)b;
				return fa + (fb - fa) * t;
			}
			if (b is Vector3)
			{
				Vector3 va = (Vector3)a, vb = (Vector3)b;
				return va + (vb - va) * t;
			}
			if (b is Color)
			{
				Color ca = (Color)a, cb = (Color)b;
				return new Color(ca.r + (cb.r - ca.r) * t, ca.g + (cb.g - ca.g) * t, ca.b + (cb.b - ca.b) * t, ca.a + (cb.a - ca.a) * t);
			}
			// A value of any other type, such as an int or a Vector2, keeps its start value and
			// jumps to the end value on the last step in this stub, while HOTween interpolates
			// those types too.
			return t >= 1 ? b : a;
		}
	}
}
