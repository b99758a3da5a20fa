/*
 * Each frame Update reads the touches, or the mouse as finger 0 when there are none. Begin
 * hit-tests every registered touchable's Collider2D at the world point and records the hits for
 * that finger. Hold and End then call only the touchables that finger began on, passing the time
 * since it began.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads mouse and touches and passes them to the registered touchables under the finger.
/// </summary>
public class TouchManager : MonoBehaviour
{
	#region Fields
    /// <summary>
    /// Set in Awake, so with several instances the last one to wake wins.
    /// </summary>
    public static TouchManager Instance { get; private set; }

    private List<ITouchable> _touchables = new List<ITouchable>();
    /// <summary>Touchables that a finger began on, by finger id</summary>
    private Dictionary<int, List<ITouchable>> _began = new Dictionary<int, List<ITouchable>>();
    /// <summary>
    /// Unscaled time keeps hold times running while the time scale is 0.
    /// </summary>
    private Dictionary<int, float> _startTimes = new Dictionary<int, float>();
	#endregion

	#region Methods
    private void Awake()
    {
        Instance = this;
    }

    public void Register(ITouchable touchable)
    {
        _touchables.Add(touchable);
    }

    public void Unregister(ITouchable touchable)
    {
        // Also taking it out of the per-finger lists stops Hold and End calls for a touch already
        // in progress.
        _touchables.Remove(touchable);
        foreach (List<ITouchable> list in _began.Values)
        {
            list.Remove(touchable);
        }
    }

    private void Update()
    {
        // Unity also reports the first touch as the mouse, so the mouse is read only without
        // touches; it stands for finger 0.
        if (Input.touchCount > 0)
        {
            // Moved and Stationary phases both count as a hold.
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                if (touch.phase == TouchPhase.Began)
                {
                    Begin(touch.position, touch.fingerId);
                }
                else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    End(touch.position, touch.fingerId);
                }
                else
                {
                    Hold(touch.position, touch.fingerId);
                }
            }
            return;
        }

        Vector3 mouse = Input.mousePosition;
        if (Input.GetMouseButtonDown(0))
        {
            Begin(mouse, 0);
        }
        else if (Input.GetMouseButton(0))
        {
            Hold(mouse, 0);
        }
        // This check is separate from the ones above, so a press and release in the same frame
        // give both Begin and End.
        if (Input.GetMouseButtonUp(0))
        {
            End(mouse, 0);
        }
    }

    private void Begin(Vector3 sPos, int fingerId)
    {
        Vector3 wPos = Camera.main.ScreenToWorldPoint(sPos);
        var hits = new List<ITouchable>();
        foreach (ITouchable touchable in _touchables)
        {
            // Every registered touchable must be a Component. One without a Collider2D is never
            // hit.
            Collider2D col = ((Component)touchable).GetComponent<Collider2D>();
            if (col != null && col.OverlapPoint(wPos))
            {
                hits.Add(touchable);
            }
        }
        // Sorted by descending getLayer, so layers 3 and 1 are called in the order 3, 1.
        hits.Sort((a, b) => b.getLayer().CompareTo(a.getLayer()));

        // A new Begin for the same finger replaces its earlier list.
        _began[fingerId] = hits;
        _startTimes[fingerId] = Time.unscaledTime;
        // A copy is iterated because Unregister, called from a callback, edits this very list
        // through _began.
        foreach (ITouchable touchable in hits.ToArray())
        {
            touchable.TouchBegun(sPos, wPos, fingerId);
        }
    }

    private void Hold(Vector3 sPos, int fingerId)
    {
        List<ITouchable> began;
        // A finger with no recorded Begin is ignored.
        if (!_began.TryGetValue(fingerId, out began))
        {
            return;
        }
        Vector3 wPos = Camera.main.ScreenToWorldPoint(sPos);
        float time = Time.unscaledTime - _startTimes[fingerId];
        foreach (ITouchable touchable in began.ToArray())
        {
            touchable.TouchHold(sPos, wPos, fingerId, time);
        }
    }

    private void End(Vector3 sPos, int fingerId)
    {
        List<ITouchable> began;
        if (!_began.TryGetValue(fingerId, out began))
        {
            return;
        }
        // The list is removed from _began before the callbacks, so Unregister can no longer edit
        // it and iterating it directly holds. The start time is left in place and overwritten on
        // the next Begin.
        _began.Remove(fingerId);
        Vector3 wPos = Camera.main.ScreenToWorldPoint(sPos);
        float time = Time.unscaledTime - _startTimes[fingerId];
        foreach (ITouchable touchable in began)
        {
            touchable.TouchEnd(sPos, wPos, fingerId, time);
        }
    }
	#endregion
}
