// Stand-in for DOTween (not the real library): the static entry points the game uses.
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTween
	{
		// Safe mode: a tween whose getter or setter throws (target gone) is killed with a warning.
		public static bool useSafeMode = true;
		public static LogBehaviour logBehaviour = LogBehaviour.ErrorsOnly;
		public static Ease defaultEaseType = Ease.OutQuad;

		// Sets the options given and makes the "[DOTween]" driver object. Recycling is not simulated.
		public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
		{
			if (useSafeMode.HasValue) DOTween.useSafeMode = useSafeMode.Value;
			if (logBehaviour.HasValue) DOTween.logBehaviour = logBehaviour.Value;
			TweenManager.EnsureDriver();
		}

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return new TweenerCore<float>(FloatOps.Instance, null, getter, setter, endValue, duration);
		}

		public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
		{
			return new TweenerCore<Vector3>(Vector3Ops.Instance, null, getter, setter, endValue, duration);
		}

		// A virtual tween: calls setter with values from startValue to endValue.
		public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
		{
			var t = new TweenerCore<float>(FloatOps.Instance, null, null, setter, endValue, duration);
			t.SetManualStart(startValue);
			return t;
		}

		public static Sequence Sequence()
		{
			var s = new Sequence();
			TweenManager.Add(s);
			return s;
		}

		// Kills the playing tweens whose target is the given object (the same object, not its children or components).
		public static int Kill(object targetOrId, bool complete = false)
		{
			return TweenManager.Kill(targetOrId, complete);
		}

		// Whether a tween with that target is alive (delays included).
		public static bool IsTweening(object targetOrId, bool alsoCheckIfIsPlaying = false)
		{
			foreach (Tween t in TweenManager.Playing())
				if (TweenManager.TargetIs(t, targetOrId)) return true;
			return false;
		}
	}
}

namespace DG.Tweening.Core
{
	// DOTween's settings asset (Resources/DOTweenSettings); the stand-in reads nothing from it.
	public class DOTweenSettings : ScriptableObject
	{
	}
}
