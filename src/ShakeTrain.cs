/*
 * Jitters the object along local x every frame by a random amount up to Power times the frame
 * time, resetting local y and z to zero.
 */
using UnityEngine;

public class ShakeTrain : MonoBehaviour
{
    //--------------------------------------------------------------
    public float Power;
    //-------------------------------------------------------------
    void Update()
    {
        transform.localPosition = new Vector3(
            Random.Range(-Power, Power) * Time.deltaTime,
            0f,
            0f);
    }
    //-------------------------------------------------------------
}
