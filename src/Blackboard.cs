/*
 * Holds named values for an object and its behaviour tree in a dictionary. Unity persists them
 * because the entries are flattened into parallel key, type-name and text lists before
 * serialization, and the dictionary is rebuilt from them afterwards. Only values whose exact
 * runtime type has a registered converter survive: int, float, bool, string, KeyCode and Vector3.
 * On load, a type name is resolved directly, then through an assembly named after its first
 * segment, then through the executing assembly's references.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Blackboard : MonoBehaviour, ISerializationCallbackReceiver
{
    /// <summary>
    /// Maps exact runtime types to their text converters, used in both directions.
    /// </summary>
    static Dictionary<System.Type, IValueSerializer> _fabrics = new Dictionary<System.Type, IValueSerializer>
    {
        {typeof(int), new IntSerializer()},
        {typeof(float), new FloatSerializer()},
        {typeof(bool), new BooleanSerializer()},
        {typeof(string), new StringSerializer()},
        {typeof(KeyCode), new KeyCodeSerializer()},
        {typeof(Vector3), new Vector3Serializer()},
    };

    private Dictionary<string, object> _container = new Dictionary<string, object>();
    /// <summary>
    /// The three lists run in parallel, so index i in each describes the same entry; they are
    /// public so Unity serializes them.
    /// </summary>
    public List<string> _keys = new List<string>();
    public List<string> _types = new List<string>();
    public List<string> _values = new List<string>();

    public Dictionary<string, object> Entries { get { return _container; } }

    public void SetValue(string name, object value)
    {
        if (_container.ContainsKey(name))
        {
            _container[name] = value;
        }
        else
        {
            _container.Add(name, value);
        }
    }

    /// <summary>
    /// Stores the same way as the object overload; a value type is boxed into the dictionary.
    /// </summary>
    public void SetValue<T>(string name, T value)
    {
        if (_container.ContainsKey(name))
        {
            _container[name] = value;
        }
        else
        {
            _container.Add(name, value);
        }
    }

    public object GetValue(string name)
    {
        if (_container.ContainsKey(name))
        {
            return _container[name];
        }
        return null;
    }

    /// <summary>
    /// A missing key gives default(T). A stored value of another type makes the cast throw, which
    /// is logged and also returns default(T); the cast unboxes exactly, so a stored int read as
    /// float fails this way.
    /// </summary>
    public T GetValue<T>(string name)
    {
        try
        {
            if (_container.ContainsKey(name))
            {
                return (T)_container[name];
            }
        }
        catch (Exception err)
        {
            Debug.LogError(err);
            return default(T);
        }
        return default(T);
    }

    public void RemoveValue(string keyToRemove)
    {
        _container.Remove(keyToRemove);
    }

    public void OnBeforeSerialize()
    {
        _keys.Clear();
        _types.Clear();
        _values.Clear();

        foreach (var pair in _container)
        {
            IValueSerializer serializer;
            // Null values and unregistered types are dropped here, so they are gone after a save
            // and reload.
            if (pair.Value != null && _fabrics.TryGetValue(pair.Value.GetType(), out serializer))
            {
                _keys.Add(pair.Key);
                _values.Add(serializer.Serialize(pair.Value));
                _types.Add(pair.Value.GetType().FullName);
            }
        }
    }

    public void OnAfterDeserialize()
    {
        // Replaces the dictionary wholesale, so entries set at runtime before the load are lost.
        _container = new Dictionary<string, object>();

        for (int i = 0; i != _keys.Count; i++)
        {
            IValueSerializer serializer;
            var type = Type.GetType(_types[i]);
            if (type == null)
            {
                if (_types[i].Contains("."))
                {
                    // Takes the text before the first dot as an assembly name, so
                    // UnityEngine.KeyCode is looked up in assembly UnityEngine.
                    var assemblyName = _types[i].Substring(0, _types[i].IndexOf('.'));
                    var assembly = System.Reflection.Assembly.Load(assemblyName);
                    if (assembly == null)
                    {
                        return;
                    }
                    type = assembly.GetType(_types[i]);
                }

                if (type == null)
                {
                    var assembly = System.Reflection.Assembly.GetExecutingAssembly();
                    var referenceAssemblies = assembly.GetReferencedAssemblies();

                    foreach (var assemblyName in referenceAssemblies)
                    {
                        var referencedAssembly = System.Reflection.Assembly.Load(assemblyName);
                        if (referencedAssembly != null)
                        {
                            type = referencedAssembly.GetType(_types[i]);
                            if (type != null)
                                break;
                        }
                    }
                }
            }


            if (type == null)
            {
                // Entries whose type cannot be found are skipped.
                continue;
            }

            if (_fabrics.TryGetValue(type, out serializer))
            {
                _container.Add(_keys[i], serializer.Deserialize(_values[i]));
            }
        }
    }
} 
