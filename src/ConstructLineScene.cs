/*
 * Instantiates NumChanks chunk prefabs as children, starting at StartPoint and stepping ChankSize
 * along negative x. Each chunk receives its index through an Init message.
 */
using UnityEngine;

public class ConstructLineScene : Action {
	public int NumChanks;
	public float ChankSize;
	public GameObject ChankPrefab;
	public Transform StartPoint;

	public override ActionResult Process() {
		var position = StartPoint.position;
		for (int i = 0; i < NumChanks; i++) {
			var go = Instantiate(ChankPrefab, position, Quaternion.identity);
			go.SendMessage("Init", i);
			go.transform.parent = transform;
			
			position = new Vector3(position.x - ChankSize, position.y, position.z);
		}
		return ActionResult.Success;
	}
}
