using DG.Tweening;
using UnityEngine;

/// <summary>
/// The <see cref="Sequences"/> class.
/// Example how to use sequences with with DoTween.
/// </summary>
public class Sequences : MonoBehaviour
{
    /// <summary>
    /// Target that will be animated with sequences.
    /// </summary>
    public Transform target;

    void Start()
    {
        Sequence mySequence = DOTween.Sequence();
        mySequence.Append(target.DOMoveY(2, 1));
        // Join runs the rotation alongside the Y move.
        mySequence.Join(target.DORotate(new Vector3(0, 135, 0), 1));
        mySequence.Append(target.DOScaleY(.2f, 1));
        // Duration() is 2 here (1 + 1), so the X move spans the whole sequence.
        mySequence.Insert(0, target.DOMoveX(4, mySequence.Duration()).SetRelative());
        // Four yoyo loops: forward, back, forward, back.
        mySequence.SetLoops(4, LoopType.Yoyo);
    }
}
