/*
 * Singleton holding the run's health, clamped to 0.._maxHealth, with HealthChanged raised only
 * when the stored value actually changes.
 */
using System;
using UnityEngine;

public class HealthManager : MonoBehaviour
{
    //---------------------------------------------------------------------
    [SerializeField]
    private int _maxHealth = 5;

    private int _health;

    public event System.Action HealthChanged = delegate { };
    //---------------------------------------------------------------------
    public static HealthManager Instance { get; private set; }

    public int Health {
        get { return _health; }
        set {
            int newValue = Mathf.Clamp(value, 0, _maxHealth);
            // Unchanged results are ignored, such as setting 7 while already at _maxHealth 5,
            // since 7 clamps to 5.
            if (newValue != _health) {
                _health = newValue;
                HealthChanged();
            }
        }
    }

    //---------------------------------------------------------------------
    void Awake()
    {
        Instance = this;
        bool bonusHeart = PlayerPrefs.GetInt("BonusHeart", 0) == 1;
        if (bonusHeart)
        {
            Health++;
        }
        // The bonus flag is cleared whether or not it was set, so it applies to one Awake only.
        PlayerPrefs.SetInt("BonusHeart", 0);
    }
    //--------------------------------------------------------------------- 
}
