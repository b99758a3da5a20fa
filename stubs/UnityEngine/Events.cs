// Stand-in for Unity's UnityEngine.Events (not the engine): events that keep and invoke runtime listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public abstract class UnityEventBase
	{
		internal readonly List<Delegate> m_Listeners = new List<Delegate>();
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { m_Listeners.Add(call); }
		/// <summary>
		/// Calls only listeners added by AddListener, where Unity also invokes persistent ones.
		/// </summary>
		public void Invoke() { foreach (UnityAction a in m_Listeners.ToArray()) a(); }
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { m_Listeners.Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in m_Listeners.ToArray()) a(arg0); }
	}
}
