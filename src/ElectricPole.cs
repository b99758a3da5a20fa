/*
 * Chooses a pole prefab by how many sectors have loaded and spawns it as a child at the local
 * origin. Each enable resets the choice to the first variant and replaces any pole spawned before.
 */
using System;
using UnityEngine;

public class ElectricPole : MonoBehaviour {

    public PoleVariant[] VariantsPrefabs;

    private int _currentVariantIndex;

    [Serializable]
    public class PoleVariant
    {
        public int maxScore;
        public GameObject Prefab;
    }

    private PoleVariant CurrentVariant { get { return VariantsPrefabs[_currentVariantIndex]; } }

    void OnEnable()
    {
        _currentVariantIndex = 0;
        InstantiateVariant();
    }

    private void InstantiateVariant()
    {
        var score = OptLevelGenerator.Instance.LoadedSectors;
        // The sector count wraps at the last variant's maxScore. The walk then stops at the first
        // variant whose maxScore reaches it, so variants must be ordered by rising maxScore. For
        // example, with limits 10, 20, 30 and 47 sectors, 47 % 30 = 17, which picks the second
        // variant.
        score %= VariantsPrefabs[VariantsPrefabs.Length - 1].maxScore;
        while (CurrentVariant.maxScore < score && _currentVariantIndex < VariantsPrefabs.Length - 1)
        {
            _currentVariantIndex++;
        }

        if (_pole != null)
        {
            Destroy(_pole);
        }
        _pole = Instantiate(CurrentVariant.Prefab);
        _pole.transform.parent = transform;
        _pole.transform.localPosition = Vector3.zero;
        _pole.transform.localRotation = Quaternion.identity;
        _pole.transform.localScale = Vector3.one;
    }

    private GameObject _pole;
}
