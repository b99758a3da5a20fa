// Stand-in for DOTween (not the real library): the list of playing tweens and the hidden "[DOTween]" object whose
// Update, LateUpdate and FixedUpdate advance them. Only Unity's public API is used.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using UnityEngine;

namespace DG.Tweening.Core
{
	// The driver DOTween puts on its "[DOTween]" object (DontDestroyOnLoad).
	[AddComponentMenu("")]
	public class DOTweenComponent : MonoBehaviour
	{
		void Update() { TweenManager.Update(UpdateType.Normal, Time.deltaTime, Time.unscaledDeltaTime); }
		void LateUpdate() { TweenManager.Update(UpdateType.Late, Time.deltaTime, Time.unscaledDeltaTime); }
		// Inside FixedUpdate Time.deltaTime is the fixed step.
		void FixedUpdate() { TweenManager.Update(UpdateType.Fixed, Time.deltaTime, Time.fixedUnscaledDeltaTime); }
		void OnDestroy() { TweenManager.DriverDestroyed(this); }
	}

	static class TweenManager
	{
		static readonly List<Tween> s_Active = new List<Tween>();
		static DOTweenComponent s_Driver;
		static int s_CollectDepth;
		static Exception s_Pending;

		internal static void EnsureDriver()
		{
			// Unity's == : true too when the host destroyed the object.
			if (s_Driver != null) return;
			if (!ReferenceEquals(s_Driver, null))
			{
				// The driver was destroyed (the host cleared the world): tweens of that world go with it.
				s_Driver = null;
				ClearAll();
			}
			var go = new GameObject("[DOTween]");
			UnityEngine.Object.DontDestroyOnLoad(go);
			s_Driver = go.AddComponent<DOTweenComponent>();
		}

		internal static void DriverDestroyed(DOTweenComponent driver)
		{
			if (!ReferenceEquals(driver, s_Driver)) return;
			s_Driver = null;
			ClearAll();
		}

		internal static void ClearAll()
		{
			foreach (Tween t in s_Active.ToArray()) t.KillInternal();
			s_Active.Clear();
		}

		internal static void Add(Tween t)
		{
			EnsureDriver();
			s_Active.Add(t);
		}

		// The tween now plays inside a Sequence, which moves it.
		internal static void Sequenced(Tween t)
		{
			t.isSequenced = true;
			s_Active.Remove(t);
		}

		internal static IEnumerable<Tween> Playing()
		{
			foreach (Tween t in s_Active)
				if (t.active && !t.isSequenced && !t.TargetDestroyed()) yield return t;
		}

		internal static bool TargetIs(Tween t, object target)
		{
			return target != null && ReferenceEquals(t.target, target);
		}

		internal static void Update(UpdateType type, float deltaTime, float unscaledDeltaTime)
		{
			if (s_Active.Count == 0) return;
			BeginCollect();
			try
			{
				foreach (Tween t in s_Active.ToArray())
				{
					if (!t.active || t.isSequenced || t.updateType != type) continue;
					t.Step(t.isIndependentUpdate ? unscaledDeltaTime : deltaTime);
				}
				s_Active.RemoveAll(t => !t.active || t.isSequenced);
			}
			finally { EndCollect(); }
		}

		internal static int Kill(object target, bool complete)
		{
			if (target == null) return 0;
			int n = 0;
			BeginCollect();
			try
			{
				foreach (Tween t in s_Active.ToArray())
					if (t.active && !t.isSequenced && TargetIs(t, target)) { Kill(t, complete); n++; }
			}
			finally { EndCollect(); }
			return n;
		}

		internal static void Kill(Tween t, bool complete)
		{
			if (t == null || !t.active || t.isSequenced) return;
			BeginCollect();
			try
			{
				if (complete) t.Complete();
				t.KillInternal();
			}
			finally { EndCollect(); }
		}

		// OnStart/OnComplete run inside DOTween's loop: an exception there does not stop the other tweens; the
		// first one is thrown again once the loop (or Kill) is done, so the player logs it as Unity would.
		internal static void Callback(TweenCallback callback)
		{
			if (callback == null) return;
			try { callback(); }
			catch (Exception e)
			{
				if (s_CollectDepth == 0) throw;
				if (s_Pending == null) s_Pending = e;
				else Debug.LogException(e);
			}
		}

		// A getter or setter threw (its target is gone): the tween is killed, as in DOTween's safe mode.
		internal static void TargetError(Tween t, Exception e)
		{
			t.KillInternal();
			if (DOTween.useSafeMode) Debug.LogWarning("DOTween: a tween's target failed and the tween was killed: " + e.Message);
			else if (s_CollectDepth > 0 && s_Pending == null) s_Pending = e;
			else Debug.LogException(e);
		}

		static void BeginCollect() { s_CollectDepth++; }

		static void EndCollect()
		{
			if (--s_CollectDepth > 0 || s_Pending == null) return;
			Exception e = s_Pending;
			s_Pending = null;
			ExceptionDispatchInfo.Capture(e).Throw();
		}
	}
}
