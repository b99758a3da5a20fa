/*
 * Extension method that returns the LongTapDetector component on a GameObject, or null if absent.
 */
using UnityEngine;
using Extensions;

namespace Extensions {
public static class ExtensionLongTapDetector {
	public static LongTapDetector getLongTapDetector(this GameObject obj) {
		return obj.GetComponent<LongTapDetector>();
	}
}
}
