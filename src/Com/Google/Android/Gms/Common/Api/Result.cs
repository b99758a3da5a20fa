/*
 * Declares a result type that exposes the Status of a call.
 */
namespace Com.Google.Android.Gms.Common.Api {
	public interface Result {

		Status getStatus();
	}
}
