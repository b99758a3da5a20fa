// Stand-in for DOTween (not the real library): settings and control extensions, and the shortcuts the game uses.
using System;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		// Settings are ignored on a tween that plays inside a Sequence (as in DOTween once it is nested).
		static bool Settable(Tween t) { return t != null && t.active && !t.isSequenced; }

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			if (Settable(t) && !t.delayComplete) t.delay = Math.Max(0, delay);
			return t;
		}

		public static T SetLoops<T>(this T t, int loops) where T : Tween
		{
			if (Settable(t) && !t.startupDone) t.loops = loops < -1 ? -1 : loops == 0 ? 1 : loops;
			return t;
		}

		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			if (Settable(t) && !t.startupDone) t.loopType = loopType;
			return t.SetLoops(loops);
		}

		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			if (t != null && t.active) t.easeType = ease;
			return t;
		}

		// Relative: the end value is start + the given value. No effect once the tween has started, or on a Sequence.
		public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween
		{
			if (t == null || !t.active || t.startupDone || t is Sequence) return t;
			t.isRelative = isRelative;
			t.OnRelativeChanged();
			return t;
		}

		// Normal (Update) loop, scaled or unscaled time.
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
		{
			return t.SetUpdate(UpdateType.Normal, isIndependentUpdate);
		}

		public static T SetUpdate<T>(this T t, UpdateType updateType, bool isIndependentUpdate = false) where T : Tween
		{
			if (!Settable(t)) return t;
			t.updateType = updateType;
			t.isIndependentUpdate = isIndependentUpdate;
			return t;
		}

		// Makes it a FROM tween: the target jumps now to the given value (current + given once SetRelative is
		// chained, before or after) and tweens back to its current value.
		public static T From<T>(this T t, bool isRelative = false) where T : Tweener
		{
			if (Settable(t)) t.SetFrom(isRelative);
			return t;
		}

		public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
		{
			if (t != null && t.active) t.onStart = action;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			if (t != null && t.active) t.onComplete = action;
			return t;
		}

		// Adds t at the end of the Sequence.
		public static Sequence Append(this Sequence s, Tween t)
		{
			if (s != null) s.Add(t, s.EndTime);
			return s;
		}

		// Adds t at the position of the tween added last (by Append, Join or Insert).
		public static Sequence Join(this Sequence s, Tween t)
		{
			if (s != null) s.Add(t, s.LastInsertTime);
			return s;
		}

		public static Sequence Insert(this Sequence s, float atPosition, Tween t)
		{
			if (s != null) s.Add(t, atPosition);
			return s;
		}
	}

	public static class TweenExtensions
	{
		// complete: first jump to the end and fire OnComplete (not for infinite loops).
		public static void Kill(this Tween t, bool complete = false)
		{
			TweenManager.Kill(t, complete);
		}

		public static bool IsActive(this Tween t)
		{
			return t != null && t.active;
		}

		// Length of one loop cycle (for a Sequence, up to the end of its last nested tween); delay not counted.
		// includeLoops: all loops (Infinity for endless ones).
		public static float Duration(this Tween t, bool includeLoops = false)
		{
			if (t == null) return 0;
			return includeLoops ? t.FullDuration : t.LoopDuration;
		}
	}

	static class Shortcut
	{
		internal static Tweener Float(object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration, bool snapping = false)
		{
			return new TweenerCore<float>(FloatOps.Instance, target, getter, setter, endValue, duration) { snapping = snapping };
		}

		internal static Tweener Vector2(object target, DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration, bool snapping = false)
		{
			return new TweenerCore<Vector2>(Vector2Ops.Instance, target, getter, setter, endValue, duration) { snapping = snapping };
		}

		internal static Tweener Vector3(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration, bool snapping = false)
		{
			return new TweenerCore<Vector3>(Vector3Ops.Instance, target, getter, setter, endValue, duration) { snapping = snapping };
		}

		internal static Tweener Color(object target, DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
		{
			return new TweenerCore<Color>(ColorOps.Instance, target, getter, setter, endValue, duration);
		}

		// Euler-angle rotation: Fast takes the shortest way to the given angles, FastBeyond360 goes as given;
		// relative adds the given angles to the start ones.
		internal static Tweener Rotation(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration, RotateMode mode)
		{
			var t = new TweenerCore<Vector3>(Vector3Ops.Instance, target, getter, setter, endValue, duration);
			t.computeEnd = (start, given, relative) =>
			{
				if (relative) return new Vector3(start.x + given.x, start.y + given.y, start.z + given.z);
				if (mode == RotateMode.FastBeyond360) return given;
				return new Vector3(start.x + Shortest(given.x - start.x), start.y + Shortest(given.y - start.y), start.z + Shortest(given.z - start.z));
			};
			return t;
		}

		static float Shortest(float delta)
		{
			delta %= 360f;
			if (delta > 180f) delta -= 360f;
			else if (delta < -180f) delta += 360f;
			return delta;
		}

		internal static Tweener Alpha(object target, DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
		{
			return Float(target, () => getter().a, a => { Color c = getter(); c.a = a; setter(c); }, endValue, duration);
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return Shortcut.Vector3(target, () => target.position, v => target.position = v, endValue, duration, snapping);
		}

		public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Shortcut.Float(target, () => target.position.x, x => { Vector3 p = target.position; p.x = x; target.position = p; }, endValue, duration, snapping);
		}

		public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Shortcut.Float(target, () => target.position.y, y => { Vector3 p = target.position; p.y = y; target.position = p; }, endValue, duration, snapping);
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Shortcut.Float(target, () => target.localPosition.y, y => { Vector3 p = target.localPosition; p.y = y; target.localPosition = p; }, endValue, duration, snapping);
		}

		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Shortcut.Rotation(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, mode);
		}

		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Shortcut.Rotation(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration, mode);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return Shortcut.Vector3(target, () => target.localScale, v => target.localScale = v, endValue, duration);
		}

		public static Tweener DOScaleY(this Transform target, float endValue, float duration)
		{
			return Shortcut.Float(target, () => target.localScale.y, y => { Vector3 s = target.localScale; s.y = y; target.localScale = s; }, endValue, duration);
		}
	}

	public static class DOTweenModuleUI
	{
		public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
		{
			return Shortcut.Vector2(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration, snapping);
		}

		// Tweens the alpha only; the color's r, g, b are kept as they are at each step.
		public static Tweener DOFade(this Graphic target, float endValue, float duration)
		{
			return Shortcut.Alpha(target, () => target.color, c => target.color = c, endValue, duration);
		}
	}

	public static class DOTweenModuleSprite
	{
		public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
		{
			return Shortcut.Alpha(target, () => target.color, c => target.color = c, endValue, duration);
		}

		public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
		{
			return Shortcut.Color(target, () => target.color, c => target.color = c, endValue, duration);
		}
	}

	public static class DOTweenModulePhysics
	{
		// Moves rigidbody.position's x; the tween's target is the Rigidbody (DOTween.IsTweening(rigidbody) while it moves).
		public static Tweener DOMoveX(this Rigidbody target, float endValue, float duration, bool snapping = false)
		{
			return Shortcut.Float(target, () => target.position.x, x => { Vector3 p = target.position; p.x = x; target.position = p; }, endValue, duration, snapping);
		}
	}
}
