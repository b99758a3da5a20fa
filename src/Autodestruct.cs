/*
 * Destroys its own game object once Delay seconds have passed after Start begins.
 */
using UnityEngine;
using System.Collections;

public class Autodestruct : MonoBehaviour
{
    public float Delay;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(Delay);
        Destroy(gameObject);
    }
}
