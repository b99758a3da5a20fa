/*
 * Base for scene achievements: subclasses supply name and description, and completion is read from
 * the social-platform achievement they assign.
 */
using UnityEngine;
using SocialPlatforms = UnityEngine.SocialPlatforms;


public abstract class Achievement : MonoBehaviour {

    protected SocialPlatforms.IAchievement SocialAchievement;

    public abstract string Name { get; }
    public abstract string Description { get; }
    public bool Completed { get { return SocialAchievement.completed; } }
}
