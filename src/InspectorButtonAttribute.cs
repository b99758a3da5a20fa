/*
 * Tags a field so that an inspector drawer can show a button that calls the method named
 * MethodName. The button width is copied from kDefaultButtonWidth when each attribute is created.
 */
using UnityEngine;
using System;

[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
public class InspectorButtonAttribute : PropertyAttribute
{
    public readonly string MethodName;
    private float _buttonWidth = kDefaultButtonWidth;

    public InspectorButtonAttribute(string MethodName)
    {
        this.MethodName = MethodName;
    }

    public static float kDefaultButtonWidth = 80;

    public float ButtonWidth
    {
        get { return _buttonWidth; }
        set { _buttonWidth = value; }
    }
}
