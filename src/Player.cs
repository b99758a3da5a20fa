/*
 * Exposes this object's GameObject through the static Instance, set in Awake; the most recent
 * Awake wins.
 */
using UnityEngine;





public class Player : MonoBehaviour
{
    public static GameObject Instance { get; private set; }


    void Awake()
    {
        Instance = gameObject;
    }
}
