using UnityEngine;

[ExecuteInEditMode]
public class LookAtCamera : MonoBehaviour
{
    // Update is called once per frame
    private void Update()
    {
        // Runs in edit mode too and needs a camera tagged MainCamera.
        transform.LookAt(Camera.main.transform);
    }
}
