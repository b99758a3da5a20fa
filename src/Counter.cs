/*
 * An odometer-style display of DistanceManager's current distance as rolling digits. Update polls
 * the distance, and when it changes, the Value setter clamps it to zero or above and redraws. Each
 * digit slot has a current text and a next text stacked vertically. The fractional part of the
 * value slides them so a digit rolls toward its successor. The roll carries leftward only while
 * every digit to the right is 9.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Counter : MonoBehaviour
{
    [SerializeField] private float _value;
    public Text[] Numbers;
    public Text[] NextNumbers;

    private float[] CurrentNumbers;

    private float _prevValue;

    public float Value
    {
        get { return _value; }
        set
        {
            _value = Mathf.Clamp(value, 0, float.MaxValue);
            ShowNumber();
        }
    }

    // Use this for initialization
    private void Start()
    {
        _prevValue = _value;
        ShowNumber();
    }

    private void ShowNumber()
    {

        _prevValue = _value;

        var integerPart = (int) Value;
        var fractPart = Value - integerPart;
        // D5 pads to at least five digits, so 42 becomes 00042. Numbers and NextNumbers need one
        // entry for each character of this string.
        string valueAsString = integerPart.ToString("D5");
        var len = valueAsString.Length;
        bool isFract = true;

        for (var i = len - 1; i >= 0; i--)
        {
            var charToNumber = Convert.ToInt32(valueAsString[i].ToString());
            Numbers[i].text = charToNumber.ToString();
            NextNumbers[i].text = ((charToNumber + 1)%10).ToString();
            // Example: 1299.4 gives 01299. Both 9s roll by 0.4, and the 2 rolls too because every
            // digit to its right is 9. The carry stops at the 2, so the 1 and the leading 0 stay
            // put.
            MoveNumberCanvas(i, isFract ? fractPart : 0);

            if (charToNumber < 9)
                isFract = false;
        }
    }

    private void MoveNumberCanvas(int i, float fractPart)
    {
        var rectTransform = Numbers[i].GetComponent<RectTransform>();
        // The current digit rises by the parent height times the fraction. The next digit sits one
        // parent height below it and rises into place. Both keep a fixed offset of 5.
        rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x,
            rectTransform.parent.GetComponent<RectTransform>().sizeDelta.y*(fractPart) + 5);

        rectTransform = NextNumbers[i].GetComponent<RectTransform>();
        rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x,
            rectTransform.parent.GetComponent<RectTransform>().sizeDelta.y*(fractPart - 1) + 5);
    }

    private void Update()
    {
        _value = DistanceManager.Instance.CurrentDistance;

        if(_prevValue != _value)
            Value = _value;
    }
}
