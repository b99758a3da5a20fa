/*
 * Moves a sprite along its CurvedPath by percent, offset by the path's position, and destroys
 * itself at the end, when the path is gone, or when it is disabled. A positive FlickerFrequency
 * makes the sprite fade between full and 0.4 opacity.
 */
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class ElectricityParticle : MonoBehaviour
{
    public CurvedPath Path { get; set; }

    public float TimeForPath;
    public float FlickerFrequency;  //times per sec

    public float CurrentPercent;

    void Start()
    {
        transform.position = Path.transform.position;
        if (FlickerFrequency > 0f)
        {
            // Each fade leg lasts 1 / FlickerFrequency seconds, e.g. 0.25 s at 4.
            GetComponent<SpriteRenderer>().DOFade(0.4f, 1f / FlickerFrequency).SetLoops(-1, LoopType.Yoyo);
        }
    }

    void OnDisable()
    {
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if (Path == null)
        {
            Destroy(gameObject);
            return;
        }
        // Progress grows by the share of TimeForPath that has passed, e.g. 0.5 per second when
        // TimeForPath is 2.
        CurrentPercent += Time.deltaTime / TimeForPath;
        if (CurrentPercent >= 1f)
        {
            Destroy(gameObject);
        }
        transform.position = Path.Spline.GetPointByPercent(CurrentPercent) + Path.transform.position;
    }
}
