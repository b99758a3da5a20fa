/*
 * Succeeds once per random interval between Min and Max seconds and fails on the ticks between.
 */
using UnityEngine;

public class RandomTimer : Action
{
    public float Min;
    public float Max;


    private float _timer;
    /// <summary>
    /// -1 means no interval is drawn yet, so the next call picks one.
    /// </summary>
    private float _current = -1;

	public override ActionResult Process()
	{
        if (_current < 0)
        {
            _current = UnityEngine.Random.Range(Min, Max);
        }

        _timer += Time.deltaTime;
        // After firing, both values reset, so a new interval is drawn and timed from zero.
        if (_timer >= _current)
        {
            _current = -1;
            _timer = 0;
            return ActionResult.Success;
        }

        return ActionResult.Fail;
	}
}
