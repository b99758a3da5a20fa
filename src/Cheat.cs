/*
 * Debug button handler that adds 1000 coins to the CoinsManager balance.
 */
using UnityEngine;

public class Cheat : MonoBehaviour 
{
    public void Add100Coins()
    {
        CoinsManager.Instance.Coins += 1000;
    }
}
