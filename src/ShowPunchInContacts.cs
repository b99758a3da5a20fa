/*
 * Each frame, spawns an impact effect, and an explosion when one is set, at every contact point
 * stored in blackboard "Contacts", sized by collision speed. Clearing "Contacts" afterwards means
 * each batch of contacts spawns effects only once.
 */
using UnityEngine;

public class ShowPunchInContacts : MonoBehaviour
{
    public GameObject PunchPref;
    public GameObject ExplosionPref;

    private Blackboard _blackboard;

    void Awake()
    {
        _blackboard = GetComponent<Blackboard>();
    }

    void Update()
    {
        // Filled by other components; null means there is nothing new to show.
        ContactPoint[] contacts = _blackboard.GetValue<ContactPoint[]>("Contacts");
        Vector3 collisionVelocity = _blackboard.GetValue<Vector3>("CollisionVelocity");

        if (contacts == null)
        {
            return;
        }

        // We will have some collider contacts we need to iterate through.
        foreach (ContactPoint contact in contacts)
        {
            // LookRotation turns the effect's forward axis along the contact normal.
            GameObject punch = Instantiate(PunchPref, contact.point, Quaternion.LookRotation(contact.normal));
            // Scale runs from 0.2 to 2 as speed goes from 0 to 15; speed 7.5 gives about 1.1, and
            // Lerp clamps faster hits at 2.
            punch.transform.localScale = Vector3.Lerp(new Vector3(0.2f, 0.2f, 0.2f), new Vector3(2f, 2f, 2f), collisionVelocity.magnitude / 15f);

            if (ExplosionPref != null)
            {
                GameObject explosion = Instantiate(ExplosionPref, contact.point, Quaternion.LookRotation(contact.normal));
                explosion.transform.localScale = Vector3.Lerp(new Vector3(0.2f, 0.2f, 0.2f), new Vector3(2f, 2f, 2f), collisionVelocity.magnitude / 15f);
            }
        }

        // Cleared only after every contact has spawned its effects.
        _blackboard.SetValue<object>("Contacts", null);
    }
}
