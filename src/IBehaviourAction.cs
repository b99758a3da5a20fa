/// <summary>
/// A step that does its work when Process is called and reports the result as an ActionResult.
/// </summary>
public interface IBehaviourAction
{
    ActionResult Process();
}
