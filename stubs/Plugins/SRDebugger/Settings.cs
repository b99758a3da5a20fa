// Stand-in for the SRDebugger settings asset type named by src/SRResources.cs.
using UnityEngine;

namespace SRDebugger
{
	public class Settings : ScriptableObject
	{
	}
}
