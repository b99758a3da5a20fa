// Stand-in for Unity's UnityEngine.Assertions (not the engine): a failed assertion logs an error, as Unity's default does.
namespace UnityEngine.Assertions
{
	public static class Assert
	{
		public static void IsTrue(bool condition, string message = null) { if (!condition) Debug.LogError("Assertion failed. Value was False" + (message == null ? "" : "\n" + message)); }
	}
}
