using System;
using System.Globalization;

using UnityEngine;

public class Vector3Serializer : IValueSerializer
{
    #region IValueSerializer implementation

    public string Serialize(object value)
    {
        var val = (Vector3)value;
        // Invariant culture keeps '.' as the decimal mark, so ',' only separates x, y and z.
        return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", val.x, val.y, val.z);
    }

    public object Deserialize(string value)
    {
        // Fewer than three parts throws; extra parts are ignored.
        var parts = value.Split(',');
        var vec = new Vector3 (float.Parse (parts [0], CultureInfo.InvariantCulture), float.Parse (parts [1], CultureInfo.InvariantCulture), float.Parse (parts [2], CultureInfo.InvariantCulture));
        return vec;
    }

    #endregion
}
