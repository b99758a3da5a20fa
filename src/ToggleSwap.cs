using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Because of this attribute, Awake and the listener also run in the editor.
/// </summary>
[ExecuteInEditMode()]
[RequireComponent(typeof(Toggle))]
/// <summary>Class helper that control on/off objects depend on toggle state</summary>
public class ToggleSwap : MonoBehaviour
{
	#region Fields
    /// <summary>Object that will be result of toggle ON action</summary>
    public GameObject OnState;
    /// <summary>Object that will be result of toggle OFF action</summary>
    public GameObject OffState;
	#endregion

	#region Methods
    private void Awake()
    {
        // Only later value changes update the objects. The state shown at start is not synced to
        // the toggle's initial value here.
        GetComponent<Toggle>().onValueChanged.AddListener(OnTargetToggleValueChanged);
    }

    /// <summary>
    /// Attached to OnValueChanged event of our Toggle
    /// </summary>
    /// <param name="newValue">New toggle value</param>
    public void OnTargetToggleValueChanged(bool newValue)
    {
        // If we have an On Picture, disable it or enable it depending on if the toggle got checked or unchecked.
        if (OnState != null)
        {
            OnState.SetActive(newValue);
        }

        // If we have an Off Picture, disable it or enable it depending on if the toggle got unchecked or checked.
        if (OffState != null)
        {
            OffState.SetActive(!newValue);
        }
    }
	#endregion
}
