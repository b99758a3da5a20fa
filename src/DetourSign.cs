/*
 * Saves the sign's local position, rotation and scale once in Awake. On each enable it restores
 * them and puts the Rigidbody to sleep, so a reused sign starts in its original pose and at rest.
 */
using UnityEngine;

public class DetourSign : MonoBehaviour {

    private Vector3 _storedPosition;
    private Quaternion _storedRotation;
    private Vector3 _storedScale;

    void Awake () {
        _storedPosition = transform.localPosition;
        _storedRotation = transform.localRotation;
        _storedScale = transform.localScale;
    }
	
	void OnEnable () {
        transform.localPosition = _storedPosition;
        transform.localRotation = _storedRotation;
        transform.localScale = _storedScale;
        GetComponent<Rigidbody>().Sleep();
    }
}
