// Stand-in for Unity's UnityEngine.Assertions namespace (not the engine): the game names it and calls nothing in it.
namespace UnityEngine.Assertions
{
	public static class Assert
	{
	}
}
