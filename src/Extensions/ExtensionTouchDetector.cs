using UnityEngine;

namespace Extensions
{
    /// <summary>class provides extension methods for TouchDetector</summary>
    public static class ExtensionTouchDetector
    {
        /// <summary>Extended method</summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static TouchDetector getTouchDetector(this GameObject obj)
        {
            // Returns null when the object has no TouchDetector attached.
            return obj.GetComponent<TouchDetector>();
        }
    }
}
