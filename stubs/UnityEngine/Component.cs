// Stand-in for Unity's Component, Behaviour and MonoBehaviour (not the engine): coroutines, invokes, enabled state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;
		internal bool m_Awoken, m_Started, m_EnabledCalled;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
		public new string name { get { return m_GameObject != null ? m_GameObject.name : base.name; } set { base.name = value; if (m_GameObject != null) m_GameObject.name = value; } }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }

		public void SendMessage(string methodName, SendMessageOptions options) { m_GameObject.SendMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { m_GameObject.BroadcastMessage(methodName, parameter, options); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { m_GameObject.BroadcastMessage(methodName, options); }
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { m_GameObject.SendMessageUpwards(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;
		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				Host.EnabledChanged(this);
			}
		}
		public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; } }
	}

	public class Coroutine : YieldInstruction
	{
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal object m_Wait;
		internal float m_WaitUntil;
		internal int m_Frame;
		internal bool m_Done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();
		internal readonly List<Invocation> m_Invokes = new List<Invocation>();


		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				// An inactive object gets a coroutine that is already done in this stub, where
				// Unity logs the same error but returns null.
				return new Coroutine { m_Done = true };
			}
			var c = new Coroutine { m_Owner = this, m_Routine = routine };
			c.m_Stack.Push(routine);
			m_Coroutines.Add(c);
			Coroutines.Advance(c);
			return c;
		}
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = Messages.Find(GetType(), methodName).FirstOrDefault(x => x.GetParameters().Length == (value == null ? 0 : 1)) ?? Messages.Find(GetType(), methodName).First();
			return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }));
		}
		public void StopCoroutine(Coroutine routine) { if (routine != null) { routine.m_Done = true; m_Coroutines.Remove(routine); } }
		public void StopCoroutine(string methodName)
		{
			// Matches by the iterator's generated type name, so this stub also stops coroutines of
			// that method that were started from an IEnumerator, where Unity stops only those
			// started by name.
			foreach (Coroutine c in m_Coroutines.Where(c => Coroutines.MethodName(c.m_Routine) == methodName).ToList()) StopCoroutine(c);
		}
		public void StopAllCoroutines() { foreach (Coroutine c in m_Coroutines.ToList()) StopCoroutine(c); }

		public void Invoke(string methodName, float time) { m_Invokes.Add(new Invocation { Method = methodName, At = Time.time + time, Rate = -1 }); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { m_Invokes.Add(new Invocation { Method = methodName, At = Time.time + time, Rate = repeatRate }); }
		public void CancelInvoke() { m_Invokes.Clear(); }
		public void CancelInvoke(string methodName) { m_Invokes.RemoveAll(i => i.Method == methodName); }
	}

	class Invocation
	{
		public string Method;
		public float At, Rate;
	}

	static class Coroutines
	{
		internal static string MethodName(IEnumerator e)
		{
			string n = e.GetType().Name;
			int a = n.IndexOf('<'), b = n.IndexOf('>');
			return a >= 0 && b > a ? n.Substring(a + 1, b - a - 1) : n;
		}

		// Runs the coroutine until its next yield; records what it waits on.
		internal static void Advance(Coroutine c)
		{
			c.m_Wait = null;
			while (!c.m_Done)
			{
				IEnumerator top = c.m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Host.Exception(e); more = false; c.m_Stack.Clear(); }
				if (!more)
				{
					if (c.m_Stack.Count > 0) c.m_Stack.Pop();
					if (c.m_Stack.Count == 0) { Finish(c); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { c.m_Stack.Push(nested); continue; }
				if (y is Coroutine other && other.m_Done) continue;
				if (y is WaitForSeconds ws) c.m_WaitUntil = Time.time + ws.m_Seconds;
				if (y is WaitForSecondsRealtime wr) c.m_WaitUntil = Time.realtimeSinceStartup + wr.m_Seconds;
				c.m_Wait = y ?? Coroutines.NextFrame;
				c.m_Frame = Time.frameCount;
				return;
			}
		}

		internal static readonly object NextFrame = new object();

		static void Finish(Coroutine c)
		{
			c.m_Done = true;
			c.m_Owner?.m_Coroutines.Remove(c);
		}

		internal static bool Ready(Coroutine c, int phase)
		{
			object w = c.m_Wait;
			switch (phase)
			{
				case Host.PhaseFixed: return w is WaitForFixedUpdate;
				case Host.PhaseEndOfFrame: return w is WaitForEndOfFrame;
			}
			if (w == NextFrame) return Time.frameCount > c.m_Frame;
			if (w is WaitForSeconds) return Time.time >= c.m_WaitUntil;
			if (w is WaitForSecondsRealtime) return Time.realtimeSinceStartup >= c.m_WaitUntil;
			if (w is Coroutine other) return other.m_Done;
			if (w is AsyncOperation op) return op.isDone;
			if (w is CustomYieldInstruction cy) return !cy.keepWaiting;
			// Any other yielded value, such as 0, counts as ready at the next update pass, even in
			// the frame it was yielded, where Unity waits for the next frame.
			return w is YieldInstruction ? false : true;
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float m_Seconds; public WaitForSeconds(float seconds) { m_Seconds = seconds; } }
	/// <summary>
	/// Unity derives WaitForSecondsRealtime from CustomYieldInstruction; this stub makes it a plain
	/// YieldInstruction, timed by the host's clock in Coroutines.Ready.
	/// </summary>
	public class WaitForSecondsRealtime : YieldInstruction { internal float m_Seconds; public WaitForSecondsRealtime(float time) { m_Seconds = time; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}
	public class AsyncOperation : YieldInstruction
	{
		internal bool m_Done;
		public bool isDone { get { return m_Done; } }
		public event System.Action<AsyncOperation> completed;
		internal void Complete() { m_Done = true; completed?.Invoke(this); }
	}
}
