/*
 * Pickup that hands its Powerup to PowerupManager when the player car touches its trigger. It can
 * bob with an endless yoyo tween. On pickup it detaches and shows its glow. It then either
 * destroys itself, or strips its collider and rigidbody and broadcasts Collected to itself and its
 * children.
 */
using DG.Tweening;
using UnityEngine;

public class PowerupItem : MonoBehaviour
{
	[SerializeField]
	private Powerup _powerup;
	[SerializeField]
	private GameObject _glowPref;
	private BoxCollider _box;

	[SerializeField]
	private bool _destroyAfterCollect = true;

	[SerializeField]
	private bool _shouldLevitate = true;

	public Powerup Powerup { get { return _powerup; } }

	System.Collections.IEnumerator MoveIfBadPosition ()
	{
		while (IsPositionBanned(_box))
		{
			transform.SetZPosition(transform.position.z + Random.Range(3f, 7f));
			yield return null;
		}
	}

	private void Start ()
	{
		if (_shouldLevitate)
		{
			transform
				.DOLocalMoveY(0.5f, 1f)
				.SetLoops(-1, LoopType.Yoyo)
				.SetEase(Ease.InOutQuad);
		}

		_box = GetComponent<BoxCollider>();
	}

	private bool IsPositionBanned (BoxCollider box)
	{
		Collider[] hitColliders = Physics.OverlapSphere(box.center + box.transform.position, box.size.z / 2, 1 << (int)SRLayers.Powerup, QueryTriggerInteraction.Collide);

		if (hitColliders.Length == 1 && hitColliders[0].attachedRigidbody.gameObject == gameObject)
		{
			return false;
		}

		return hitColliders.Length > 0;
	}

	private void OnTriggerEnter (Collider other)
	{
		// Both the Player tag and a main-car or ghost layer are required.
		if (other.tag == "Player")
		{
			if (other.gameObject.layer == (int)SRLayers.MainCar ||
				other.gameObject.layer == (int)SRLayers.GhostMainCar)
			{
				Pickup();
			}
		}
	}

	private void Pickup ()
	{
		if (_glowPref != null)
		{
			_glowPref.SetActive(true);
			// Unparenting keeps the glow alive after this object is destroyed.
			_glowPref.transform.parent = null;
		}

		PowerupManager.Instance.ActivatePowerup(_powerup);

		if (_destroyAfterCollect)
		{
			Destroy(gameObject);
		}
		else
		{
			// Removing the collider stops further triggers, so the powerup is granted once while
			// the object stays for its collected animation.
			Destroy(GetComponent<Collider>());
			Destroy(GetComponent<Rigidbody>());
			BroadcastMessage("Collected");
		}
	}
}
