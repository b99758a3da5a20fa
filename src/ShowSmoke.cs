/*
 * Unless ShouldNotShowSmoke is set, may spawn smoke parented to the source, with probability
 * StartSmokeChance plus a fixed 0.1. It then places an explosion at the centre of the contact
 * points' bounding box. Both parts are skipped, with Success, when the flag is set.
 */
using UnityEngine;

public class ShowSmoke : Action
{
    public GameObject SmokePref;
    public GameObject ExplosionPref;
    public Transform SmokeSource;
    public float StartSmokeChance = 0.25f;
    private float StartSmokeChanceBias = 0.1f;

    public bool ShouldNotShowSmoke { get; set; }


    public override ActionResult Process()
    {
        if (ShouldNotShowSmoke)
        {
            return ActionResult.Success;
        }

        // With the default 0.25 plus 0.1, each call has a 35% chance; a sum above 1 always spawns.
        if (Random.value < StartSmokeChance + StartSmokeChanceBias)
        {
          
            // Falls back to this transform when no source is set; parenting makes the smoke follow
            // the source.
            Transform parent = SmokeSource != null ? SmokeSource : transform;
            GameObject smoke = Instantiate(SmokePref, parent.position, parent.rotation);
            smoke.transform.parent = parent;
        }

        // The explosion does not depend on the smoke roll.
        if (ExplosionPref != null)
        {
            ContactPoint[] contacts = blackboard.GetValue<ContactPoint[]>("Contacts");
            if (contacts != null && contacts.Length > 0)
            {
                // Seeded from the first contact and widened per axis; the explosion goes halfway
                // between the min and max corners.
                Vector3 minPos = contacts[0].point;
                Vector3 maxPos = contacts[0].point;
                foreach (ContactPoint contact in contacts)
                {
                    minPos = Vector3.Min(minPos, contact.point);
                    maxPos = Vector3.Max(maxPos, contact.point);
                }

                Instantiate(ExplosionPref, Vector3.Lerp(minPos, maxPos, 0.5f), transform.rotation);
            }
        }
        

        return ActionResult.Success;
    }
}
