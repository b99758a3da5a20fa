// Stand-in for the Standard Assets color-correction image effect (no rendering).
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class ColorCorrectionCurves : MonoBehaviour
	{
		public float saturation = 1f;
	}
}
