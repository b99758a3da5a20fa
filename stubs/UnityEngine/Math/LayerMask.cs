// Stand-in for Unity's LayerMask (math only, not the engine).
using System;

namespace UnityEngine
{
	/// <summary>A 32-bit mask with one bit per layer. Only Unity's builtin layer names are known.</summary>
	[Serializable]
	public struct LayerMask
	{
		static readonly string[] s_Names =
		{
			"Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
			"", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "",
		};

		int m_Mask;

		public static implicit operator int(LayerMask mask) => mask.m_Mask;
		public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };

		/// <summary>"" for layers without a builtin name and for indexes outside 0..31.</summary>
		public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? s_Names[layer] : "";
	}
}
