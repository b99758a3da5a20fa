/*
 * Fades the glow sprite to half opacity and back each second, looping forever.
 */
using UnityEngine;
using DG.Tweening;

public class CoinAnimation : MonoBehaviour {

    public SpriteRenderer Glow;
    public SpriteRenderer Shine;

	// Use this for initialization
	void Start () {
        Glow.DOFade(0.5f, 1f).SetLoops(-1, LoopType.Yoyo);

    }
}
