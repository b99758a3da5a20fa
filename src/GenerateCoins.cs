/*
 * Spawns rows of coins on the current level segment. Each Process raises the stored CoinSetChance
 * according to segment size and rolls against it. After a row is placed, the chance resets to
 * zero. GenerateCoinSet picks a lane and a random start z within the segment. It raycasts each
 * coin spot and spawns the row only if every hit is near ground height.
 */
using UnityEngine;
using System.Collections.Generic;

public class GenerateCoins : Action {
	public float StartChance;
	public GameObject CoinPrefab;
	public LayerMask LayersToIgnore;
	public List<int> NumbersOfCoins;
	public float DistanceBetweenCoins = 1f;
	public float CoinY                = 0.32f;
	
	protected override void Awake() {
		base.Awake();

		blackboard.SetValue<float>("CoinSetChance", StartChance);
	}

	public override ActionResult Process() {
		var play = blackboard.GetValue<bool>("IsPlay");
		if(!play) {
			return ActionResult.Fail;
		}
		var size = blackboard.GetValue<float>("Size");
		var currentChance = blackboard.GetValue<float>("CoinSetChance");
		// A Size of 40 adds 40 / 40 / 2.5 = 0.4 per call.
		currentChance += size / 40f / 2.5f;
		if(currentChance > Random.value) {
			if(GenerateCoinSet()) {
				currentChance = 0;
			}
		}
		
		blackboard.SetValue<float>("CoinSetChance", currentChance);
		
		return ActionResult.Success;
	}

	public bool GenerateCoinSet() {
		int number = NumbersOfCoins[UnityEngine.Random.Range(0, NumbersOfCoins.Count)];
		var size = blackboard.GetValue<float>("Size");
		var levelObject = blackboard.GetValue<GameObject>("LevelObject");
		if(levelObject == null) {
			return false;
		}
		var car = MainCar.Instance;
		if(car == null) {
			return false;
		}
		float playerPositionX = car.CurrentPosition.x;
		// With 30% chance the coins go in the player's lane, otherwise in the other lane.
		float otherLaneX = playerPositionX > 0 ? -1.5f : 1.5f;
		float playerLaneX = playerPositionX > 0 ? 1.5f : -1.5f;
		float currentPositionX = UnityEngine.Random.value < 0.3f ? playerLaneX : otherLaneX;

		bool fillCoins = true;
		float firstZPosition = levelObject.transform.position.z - size / 2f + DistanceBetweenCoins;
		// Leaves room for number + 1 spacings so the whole row ends inside the segment.
		float lastZPosition = levelObject.transform.position.z + size / 2f - DistanceBetweenCoins * (number + 1);
		float randomStartZ = UnityEngine.Random.Range(firstZPosition, lastZPosition);
		for (int i = 0; i < number; i++) {
			RaycastHit hit;
			var raycastStart = new Vector3(currentPositionX, 100f, randomStartZ + DistanceBetweenCoins * i);
			if(Physics.Raycast(raycastStart, -Vector3.up, out hit, 1000f, ~LayersToIgnore)) {
				// A spot with no raycast hit leaves fillCoins unchanged.
				var onGround = Mathf.Abs(hit.point.y) < CoinY;
				fillCoins = fillCoins && onGround;
			}
		}
		if(fillCoins) {
			for (int i = 0; i < number; i++) {
				var coinPosition = new Vector3(currentPositionX, CoinY, randomStartZ + DistanceBetweenCoins * i);
				Instantiate(CoinPrefab, coinPosition, Quaternion.identity);
			}
		} else {
			return false;
		}
		return true;
	}
}
