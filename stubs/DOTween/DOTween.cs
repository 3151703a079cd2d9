// Stands in for DOTween (DG.Tweening): the shortcuts, Tween/Sequence settings and DOTween statics the game
// calls. Tweens move their value over the game clock (Time.deltaTime, once a frame on EngineLoop.OnFrame),
// eased out (quad) as DOTween does by default, and call OnComplete at their end.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T> ();
	public delegate void DOSetter<in T> (T pNewValue);
}

namespace DG.Tweening
{
	public delegate void TweenCallback ();
	public enum LoopType { Restart, Yoyo, Incremental }
	public enum LogBehaviour { Default, Verbose, ErrorsOnly }

	public abstract class Tween
	{
		internal object target;
		internal float duration;
		internal int loops = 1;
		internal LoopType loopType;
		internal bool relative, started;
		internal TweenCallback onComplete;
		internal Sequence parent;
		float elapsed;

		internal float Full { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

		public float Duration (bool includeLoops = true) { return includeLoops ? Full : duration; }

		internal virtual void Startup () { }
		internal abstract void Apply (float position);

		/// <summary>Shows the tween at a time position counted over all its loops.</summary>
		internal void Render (float pos)
		{
			if (!started) { started = true; Startup(); }
			if (duration <= 0f) { Apply(0f); return; }
			int k = (int)(pos / duration);
			float local = pos - k * duration;
			if (loops >= 0 && k >= loops) { k = loops - 1; local = duration; }
			// Incremental is handled like Restart here: each loop starts again from the start
			// value. DOTween's Incremental loops instead carry on from the previous end by the
			// same difference. Yoyo plays every odd loop backward. For example, with duration 1,
			// pos 1.25 gives k 1 and local 0.75.
			if (loopType == LoopType.Yoyo && k % 2 == 1) local = duration - local;
			Apply(local);
		}

		/// <summary>Moves the tween on by dt; true when it has reached its end.</summary>
		internal bool Step (float dt)
		{
			elapsed = Math.Min(elapsed + dt, Full);
			Render(elapsed);
			return elapsed >= Full;
		}
	}

	/// <summary>Moves one value (held as a Vector3; single axes use x) from its start to its end.</summary>
	public class Tweener : Tween
	{
		internal DOGetter<Vector3> getter;
		internal DOSetter<Vector3> setter;
		internal Vector3 startValue, endValue;
		internal bool snapping, linear, isFrom;
		internal Func<Vector3, Vector3, float, Vector3> curve;

		internal Tweener (object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
		{
			this.target = target; this.getter = getter; this.setter = setter; this.endValue = endValue; this.duration = duration;
			DOTween.Add(this);
		}

		internal override void Startup ()
		{
			startValue = getter();
			if (relative) endValue += startValue;
			if (isFrom) { Vector3 v = startValue; startValue = endValue; endValue = v; setter(startValue); }
		}

		internal override void Apply (float position)
		{
			float p = duration <= 0f ? 1f : position / duration;
			if (!linear) p = p * (2f - p);
			Vector3 v = curve != null ? curve(startValue, endValue, p) : startValue + (endValue - startValue) * p;
			if (snapping) v = new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z));
			setter(v);
		}
	}

	/// <summary>Tweens placed on a timeline and played as one.</summary>
	public sealed class Sequence : Tween
	{
		readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
		float lastInsert;

		internal Sequence () { DOTween.Add(this); }

		public Sequence Append (Tween t) { return Insert(duration, t); }
		public Sequence Join (Tween t) { return Insert(lastInsert, t); }

		public Sequence Insert (float atPosition, Tween t)
		{
			DOTween.Remove(t);
			t.parent = this;
			items.Add(new KeyValuePair<float, Tween>(atPosition, t));
			lastInsert = atPosition;
			duration = Math.Max(duration, atPosition + t.Full);
			return this;
		}

		internal override void Apply (float position)
		{
			foreach (KeyValuePair<float, Tween> i in items)
				if (position >= i.Key || i.Value.started) i.Value.Render(Mathf.Clamp(position - i.Key, 0f, i.Value.Full));
		}
	}

	public static class DOTween
	{
		static readonly List<Tween> active = new List<Tween>();
		static bool hooked;

		/// <summary>
		/// All three arguments are ignored in this stub. Safe mode is therefore always on, and
		/// recycling and log settings have no effect. DOTween itself applies these arguments.
		/// </summary>
		public static void Init (bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null) { Hook(); }

		static void Hook ()
		{
			if (hooked) return;
			hooked = true;
			EngineLoop.OnFrame += Update;
			EngineLoop.OnReset += active.Clear;
		}

		internal static void Add (Tween t) { Hook(); active.Add(t); }
		internal static void Remove (Tween t) { active.Remove(t); }

		static bool Gone (object target) { return target is UnityEngine.Object o && o == null; }

		static void Update ()
		{
			foreach (Tween t in active.ToArray())
			{
				if (!active.Contains(t)) continue;
				// Safe mode: a tween whose target was destroyed is dropped.
				if (Gone(t.target)) { active.Remove(t); continue; }
				if (t.Step(Time.deltaTime)) Finish(t);
			}
		}

		static void Finish (Tween t)
		{
			active.Remove(t);
			if (t.onComplete != null) t.onComplete();
		}

		public static Sequence Sequence () { return new Sequence(); }

		public static Tweener To (DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
		{
			return new Tweener(null, getter, setter, endValue, duration);
		}

		/// <summary>Kills the tweens of a target, first sending them to their end when complete is true.</summary>
		public static int Kill (object targetOrId, bool complete = false)
		{
			int n = 0;
			foreach (Tween t in active.ToArray())
			{
				if (!ReferenceEquals(t.target, targetOrId)) continue;
				n++;
				if (complete && t.loops >= 0) { t.Step(t.Full); Finish(t); }
				else active.Remove(t);
			}
			return n;
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetRelative<T> (this T t) where T : Tween { t.relative = true; return t; }
		public static T SetLoops<T> (this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
		public static T OnComplete<T> (this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

		/// <summary>Plays from the given value to the current one: the target jumps to the given value now.</summary>
		public static T From<T> (this T t) where T : Tweener { t.isFrom = true; t.started = true; t.Startup(); return t; }
	}

	public static class ShortcutExtensions
	{
		static Tweener Axis (Transform target, DOGetter<float> get, Action<float> set, float endValue, float duration, bool snapping)
		{
			return new Tweener(target, () => new Vector3(get(), 0f, 0f), v => set(v.x), new Vector3(endValue, 0f, 0f), duration) { snapping = snapping };
		}

		public static Tweener DOMove (this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return new Tweener(target, () => target.position, v => target.position = v, endValue, duration) { snapping = snapping };
		}
		public static Tweener DOMoveX (this Transform target, float endValue, float duration, bool snapping = false) { return Axis(target, () => target.position.x, x => target.position = new Vector3(x, target.position.y, target.position.z), endValue, duration, snapping); }
		public static Tweener DOMoveY (this Transform target, float endValue, float duration, bool snapping = false) { return Axis(target, () => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration, snapping); }
		public static Tweener DOScaleY (this Transform target, float endValue, float duration) { return Axis(target, () => target.localScale.y, y => target.localScale = new Vector3(target.localScale.x, y, target.localScale.z), endValue, duration, false); }

		public static Tweener DOLocalMove (this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return new Tweener(target, () => target.localPosition, v => target.localPosition = v, endValue, duration) { snapping = snapping };
		}

		public static Tweener DORotate (this Transform target, Vector3 endValue, float duration)
		{
			// Each Euler angle moves in a straight line from eulerAngles (0 to 360) to its end
			// value. So 350 to 10 turns back through 340 degrees, whereas DOTween's default fast
			// rotate mode takes the 20-degree way.
			return new Tweener(target, () => target.eulerAngles, v => target.rotation = Quaternion.Euler(v), endValue, duration);
		}

		/// <summary>Moves to endValue at an even pace while hopping numJumps times, each peaking jumpPower above the line.</summary>
		public static Sequence DOJump (this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
		{
			Tweener hop = new Tweener(target, () => target.position, v => target.position = v, endValue, duration) { snapping = snapping, linear = true };
			hop.curve = (a, b, p) =>
			{
				float f = p * Math.Max(numJumps, 1) % 1f;
				if (p >= 1f) f = 0f;
				return a + (b - a) * p + new Vector3(0f, jumpPower * 4f * f * (1f - f), 0f);
			};
			Sequence s = DOTween.Sequence().Append(hop);
			s.target = target;
			return s;
		}

		public static int DOKill (this Component target, bool complete = false) { return DOTween.Kill(target, complete); }
	}
}
