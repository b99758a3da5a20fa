/*
 * Stores a KeyCode by its enum name and reads it back with Enum.Parse, which is case-sensitive and
 * throws on unknown names.
 */
using UnityEngine;

public class KeyCodeSerializer : IValueSerializer
{
    #region IValueSerializer implementation

    public string Serialize(object value)
    {
        return value.ToString();
    }

    public object Deserialize(string value)
    {
        return System.Enum.Parse(typeof(KeyCode), value);
    }

    #endregion
}
