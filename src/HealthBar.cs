/*
 * Shows one icon per point of health from HealthManager, adding icons when health rises and
 * blinking out the newest ones when it falls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HealthBar : MonoBehaviour {
    [SerializeField]
    private GameObject _healthIconPrefab;

	private List<GameObject> _healthIcons = new List<GameObject>();


    //-------------------------------------------------------------
    void Start() {
        HealthManager.Instance.HealthChanged += OnHealthChanged;
        // Called once directly so the bar matches the current health before any change event
        // arrives.
        OnHealthChanged();
    }

    void OnDestroy()
    {
        HealthManager.Instance.HealthChanged -= OnHealthChanged;
    }

    void OnHealthChanged()
    {
        while (_healthIcons.Count < HealthManager.Instance.Health)
        {
            var icon = Instantiate(_healthIconPrefab, transform);
            icon.SetActive(true);
            _healthIcons.Add(icon);
        }
        while (_healthIcons.Count > HealthManager.Instance.Health)
        {
            // Icons leave the list at once so the count matches health; going from 5 to 3 removes
            // two, and each removed icon blinks for 5 seconds before it is destroyed.
            var icon = _healthIcons[_healthIcons.Count - 1];
            _healthIcons.Remove(icon);
            StartCoroutine(DepleteHearth(icon));
        }
    }
    
    IEnumerator DepleteHearth(GameObject icon)
    {        
        var blinkCoroutine = StartCoroutine(Blink(icon));

        yield return new WaitForSeconds(5.0f);

        StopCoroutine(blinkCoroutine);
        Destroy(icon);

    }

    IEnumerator Blink(GameObject icon)
    {
        var child = icon.transform.GetChild(0);
        while (true)
        {
            // Toggles the icon's first child every 0.25 seconds until DepleteHearth stops this
            // loop.
            child.gameObject.SetActive(!child.gameObject.activeSelf);
            yield return new WaitForSeconds(0.25f);
        }
    }
}
