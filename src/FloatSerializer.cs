/*
 * Converts floats to and from strings with Convert.ChangeType, which uses the current culture, so
 * the decimal separator depends on the device locale.
 */
using System;

using UnityEngine;

public class FloatSerializer : IValueSerializer
{
    #region IValueSerializer implementation

    public string Serialize(object value)
    {
        return (string)Convert.ChangeType(value, TypeCode.String);
    }

    public object Deserialize(string value)
    {
        return Convert.ChangeType(value, TypeCode.Single);
    }

    #endregion
}
