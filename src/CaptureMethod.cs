/// <summary>
/// Ways to capture an image: app capture, pixel read or render texture, each either synchronous or
/// asynchronous.
/// </summary>
public enum CaptureMethod
{
    AppCapture_Asynch,
    AppCapture_Synch,
    ReadPixels_Asynch,
    ReadPixels_Synch,
    RenderToTex_Asynch,
    RenderToTex_Synch
}
