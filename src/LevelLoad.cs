/*
 * Loads the scene named by the blackboard "Level" value additively and asynchronously across
 * several ticks, keeping the pending operation in a static field. It fails while more than six
 * objects wait in "LoadedObjects". When the load completes it increments "LevelsLoaded" and stores
 * the level as "PreviousLevel".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;



/// <summary>
/// Загружает сцену уровня.
/// </summary>
public class LevelLoad : Action
{
    /// <summary>
    /// Static, so every instance shares one pending load; null means no load is in progress.
    /// </summary>
    public static AsyncOperation LoadOperation = null;

    private Queue<GameObject> _levels;



    public override ActionResult Process()
    {
        if (null == _levels)
        {
            // Read lazily because another component publishes the queue to the blackboard in its
            // own Awake.
            _levels = blackboard.GetValue<Queue<GameObject>>("LoadedObjects");
        }

        // With seven or more queued objects no new load starts: a Count of 7 fails and a Count of
        // 6 goes on.
        if (_levels != null && _levels.Count > 6)
        {
            return ActionResult.Fail;
        }

        if (null == LoadOperation)
        {
            LoadOperation = SceneManager.LoadSceneAsync(blackboard.GetValue<string>("Level"), LoadSceneMode.Additive);
        }
        
        // Until the operation finishes, Running is returned and the same operation is polled on
        // the next tick.
        if (LoadOperation.isDone == true)
        {
            // Cleared first so the next call begins a fresh load.
            LoadOperation = null;
            blackboard.SetValue<int>("LevelsLoaded", blackboard.GetValue<int>("LevelsLoaded") + 1);
            blackboard.SetValue<string>("PreviousLevel", blackboard.GetValue<string>("Level"));
            
            return ActionResult.Success;
        }

        return ActionResult.Running;
    }
}
