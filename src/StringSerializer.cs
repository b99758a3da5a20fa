/*
 * Passes strings through unchanged; Serialize casts its argument, so a non-string value throws
 * InvalidCastException.
 */
using UnityEngine;

public class StringSerializer : IValueSerializer
{
    #region IValueSerializer implementation

    public string Serialize(object value)
    {
        return (string)value;
    }

    public object Deserialize(string value)
    {
        return value;
    }

    #endregion
}
