/*
 * Always succeeds; Process never reads the two ambient colours.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SelectDateTime : Action
{
    public Color DayAmbient;
    public Color EveningAmbient;


    public override ActionResult Process()
    {
        return ActionResult.Success;
    }
}
