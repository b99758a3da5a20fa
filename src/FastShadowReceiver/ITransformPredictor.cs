/*
 * Returns Bounds that estimate how position and Euler angles change over the next frame.
 */
namespace FastShadowReceiver {
	using UnityEngine;

  public interface ITransformPredictor {
		Bounds PredictNextFramePositionChanges ();
		Bounds PredictNextFrameEulerAngleChanges ();
	}
}
