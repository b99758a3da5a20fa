/*
 * Destroys level objects the player has passed. The oldest entry in "LoadedObjects" is dequeued
 * once it lies behind the player on z and more than 60 units away. At the first such removal, the
 * object tagged "StartScene" is destroyed as well.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Удаялет загруженные сцены за игроком.
/// </summary>
public class RemoveLoadedScene : Action
{
    private GameObject _startScene;
    private bool _isStartSceneDeleted;


    public override ActionResult Process()
    {
        // The tag search runs each call until the start scene has been destroyed.
        if (null == _startScene && false == _isStartSceneDeleted)
        {
            _startScene = GameObject.FindGameObjectWithTag("StartScene");
        }

        Queue<GameObject> levels = blackboard.GetValue<Queue<GameObject>>("LoadedObjects");
        // A missing or empty queue counts as Success.
        if (null == levels || levels.Count == 0)
        {
            return ActionResult.Success;
        }

        Vector3 level = levels.Peek().transform.position;
        Vector3 car = Player.Instance.transform.position;
        float distance = ( car - level ).magnitude;

        // Only the oldest entry is checked, and at most one object is removed per call.
        if (level.z < car.z && distance > 60)
        {
            if (_startScene != null)
            {
                Destroy(_startScene);
                _isStartSceneDeleted = true;
            }

            GameObject levelObject = levels.Dequeue();
            Destroy(levelObject);
        }

        return ActionResult.Success;
    }
}
