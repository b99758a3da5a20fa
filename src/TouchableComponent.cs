using System.Collections.Generic;
using UnityEngine;

/// <summary>Base class for all touchable component</summary>
[RequireComponent(typeof(Collider2D))]
public abstract class TouchableComponent : MonoBehaviour, ITouchable
{
	#region Fields
    /// <summary>Layer for touch processing</summary>
    public int TouchLayer = 0;
    /// <summary>Broadcast events globally instead of to a target object</summary>
    public bool SendGlobalEvent = false;
    /// <summary>Object that receive all events that are fired by child components.</summary>
    public GameObject MessageTarget;
    /// <summary>Background collider for input processing</summary>
    protected Collider2D _collider = null;

    /// <summary>
    /// Ids of fingers currently down on this object. A repeated begin adds a second entry, and one
    /// end removes only one.
    /// </summary>
    private List<int> _touches = new List<int>();
	#endregion

	#region Methods
    /// <summary>
    /// return layer for touch processing
    /// </summary>
    /// <returns>
    /// layer for touch processing
    /// </returns>
    public int getLayer()
    {
        return TouchLayer;
    }

    /// <summary>Get collider reference</summary>
    protected virtual void Awake()
    {
        _collider = GetComponent<Collider2D>();
    }

    /// <summary>Register in touch manager</summary>
    protected virtual void OnEnable()
    {
        // Requires TouchManager.Instance to exist when the component is enabled.
        TouchManager.Instance.Register(this);
    }

    /// <summary>Unregister from touch manager</summary>
    protected virtual void OnDisable()
    {
        TouchManager mng = TouchManager.Instance;
        // If the instance is null, unregistering is skipped.
        if (mng != null)
        {
            mng.Unregister(this);
        }
        // Fingers held at disable are forgotten, so their later holds and ends are ignored.
        _touches.Clear();
    }

    /// <summary>Helper function to broadcast event over message manager</summary>
    /// <param name="evtName">Event name</param>
    /// <param name="evt">Event</param>
    protected void sendEvent(string evtName, TouchEvent evt)
    {
        // Routing priority: global broadcast, then MessageTarget, then this object.
        if (SendGlobalEvent)
        {
            MessageManager.Broadcast(evtName, evt);
        }
        else
        {
            if (MessageTarget == null)
            {
                MessageManager.Broadcast(evtName, evt, gameObject);
            }
            else
            {
                MessageManager.Broadcast(evtName, evt, MessageTarget);
            }
        }
    }

    public void TouchBegun(Vector3 sPos, Vector3 wPos, int fingerId)
    {
        _touches.Add(fingerId);
        TouchBeganImpl(sPos, wPos, fingerId);
    }

    public void TouchHold(Vector3 sPos, Vector3 wPos, int fingerId, float time)
    {
        // Holds from fingers that did not begin on this component are dropped.
        if (_touches.Exists(x => x == fingerId))
        {
            TouchHoldImpl(sPos, wPos, fingerId, time);
        }
    }

    public void TouchEnd(Vector3 sPos, Vector3 wPos, int fingerId, float time)
    {
        if (_touches.Exists(x => x == fingerId))
        {
            // Removing before the callback means each end is delivered once.
            _touches.Remove(fingerId);
            TouchEndImpl(sPos, wPos, fingerId, time);
        }
    }

    protected virtual void TouchBeganImpl(Vector3 sPos, Vector3 wPos, int fingerId)
    {
    }

    protected virtual void TouchHoldImpl(Vector3 sPos, Vector3 wPos, int fingerId, float time)
    {
    }

    protected virtual void TouchEndImpl(Vector3 sPos, Vector3 wPos, int fingerId, float time)
    {
    }
	#endregion
}
