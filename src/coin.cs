/*
 * A coin pile that a Player-tagged trigger collects once, outside game over. Collecting reports
 * Value to score handlers, removes the collider and rigidbody, then animates the pile away layer
 * by layer before the object destroys itself.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

public class Coin : MonoBehaviour
{
    [SerializeField] private GameObject _glowPref;
    [SerializeField] private GameObject _santaGlowPref;
    private bool _collected;

    [SerializeField] private GameObject[] _shines;
    
    [SerializeField] private GOList[] _coinLayers;


    /// <summary>
    /// Awake sets this to 1; it is sent to the score handlers and also picks the glow prefab.
    /// </summary>
    public int Value { get; set; }

    private GameObject GlowPrefab => Value == 7 ? _santaGlowPref : _glowPref; // holliday id = 7

    private void Awake()
    {
        Value = 1;
    }

    private void Collect()
    {
        if (_collected)
            return;

        _collected = true;
        BroadcastExecuteEvents.Execute<IScoreEventHandler>(null, (i, d) => i.OnScore(Value));
        
        // Removing these stops further trigger and physics contact while the animation plays.
        Destroy(GetComponent<BoxCollider>());
        Destroy(GetComponent<Rigidbody>());

        StartCoroutine(AnimateCollect());
    }

    private IEnumerator AnimateCollect()
    {
        var pos = transform.position;
        // Read before its component is destroyed; the loop below needs one _coinLayers entry per
        // coin.
        var coinCount = GetComponent<CoinsValueByPowerup>().CurrentPileSize;
        Destroy(GetComponent<CoinsValueByPowerup>());

        // Each pass hides the bottom layer, drops the shines and every higher layer by 0.5 over
        // 0.1 seconds, and spawns a glow, with passes 0.12 seconds apart; a pile of 3 gets two
        // passes plus the final glow, three glows in all.
        for (var i = 0; i < coinCount - 1; i++)
        {
            foreach (var model in _coinLayers[i].Models)
            {
                model.SetActive(false);
            }

            foreach (var shine in _shines)
            {
                shine.transform.DOLocalMoveY(-0.5f, 0.1f).SetRelative();
            }

            for (var j = i + 1; j < coinCount; j ++)
            {
                foreach (var model in _coinLayers[j].Models)
                {
                    model.transform.DOLocalMoveY(-0.5f, 0.1f).SetRelative();
                }
            } 
            
            Instantiate(GlowPrefab, new Vector3(pos.x,pos.y + 0.5f,pos.z), transform.rotation);

            yield return new WaitForSeconds(0.12f);
        }
        
        Instantiate(GlowPrefab, new Vector3(pos.x,pos.y + 0.5f,pos.z), transform.rotation);

        Destroy(gameObject);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (GameStateEvents.Instance.State == GameState.GameOver || other.gameObject.tag != "Player")
            return;

        Collect();
    }

    [Serializable]
    private class GOList
    {
        public GameObject[] Models;
    }
}
