// Stand-in for the timed trail renderer component (no rendering).
using UnityEngine;

public class TimedTrailRenderer : MonoBehaviour
{
	public Color[] _colors = new Color[0];
}
