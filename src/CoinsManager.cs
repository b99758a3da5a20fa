/*
 * Lazily created plain C# singleton exposing the coin total, stored in PlayerPrefs under Coins
 * with 0 when unset; every read and write goes straight to PlayerPrefs, so ad rewards added under
 * that key show up here at once.
 */
using UnityEngine;

public class CoinsManager
{
    //-------------------------------------------------------------------
    private static CoinsManager _instance;
    //-------------------------------------------------------------------
    public static CoinsManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new CoinsManager();
            }
            return _instance;
        }
    }
    //---------------------------------------------------------------------
    public int Coins
    {
        get
        {
            return PlayerPrefs.GetInt("Coins", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Coins", value);
        }
    }
    //---------------------------------------------------------------------
}
