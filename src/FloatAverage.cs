/*
 * A moving average over a fixed-size window, kept as a queue plus a running sum so each add takes
 * constant time. The window starts filled with zeros, so the average ramps up from 0 until enough
 * real values arrive.
 */
using System.Collections.Generic;

public class FloatAverage
{
    private int _count = 5;

    private float _sum = 0;

    private Queue<float> _values = new Queue<float>();

    public FloatAverage(int valueCount)
    {
        SetValueCount(valueCount);
    }

    public float Average
    {
        get { return _sum/(_values.Count); }
    }

    public void SetValueCount(int count)
    {
        _count = count;

        // Raising counts below 1 to 1 keeps the queue non-empty, so Average never divides by zero.
        if (_count < 1)
        {
            _count = 1;
        }

        while (_values.Count > _count)
        {
            RemoveOldestValue();
        }

        while (_values.Count < _count)
        {
            _values.Enqueue(0);
        }
    }

    public void AddValue(float value)
    {
        _sum += value;
        _values.Enqueue(value);
        RemoveOldestValue();
    }

    /// <summary>
    /// Pushes _count zeros through the window, which leaves the sum at 0.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < _count; ++i)
            AddValue(0);
    }

    private void RemoveOldestValue()
    {
        _sum -= _values.Dequeue();
    }
}
