/*
 * Adds extension helpers: a dictionary lookup that falls back to a default value, a LayerMask
 * layer test, and Transform setters that change one axis of position or rotation. Each Transform
 * setter reads the whole vector, changes one component, and writes the vector back. This
 * read-and-write is needed because position, localPosition and the Euler angles are struct values,
 * so a single component cannot be set in place.
 */
using System.Collections.Generic;
using UnityEngine;

public static class DictionaryExtension
{
    /// <summary>
    /// Returns the stored value when the key exists, and defaultValue otherwise; a missing key
    /// never throws.
    /// </summary>
    public static TValue GetValueOrDefault<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, TValue defaultValue = default(TValue))
    {
        TValue value;
        if (dict.TryGetValue(key, out value))
        {
            return value;
        }

        return defaultValue;
    }
}

public static class LayerMaskExtension
{
    public static bool Contains(this LayerMask mask, int layerIndex)
    {
        // Setting the layer's bit leaves the mask unchanged only when that bit is already set; for
        // layer 3, mask 8 gives 8|8 = 8 (true) and mask 4 gives 4|8 = 12 (false).
        return mask == (mask | (1 << layerIndex));
    }
}

public static class TransformExtension
{
    // Global coordinates
    #region Position
    public static void SetXPosition(this Transform t, float x)
    {
        // Writing to t.position.x directly would only change a copy, so the whole vector is
        // assigned back.
        Vector3 pos = t.position;
        pos.x = x;

        t.position = pos;
    }

    public static void SetYPosition(this Transform t, float y)
    {
        Vector3 pos = t.position;
        pos.y = y;

        t.position = pos;
    }

    public static void SetZPosition(this Transform t, float z)
    {
        Vector3 pos = t.position;
        pos.z = z;

        t.position = pos;
    }

    // Local coordinates
    public static void SetXLocalPosition(this Transform t, float x)
    {
        Vector3 pos = t.localPosition;
        pos.x = x;

        t.localPosition = pos;
    }

    public static void SetYLocalPosition(this Transform t, float y)
    {
        Vector3 pos = t.localPosition;
        pos.y = y;

        t.localPosition = pos;
    }

    public static void SetZLocalPosition(this Transform t, float z)
    {
        Vector3 pos = t.localPosition;
        pos.z = z;

        t.localPosition = pos;
    }
    #endregion

    // Global coordinates
    #region Rotation
    public static void SetXRotation(this Transform t, float x)
    {
        // eulerAngles returns angles in the 0 to 360 range, so the other two axes may come back as
        // different numbers that describe the same orientation.
        Vector3 euler = t.rotation.eulerAngles;
        euler.x = x;

        t.rotation = Quaternion.Euler(euler);
    }

    public static void SetYRotation(this Transform t, float y)
    {
        Vector3 euler = t.rotation.eulerAngles;
        euler.y = y;

        t.rotation = Quaternion.Euler(euler);
    }

    public static void SetZRotation(this Transform t, float z)
    {
        Vector3 euler = t.rotation.eulerAngles;
        euler.z = z;

        t.rotation = Quaternion.Euler(euler);
    }

    // Local coordinates
    public static void SetXLocalRotation(this Transform t, float x)
    {
        // Works in the parent's space, so the parent's rotation is left out of the result.
        Vector3 euler = t.localRotation.eulerAngles;
        euler.x = x;

        t.localRotation = Quaternion.Euler(euler);
    }

    public static void SetYLocalRotation(this Transform t, float y)
    {
        Vector3 euler = t.localRotation.eulerAngles;
        euler.y = y;

        t.localRotation = Quaternion.Euler(euler);
    }

    public static void SetZLocalRotation(this Transform t, float z)
    {
        Vector3 euler = t.localRotation.eulerAngles;
        euler.z = z;

        t.localRotation = Quaternion.Euler(euler);
    }
    #endregion
}
