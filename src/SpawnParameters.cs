using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds at most one parameter per concrete runtime type. Adding another parameter of the same type
/// replaces the earlier one.
/// </summary>
public class SpawnParameters
{   
    private Dictionary<Type, ISpawnParameter> _parameters;
    
    public SpawnParameters(params ISpawnParameter[] parameters)
    {
        _parameters = new Dictionary<Type, ISpawnParameter>();
        FillParametersDictionary(parameters);
    }

    public SpawnParameters(SpawnParameters spawnParameters, params ISpawnParameter[] otherParameters)
    {
        if (spawnParameters == null)
        {
            _parameters = new Dictionary<Type, ISpawnParameter>();
        }
        else
        {
            // The dictionary is copied, so adding to this set leaves the source set unchanged. The
            // parameter objects themselves are shared.
            _parameters = new Dictionary<Type, ISpawnParameter>(spawnParameters._parameters);
        }
        
        // Parameters given here override any copied parameter of the same type.
        FillParametersDictionary(otherParameters);
    }

    private void FillParametersDictionary(ISpawnParameter[] parameters)
    {
        foreach (var spawnParameter in parameters)
        {
            Add(spawnParameter);
        }
    }

    public T GetParameter<T>() where T : ISpawnParameter
    {
        ISpawnParameter parameter;
        // The lookup uses the exact typeof(T), so asking for a base type finds nothing stored
        // under a derived type. A missing entry yields null for class types.
        _parameters.TryGetValue(typeof(T), out parameter);
        return (T)parameter;
    }

    public SpawnParameters Add(ISpawnParameter parameter)
    {
        // Null entries are skipped silently.
        if (parameter != null)
        {
            _parameters[parameter.GetType()] = parameter;
        }
        return this;
    }
}

public static class SpawnParametersExtension
{
    public static void SendSpawnParameters(this GameObject go, params ISpawnParameter[] parameters)
    {
        // Includes the root object, and only active children are reached.
        var components = go.GetComponentsInChildren<ISpawnParametersReciever>();
        foreach (ISpawnParametersReciever component in components)
        {
            // Each receiver gets its own instance, so a receiver that adds to it does not affect
            // the others.
            component.OnSpawn(new SpawnParameters(parameters));
        }        
    }

    public static void SendSpawnParameters(this GameObject go, SpawnParameters spawnParameters, params ISpawnParameter[] otherParameters)
    {
        var components = go.GetComponentsInChildren<ISpawnParametersReciever>();
        foreach (ISpawnParametersReciever component in components)
        {
            component.OnSpawn(new SpawnParameters(spawnParameters, otherParameters));
        }        
    }
}
