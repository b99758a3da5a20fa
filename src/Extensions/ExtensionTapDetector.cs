using UnityEngine;

namespace Extensions
{
    /// <summary>class provides extension methods for TapDetector</summary>
    public static class ExtensionTapDetector
    {
        /// <summary>Extended method</summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static TapDetector getTapDetector(this GameObject obj)
        {
            // Returns null when the object has no TapDetector attached.
            return obj.GetComponent<TapDetector>();
        }
    }
}
