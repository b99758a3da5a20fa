/*
 * Writes a Vector3 as comma-separated x,y,z in the invariant culture and reads it back the same
 * way, so (1.5, 0, -2) round-trips as "1.5,0,-2" on any locale.
 */
using System;
using System.Globalization;

using UnityEngine;

public class Vector3Serializer : IValueSerializer
{
    #region IValueSerializer implementation

    public string Serialize(object value)
    {
        var vector = (Vector3)value;
        return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", vector.x, vector.y, vector.z);
    }

    public object Deserialize(string value)
    {
        // The invariant culture keeps commas out of the numbers themselves; input with fewer than
        // three parts throws IndexOutOfRangeException.
        var parts = value.Split(',');
        return new Vector3 (float.Parse (parts [0], CultureInfo.InvariantCulture), float.Parse (parts [1], CultureInfo.InvariantCulture), float.Parse (parts [2], CultureInfo.InvariantCulture));
    }

    #endregion
}
