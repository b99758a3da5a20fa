// Stand-in for DOTween (not the real library): Tween, Tweener and Sequence, with real interpolation over time.
//
// A tween's timeline: first its delay, then `loops` cycles of Duration() each (-1 loops: forever). The value a
// tweener applies at position p of a cycle is Lerp(start, end, Ease(p / duration)); in a Yoyo loop's odd cycles p
// runs backwards. Start values are read when the tween starts, after its delay (From and ChangeStartValue set the
// target at once instead, as DOTween does).
using System;
using System.Collections.Generic;
using DG.Tweening.Core;

namespace DG.Tweening
{
	public abstract class Tween
	{
		// The object the tween animates (the Transform, Graphic, Rigidbody... of a shortcut), or null (DOTween.To).
		public object target;

		internal bool active = true;
		internal bool isSequenced;
		internal float delay;
		internal bool delayComplete;
		float m_DelayElapsed;
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal Ease easeType;
		internal bool isRelative;
		internal UpdateType updateType = UpdateType.Normal;
		internal bool isIndependentUpdate;
		internal TweenCallback onStart, onComplete;
		internal bool startupDone, startFired, completeFired;
		// Time played since the delay ended, over all loops (0 .. Duration() * loops).
		internal float elapsed;

		internal Tween() { }

		// Length of one loop cycle.
		internal abstract float LoopDuration { get; }
		// Reads start values; false if that failed and the tween was killed.
		internal abstract bool Startup();
		// Sets the animated value(s) for position `pos` (0 .. LoopDuration) of a cycle.
		internal abstract void ApplyPosition(float pos);
		// A Restart loop begins again: go back to position 0.
		internal virtual void OnLoopRewind() { }
		internal virtual void OnRelativeChanged() { }

		internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : LoopDuration * loops; } }

		internal bool TargetDestroyed()
		{
			return target is UnityEngine.Object o && o == null;
		}

		internal virtual void KillInternal() { active = false; }

		internal bool DoStartup()
		{
			if (startupDone) return true;
			startupDone = true;
			if (Startup()) return true;
			KillInternal();
			return false;
		}

		// One step of a top-level tween, dt seconds (scaled or unscaled as the tween asks).
		internal void Step(float dt)
		{
			if (!active) return;
			if (TargetDestroyed()) { KillInternal(); return; }
			if (!delayComplete)
			{
				m_DelayElapsed += dt;
				if (m_DelayElapsed < delay) return;
				dt = m_DelayElapsed - delay;
				delayComplete = true;
			}
			if (!DoStartup()) return;
			if (!startFired)
			{
				startFired = true;
				TweenManager.Callback(onStart);
				if (!active) return;
			}
			float total = FullDuration;
			float to = elapsed + dt;
			if (to > total) to = total;
			GotoElapsed(to);
			if (!active) return;
			if (loops >= 0 && to >= total && !completeFired)
			{
				completeFired = true;
				TweenManager.Callback(onComplete);
				KillInternal();
			}
		}

		// Completes the tween at once (Kill(true)): jumps to its end and fires OnComplete. No effect on infinite loops.
		internal void Complete()
		{
			if (!active || loops < 0 || completeFired) return;
			if (!DoStartup()) return;
			delayComplete = true;
			startFired = true;
			GotoElapsed(FullDuration);
			if (!active) return;
			completeFired = true;
			KillInternal();
			TweenManager.Callback(onComplete);
		}

		int LoopIndex(float e, float d)
		{
			if (loops >= 0 && e >= d * loops) return loops - 1;
			return Math.Max(0, (int)Math.Floor(e / d));
		}

		bool Backwards(int loop) { return loopType == LoopType.Yoyo && (loop & 1) == 1; }

		float PositionAt(float e, float d)
		{
			int l = LoopIndex(e, d);
			float local = e - l * d;
			if (local < 0) local = 0; else if (local > d) local = d;
			return Backwards(l) ? d - local : local;
		}

		// Moves the timeline to `to` (0 .. FullDuration), finishing and restarting loop cycles on the way.
		internal void GotoElapsed(float to)
		{
			float d = LoopDuration;
			if (d <= 0)
			{
				ApplyPosition(0);
				elapsed = to;
				return;
			}
			int fromLoop = LoopIndex(elapsed, d), toLoop = LoopIndex(to, d);
			if (toLoop > fromLoop)
			{
				ApplyPosition(Backwards(fromLoop) ? 0 : d);
				if (!active) return;
				for (int l = Math.Max(fromLoop + 1, toLoop - 2); l <= toLoop; l++)
				{
					if (loopType == LoopType.Restart) OnLoopRewind();
					if (!active) return;
					if (l < toLoop) ApplyPosition(Backwards(l) ? 0 : d);
					if (!active) return;
				}
			}
			ApplyPosition(PositionAt(to, d));
			elapsed = to;
			// Keeps endless tweens' clocks small; an even number of cycles keeps the Yoyo direction.
			if (loops < 0 && elapsed > 8 * d) elapsed -= 2 * d * (float)Math.Floor(elapsed / (2 * d) - 1);
		}

		// A nested tween of a Sequence is moved to time t of its own timeline (its delay already counted by the Sequence).
		internal void SequenceGoto(float t, bool forward)
		{
			if (!active || TargetDestroyed()) return;
			if (!startupDone)
			{
				if (!forward) return;
				if (!DoStartup()) return;
			}
			if (forward && !startFired)
			{
				startFired = true;
				TweenManager.Callback(onStart);
			}
			float full = FullDuration;
			if (t > full) t = full;
			if (t < 0) t = 0;
			GotoElapsed(t);
			if (t >= full)
			{
				if (forward && !completeFired)
				{
					completeFired = true;
					TweenManager.Callback(onComplete);
				}
			}
			else completeFired = false;
		}
	}

	public abstract class Tweener : Tween
	{
		internal Tweener() { }

		// Sets a new start value (and duration, if > 0), rewinds the tween and puts the target at the start value.
		public abstract Tweener ChangeStartValue(object newStartValue, float newDuration = -1);

		// From(): the target goes at once to the given value (current + given if relative) and tweens back to where it was.
		internal abstract void SetFrom(bool relative);
	}

	public sealed class Sequence : Tween
	{
		sealed class Entry
		{
			public Tween tween;
			public float start;
			public float End { get { return start + tween.FullDuration; } }
		}

		readonly List<Entry> m_Entries = new List<Entry>();
		float m_LastInsert;
		float m_LastPos;

		internal Sequence() { easeType = Ease.Linear; }

		internal override float LoopDuration
		{
			get
			{
				float d = 0;
				foreach (Entry e in m_Entries) d = Math.Max(d, e.End);
				return d;
			}
		}

		internal void Add(Tween t, float at)
		{
			if (t == null || !active || !t.active || t.isSequenced || t == this || startupDone) return;
			TweenManager.Sequenced(t);
			at += t.delay;
			t.delay = 0;
			t.delayComplete = true;
			if (t.loops < 0) { t.loops = 1; t.loopType = LoopType.Restart; }
			m_LastInsert = at;
			var entry = new Entry { tween = t, start = at };
			int i = m_Entries.Count;
			while (i > 0 && m_Entries[i - 1].start > at) i--;
			m_Entries.Insert(i, entry);
		}

		internal float EndTime { get { return LoopDuration; } }
		internal float LastInsertTime { get { return m_LastInsert; } }

		internal override bool Startup() { return true; }

		internal override void ApplyPosition(float pos)
		{
			float d = LoopDuration;
			if (easeType != Ease.Linear && d > 0) pos = d * EaseCurve.Evaluate(easeType, pos / d);
			float prev = m_LastPos;
			m_LastPos = pos;
			if (pos >= prev)
			{
				foreach (Entry e in m_Entries.ToArray())
				{
					if (!active) return;
					if (e.start <= pos && e.End >= prev) e.tween.SequenceGoto(pos - e.start, true);
				}
			}
			else
			{
				Entry[] entries = m_Entries.ToArray();
				for (int i = entries.Length - 1; i >= 0; i--)
				{
					if (!active) return;
					Entry e = entries[i];
					if (e.start <= prev && e.End >= pos) e.tween.SequenceGoto(pos - e.start, false);
				}
			}
		}

		internal override void OnLoopRewind() { ApplyPosition(0); }

		internal override void KillInternal()
		{
			active = false;
			foreach (Entry e in m_Entries) e.tween.KillInternal();
		}
	}
}

namespace DG.Tweening.Core
{
	static class EaseCurve
	{
		internal static float Evaluate(Ease ease, float t)
		{
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.InQuad: return t * t;
				case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
				default: return -t * (t - 2);
			}
		}
	}

	// The arithmetic a tweener needs for one value type.
	abstract class ValueOps<T>
	{
		internal abstract T Add(T a, T b);
		internal abstract T Lerp(T a, T b, float t);
		internal abstract T Snap(T v);
		internal abstract bool TryConvert(object o, out T v);
	}

	// A tweener of one value type, read and written through a getter and a setter.
	sealed class TweenerCore<T> : Tweener
	{
		readonly ValueOps<T> m_Ops;
		readonly DOGetter<T> m_Getter;
		readonly DOSetter<T> m_Setter;
		readonly T m_Given;
		T m_Start, m_End;
		bool m_HasManualStart;
		float m_Duration;
		internal bool snapping;
		// End value from (start, given, relative); null: relative ? start + given : given.
		internal Func<T, T, bool, T> computeEnd;
		bool m_IsFrom;

		// getter == null: a virtual tween with a fixed start value.
		internal TweenerCore(ValueOps<T> ops, object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration)
		{
			m_Ops = ops;
			this.target = target;
			m_Getter = getter;
			m_Setter = setter;
			m_Given = endValue;
			m_Duration = Math.Max(0, duration);
			easeType = DOTween.defaultEaseType;
			TweenManager.Add(this);
		}

		internal void SetManualStart(T start) { m_Start = start; m_HasManualStart = true; }

		internal override float LoopDuration { get { return m_Duration; } }

		bool Get(out T value)
		{
			value = default(T);
			if (m_Getter == null) { value = m_Start; return true; }
			try { value = m_Getter(); return true; }
			catch (Exception e) { TweenManager.TargetError(this, e); return false; }
		}

		void Set(T value)
		{
			if (TargetDestroyed()) { KillInternal(); return; }
			if (snapping) value = m_Ops.Snap(value);
			try { m_Setter(value); }
			catch (Exception e) { TweenManager.TargetError(this, e); }
		}

		T EndFor(T start) { return computeEnd != null ? computeEnd(start, m_Given, isRelative) : isRelative ? m_Ops.Add(start, m_Given) : m_Given; }

		internal override bool Startup()
		{
			if (m_IsFrom) return true;
			if (!m_HasManualStart && !Get(out m_Start)) return false;
			m_End = EndFor(m_Start);
			return true;
		}

		internal override void ApplyPosition(float pos)
		{
			if (!DoStartup()) return;
			float r = m_Duration > 0 ? pos / m_Duration : 1;
			Set(m_Ops.Lerp(m_Start, m_End, EaseCurve.Evaluate(easeType, r)));
		}

		internal override void SetFrom(bool relative)
		{
			if (!active || startupDone) return;
			if (relative) isRelative = true;
			if (!Get(out T current)) { KillInternal(); return; }
			m_IsFrom = true;
			m_End = current;
			ApplyFrom();
		}

		void ApplyFrom()
		{
			m_Start = isRelative ? m_Ops.Add(m_End, m_Given) : m_Given;
			Set(m_Start);
		}

		internal override void OnRelativeChanged()
		{
			if (m_IsFrom && !startupDone && active) ApplyFrom();
		}

		public override Tweener ChangeStartValue(object newStartValue, float newDuration = -1)
		{
			if (!active) return this;
			if (!m_Ops.TryConvert(newStartValue, out T start))
			{
				UnityEngine.Debug.LogWarning("DOTween: ChangeStartValue got a " + (newStartValue == null ? "null" : newStartValue.GetType().Name) + " for a " + typeof(T).Name + " tween");
				return this;
			}
			m_Start = start;
			m_HasManualStart = true;
			if (newDuration > 0) m_Duration = newDuration;
			if (startupDone && !m_IsFrom) m_End = EndFor(m_Start);
			elapsed = 0;
			completeFired = false;
			Set(m_Start);
			return this;
		}
	}

	sealed class FloatOps : ValueOps<float>
	{
		internal static readonly FloatOps Instance = new FloatOps();
		internal override float Add(float a, float b) { return a + b; }
		internal override float Lerp(float a, float b, float t) { return a + (b - a) * t; }
		internal override float Snap(float v) { return (float)Math.Round(v); }
		internal override bool TryConvert(object o, out float v)
		{
			v = 0;
			if (o is float f) { v = f; return true; }
			if (o is IConvertible c && !(o is string) && !(o is bool))
			{
				try { v = Convert.ToSingle(c); return true; } catch (Exception) { return false; }
			}
			return false;
		}
	}

	sealed class Vector2Ops : ValueOps<UnityEngine.Vector2>
	{
		internal static readonly Vector2Ops Instance = new Vector2Ops();
		internal override UnityEngine.Vector2 Add(UnityEngine.Vector2 a, UnityEngine.Vector2 b) { return new UnityEngine.Vector2(a.x + b.x, a.y + b.y); }
		internal override UnityEngine.Vector2 Lerp(UnityEngine.Vector2 a, UnityEngine.Vector2 b, float t) { return new UnityEngine.Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t); }
		internal override UnityEngine.Vector2 Snap(UnityEngine.Vector2 v) { return new UnityEngine.Vector2((float)Math.Round(v.x), (float)Math.Round(v.y)); }
		internal override bool TryConvert(object o, out UnityEngine.Vector2 v)
		{
			if (o is UnityEngine.Vector2 a) { v = a; return true; }
			if (o is UnityEngine.Vector3 b) { v = new UnityEngine.Vector2(b.x, b.y); return true; }
			v = default(UnityEngine.Vector2);
			return false;
		}
	}

	sealed class Vector3Ops : ValueOps<UnityEngine.Vector3>
	{
		internal static readonly Vector3Ops Instance = new Vector3Ops();
		internal override UnityEngine.Vector3 Add(UnityEngine.Vector3 a, UnityEngine.Vector3 b) { return new UnityEngine.Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		internal override UnityEngine.Vector3 Lerp(UnityEngine.Vector3 a, UnityEngine.Vector3 b, float t) { return new UnityEngine.Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t); }
		internal override UnityEngine.Vector3 Snap(UnityEngine.Vector3 v) { return new UnityEngine.Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)); }
		internal override bool TryConvert(object o, out UnityEngine.Vector3 v)
		{
			if (o is UnityEngine.Vector3 a) { v = a; return true; }
			if (o is UnityEngine.Vector2 b) { v = new UnityEngine.Vector3(b.x, b.y, 0); return true; }
			v = default(UnityEngine.Vector3);
			return false;
		}
	}

	sealed class ColorOps : ValueOps<UnityEngine.Color>
	{
		internal static readonly ColorOps Instance = new ColorOps();
		internal override UnityEngine.Color Add(UnityEngine.Color a, UnityEngine.Color b) { return new UnityEngine.Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a); }
		internal override UnityEngine.Color Lerp(UnityEngine.Color a, UnityEngine.Color b, float t) { return new UnityEngine.Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t); }
		internal override UnityEngine.Color Snap(UnityEngine.Color v) { return v; }
		internal override bool TryConvert(object o, out UnityEngine.Color v)
		{
			if (o is UnityEngine.Color c) { v = c; return true; }
			v = default(UnityEngine.Color);
			return false;
		}
	}
}
