/*
 * Turns on this object's Projector when the PlayerPrefs value DayTime equals 1.
 */
using UnityEngine;

public class DateTimeEnabler : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
        if (PlayerPrefs.GetInt("DayTime") == 1)
            GetComponent<Projector>().enabled = true;
	}
}
