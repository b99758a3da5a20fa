// Stand-in for Unity's UnityEngine.EventSystems (not the engine): event data, handler interfaces and ExecuteEvents; no raycasting input module.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }

	public class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
		protected virtual void OnEnable() { }
		protected virtual void OnDisable() { }
		protected virtual void OnDestroy() { }
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> s_Systems = new List<EventSystem>();
		public static EventSystem current { get { return s_Systems.Count > 0 ? s_Systems[0] : null; } }
		protected override void OnEnable() { s_Systems.Add(this); }
		protected override void OnDisable() { s_Systems.Remove(this); }
	}

	public abstract class BaseInputModule : UIBehaviour
	{
		public abstract void Process();
	}

	public class BaseEventData
	{
		/// <summary>
		/// The event system argument is dropped here, where Unity's BaseEventData keeps it for its
		/// selection and input-module properties.
		/// </summary>
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
	}

	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		// Calls every active and enabled component of the target that implements T; tells whether there was one.
		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			if (target == null || !target.activeInHierarchy) return false;
			var handlers = new List<T>();
			foreach (Component c in target.GetComponents<Component>())
				if (c is T h && (!(c is Behaviour b) || b.isActiveAndEnabled)) handlers.Add(h);
			foreach (T h in handlers)
			{
				try { functor(h, eventData); }
				catch (Exception e) { Host.Exception(e); }
			}
			return handlers.Count > 0;
		}
	}
}
