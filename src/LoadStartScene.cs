/*
 * Always reports Success; Process never reads the Game field.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadStartScene : Action
{
    public GameObject Game;

    public override ActionResult Process()
    {
        return ActionResult.Success;
    }
}
