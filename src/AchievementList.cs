/*
 * Persistent singleton that indexes every Achievement on its children by concrete type, so callers
 * fetch one with GetAchievement<T>() or enumerate them all.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AchievementList : MonoBehaviour {
    
    public static AchievementList Instance { get; private set; }



    private Dictionary<Type, Achievement> _achievements = new Dictionary<Type, Achievement>();



    void Awake() {
        // A later copy destroys itself, leaving the first instance and its index in place.
        if (Instance != null) {
            Destroy(gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(gameObject);

        var children = GetComponentsInChildren<Achievement>();
        foreach (var achievement in children)
        {
            _achievements[achievement.GetType()] = achievement;
        }
    }

    public T GetAchievement<T>() where T : Achievement {
        // Throws KeyNotFoundException when no child of exactly type T was registered.
        return _achievements[typeof(T)] as T;
    }

    public IEnumerable<Achievement> GetAllAchievements()
    {
        return _achievements.Values;
    }
}
