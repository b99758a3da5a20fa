/*
 * Plays a confetti burst and sound, by chance, once the main car's logic position passes a set
 * distance beyond this object along z.
 */
using UnityEngine;

public class Confetti : MonoBehaviour
{
    //-------------------------------------------------------------
    [SerializeField]
    private float Distance;
    [SerializeField]
    private float FireChance;
    
    
    private bool fired;
    //-------------------------------------------------------------
    void OnEnable()
    {
        // Re-armed on each enable, so the object can fire again after being disabled and
        // re-enabled.
        fired = false;
    }
    //-------------------------------------------------------------
    void Update()
    {
        if (!fired)
        {
            if (MainCar.Instance.CurrentLogicPosition.z > (transform.position.z + Distance))
            {
                // Marked fired before the chance roll, so a failed roll, such as 0.8 against
                // FireChance 0.5, is not retried.
                fired = true;
                if (Random.Range(0.0f, 1.0f) < FireChance)
                {
                    GetComponent<ParticleSystem>().Play();
                    GetComponent<AudioSource>().Play();
                }
            }
        }        
    }
    //------------------------------------------------------------
}
