/// <summary>
/// Outcome of one Process call: finished, failed, or still running.
/// </summary>
public enum ActionResult
{
    Success,
    Fail,
    Running
}
