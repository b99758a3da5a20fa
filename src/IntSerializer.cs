/*
 * Converts ints to and from strings with Convert.ChangeType; non-numeric text throws
 * FormatException and out-of-range text throws OverflowException.
 */
using System;

using UnityEngine;

public class IntSerializer : IValueSerializer
{
    #region IValueSerializer implementation

    public string Serialize(object value)
    {
        return (string)Convert.ChangeType(value, TypeCode.String);
    }

    public object Deserialize(string value)
    {
        return Convert.ChangeType(value, TypeCode.Int32);
    }

    #endregion
}
