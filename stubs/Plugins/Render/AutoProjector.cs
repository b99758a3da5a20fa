// Stand-in for the Fast Shadow Receiver projector component.
using UnityEngine;

namespace FastShadowReceiver
{
	public class AutoProjector : MonoBehaviour
	{
	}
}
