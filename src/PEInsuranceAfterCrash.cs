/*
 * When the effect ends, attaches a coin shower to the main car, credits InsuranceCost in coins and
 * plays the reward animation for it.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class PEInsuranceAfterCrash : PowerupEffect
{
    protected override void OnEnd()
    {
        var coinShower = SRResources.Effects.InsuranceCoinShower.Load();
        // The prefab's local position is used as an offset from the car body's position.
        var instance = GameObject.Instantiate(coinShower, MainCar.Instance.RigidBody.position + coinShower.transform.localPosition, coinShower.transform.localRotation);		
        instance.transform.parent = MainCar.Instance.RigidBody;			
		CoinsManager.Instance.Coins += MainCar.Instance.InsuranceCost;
		VideoRewardAnimation.Instance.ShowAnimation(MainCar.Instance.InsuranceCost, 2.5f);
    }
}
