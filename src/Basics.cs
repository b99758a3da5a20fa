using DG.Tweening;
using UnityEngine;

/// <summary>
/// The <see cref="Basics"/> class.
/// Example how to animate objects with DoTween.
/// </summary>
public class Basics : MonoBehaviour
{
    /// <summary>
    /// First cube that will be animated.
    /// </summary>
    public Transform cubeA;

    /// <summary>
    /// Second cube that will be animated.
    /// </summary>
    public Transform cubeB;

    void Start()
    {
        // General preferences
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);
        
        // STATIC SHORTCUTS ////////////////////////
        cubeA.DOMove(new Vector3(-2,2,0), 1)
            .SetRelative()
            .SetLoops(-1, LoopType.Yoyo);

        // TWEENER //////////////////////////////
        DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2,2,0), 1)
            .SetRelative()
            .SetLoops(-1, LoopType.Yoyo);
    }
}
