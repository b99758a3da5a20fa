// Stand-in for DOTween (not the real library): the enums and delegates of its public API that the game uses.
namespace DG.Tweening
{
	public delegate void TweenCallback();

	// Only the curves the game uses. Tweeners default to OutQuad (DOTween.defaultEaseType), Sequences to Linear.
	public enum Ease { Linear, InQuad, OutQuad, InOutQuad }

	// Restart: every loop plays start to end. Yoyo: odd loops play back from end to start.
	public enum LoopType { Restart, Yoyo }

	// Which player-loop message advances the tween: Update, LateUpdate or FixedUpdate.
	public enum UpdateType { Normal, Late, Fixed }

	// Fast: shortest way to the end rotation (never beyond 360). FastBeyond360: euler angles as given, so (0, 360, 0) is a full turn.
	public enum RotateMode { Fast, FastBeyond360 }

	public enum LogBehaviour { Default, Verbose, ErrorsOnly }
}

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);
}
