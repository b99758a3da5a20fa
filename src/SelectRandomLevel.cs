/*
 * Chooses the next road segment and writes its scene name to "Level" and its length to "Size".
 * Before play starts it draws from the first StartSegmentCount straight segments. During play it
 * alternates between straight and long segments, keeps only levels whose complexity range covers
 * the step count, and avoids repeating the previous level. PlayerPrefs "DayTime" can add an
 * evening suffix to every name.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Выбирает случайный игровой сектор.
/// </summary>
public class SelectRandomLevel : Action
{
    /// <summary>
    /// Количество "коротких" участков дороги в начале игры.
    /// </summary>
    public int StartSegmentCount;

    /// <summary>
    /// Список "коротких" участков дороги.
    /// </summary>
    public List<Level> StraightLevels;

    /// <summary>
    /// Список "длинных" участков дороги.
    /// </summary>
    public List<Level> Levels;

    /// <summary>
    /// Number of levels loaded since play began; exposed through Step.
    /// </summary>
    private int _step;
    /// <summary>
    /// The "LevelsLoaded" value at the last selection, used to detect a new load.
    /// </summary>
    private int _previouslyLoadedCount;
    /// <summary>
    /// The "LevelsLoaded" value from the last pre-play selection; it is the baseline for _step.
    /// </summary>
    private int _firstLevelNum;

    /// <summary>
    /// Whether the current pick comes from the straight list.
    /// </summary>
    private bool _straight;




    public int Step
    {
        get { return _step; }
    }

	public override ActionResult Process()
	{
        int time = PlayerPrefs.GetInt("DayTime", 0);
        string add = string.Empty;
        // 0 or any unlisted value leaves no suffix. 1 appends "_evening" to every name that is
        // compared or stored.
        switch (time)
        {
            case 0:
                break;
                
            case 1:
                add = "_evening";
                break;   
        }

		// Levels must be non-empty even on the pre-play path, which draws only from
		// StraightLevels.
		if (null == Levels || Levels.Count == 0)
		{
			return ActionResult.Fail;
		}

        string previous = blackboard.GetValue<string>("PreviousLevel");
        // Pre-play path: draws again while the pick equals the previous level, so the capped range
        // needs a name other than the previous one.
        if (false == blackboard.GetValue<bool>( "IsPlay" ))
        {
            Level level;
            do
            {
                _firstLevelNum = blackboard.GetValue<int>("LevelsLoaded");


                // The index range is capped by StartSegmentCount; 5 straight levels with a count
                // of 3 draw from indices 0 to 2.
                level = StraightLevels[UnityEngine.Random.Range(0, Mathf.Min(StraightLevels.Count, StartSegmentCount))];
            }
            while (level.Name + add == previous);


            blackboard.SetValue<string>("Level", level.Name + add);
            blackboard.SetValue<float>("Size", level.Size);
            return ActionResult.Success;
        }


        int current = blackboard.GetValue<int>("LevelsLoaded");
        _step = current - _firstLevelNum;

        Level selected = null;
        // The kind changes only once per new load. Straight always follows long, and after
        // straight there is an 80% chance of long. Repeated calls at the same count keep the kind.
        if (_previouslyLoadedCount != current)
        {
            if (_straight == false )
            {
                _straight = true;
            }
            else if (UnityEngine.Random.Range(0.0f, 1.0f) < 0.8f )
            {
                _straight = false;
            }
        }

        // Keeps drawing until the current list yields a level whose complexity range covers _step
        // and whose name differs from the previous one. At step 4, a level with minimum 5 is
        // rejected.
        while (null == selected || selected.Name + add == previous)
        {
            if (_straight == true)
            {
                selected = StraightLevels[UnityEngine.Random.Range(0, StraightLevels.Count)];
            }
            else
            {
                selected = Levels[UnityEngine.Random.Range(0, Levels.Count)];
            }

            if (_step < selected.ComplexyMin || _step > selected.ComplexyMax)
            {
                selected = null;
            }
        }
        _previouslyLoadedCount = current;

        // An empty name returns Fail, although _previouslyLoadedCount is already updated.
        if (selected.Name.Length == 0)
        {
            return ActionResult.Fail;
        }

        blackboard.SetValue<string>("Level", selected.Name + add);
        blackboard.SetValue<float>("Size", selected.Size);

        return ActionResult.Success;
	}


    /// <summary>
    /// Описывает игровой сектор.
    /// </summary>
    [System.Serializable]
    public class Level
    {
        /// <summary>
        /// Идентификатор сектора.
        /// </summary>
        public string Name;


        /// <summary>
        /// Минимальная сложность эдемента.
        /// </summary>
        public int ComplexyMin;

        
        /// <summary>
        /// Максимальная сложность эдемента.
        /// </summary>
        public int ComplexyMax = int.MaxValue;

        /// <summary>
        /// Длина сектра.
        /// </summary>
        public float Size = 40;
    }
}
