using UnityEngine;

/// <summary>
/// This class implements a simple touch button controller for animated buttons.
/// While the button is touched a "Clicked" bool in the animator is set to true.
/// When it is released, the "Clicked" bool is set back to false.
/// </summary>
[RequireComponent(typeof(Animator))]
public class AnimatedButtonController : Controller
{
	#region Fields
    private Animator _animator = null;
	#endregion

	#region Methods
    protected override void Awake()
    {
        base.Awake();
        _animator = GetComponent<Animator>();
    }

    /// <summary>
    /// Wired by Controller through reflection. Receives events only if a sender uses this exact
    /// name. false keeps the listener non-permanent.
    /// </summary>
    [EventAttribute("Button Start Touch", false)]
    private void OnStartTouch(TouchEvent evt)
    {
        // The animator needs a bool parameter named "Clicked".
        _animator.SetBool("Clicked", true);
    }

    [EventAttribute("Button End Touch", false)]
    private void OnEndTouch(TouchEvent evt)
    {
        _animator.SetBool("Clicked", false);
    }
	#endregion
}
