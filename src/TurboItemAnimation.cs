/*
 * Animates a turbo pickup. Its gradient sprite pulses between opaque and transparent, and four
 * lighted sprites light up one at a time every 0.1 seconds, then pause 0.3 seconds and reset. The
 * Collected broadcast stops the loop after its current pass, which then sets the sprites to the
 * off colour, and fades the gradient out.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class TurboItemAnimation : MonoBehaviour
{
	[SerializeField]
	private SpriteRenderer _gradient;
	[SerializeField]
	private SpriteRenderer[] _lightedElements;
	[SerializeField]
	private Color _lightedColor = Color.white;
	[SerializeField]
	private Color _turnOffColor = Color.white;
	[SerializeField]
	private Color[] _defaultColors;

	private bool _isCollected = false;

	private DG.Tweening.Tweener _gradientTween;

	IEnumerator Start ()
	{
		_gradientTween = _gradient.DOColor(new Color(1, 1, 1, 0), 0.5f).SetLoops(-1, DG.Tweening.LoopType.Yoyo);
		while (!_isCollected)
		{
			// Resets as many elements as there are default colours; the chase below indexes 0 to
			// 3, so at least four lighted elements are needed.
			for (int i = 0; i < _defaultColors.Length; i++)
			{
				_lightedElements[i].color = _defaultColors[i];
			}

			yield return new WaitForSeconds(0.1f);
			_lightedElements[0].color = _lightedColor;

			yield return new WaitForSeconds(0.1f);
			_lightedElements[1].color = _lightedColor;

			yield return new WaitForSeconds(0.1f);
			_lightedElements[2].color = _lightedColor;

			yield return new WaitForSeconds(0.1f);
			_lightedElements[3].color = _lightedColor;

			yield return new WaitForSeconds(0.3f);
		}
		for (int i = 0; i < _defaultColors.Length; i++)
		{
			_lightedElements[i].color = _turnOffColor;
		}
	}

	private void Collected ()
	{
		 _isCollected = true;
		// Kills the looping tween without completing it before the final fade, so only the fade
		// drives the colour.
		_gradientTween.Kill(false);
		_gradient.DOColor(new Color(1, 1, 1, 0), 0.3f);
	}
}
