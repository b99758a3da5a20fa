/*
 * When the stored DayTime preference is 1, halves each colour of the sibling TimedTrailRenderer at
 * Start, alpha included: (1,1,1,1) becomes (0.5,0.5,0.5,0.5).
 */
using UnityEngine;

/// <summary>
/// This class sets trail colors
/// </summary>
public class TrailDateTime : MonoBehaviour
{
    #region Fields

    #endregion

    #region Methods
    void Start()
    {
        if (PlayerPrefs.GetInt("DayTime", 0) == 1)
        {
            TimedTrailRenderer tr = GetComponent<TimedTrailRenderer>();
            for (int i = 0; i < tr._colors.Length; ++i)
            {
                tr._colors[i] *= 0.5f;
            }
        }
    }
    #endregion
}
