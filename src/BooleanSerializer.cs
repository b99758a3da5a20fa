/*
 * Converts booleans to and from strings with Convert.ChangeType, so "True" or "false" parse back
 * and other text throws FormatException.
 */
using System;

using UnityEngine;

public class BooleanSerializer : IValueSerializer
{
    #region IValueSerializer implementation

    public string Serialize(object value)
    {
        return (string)Convert.ChangeType(value, TypeCode.String);
    }

    public object Deserialize(string value)
    {
        return Convert.ChangeType(value, TypeCode.Boolean);
    }

    #endregion
}
