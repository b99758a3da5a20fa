/*
 * Connects a derived component's methods marked with EventAttribute to MessageManager by
 * reflection. Awake caches the concrete type's instance methods, the static AddListener and
 * RemoveListener overloads found on MessageManager.Instance's type, and CallbackHelper's static
 * public methods. OnEnable and OnDisable then walk the cached methods. For each marked one, they
 * pick the listener overload and callback-type getter whose generic-argument count equals the
 * handler's parameter count, bind a delegate to this instance, and add or remove it under each
 * attribute's name. Overrides of Awake must call base.Awake, or the caches stay empty.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Helper MonoBehaviour based class that managing all messages inside for derived classes
/// </summary>
public abstract class Controller : MonoBehaviour
{
	#region Fields
    private MethodInfo[] _methods = null;
    private MethodInfo[] _callbacks = null;
    private List<MethodInfo> _addMethods = new List<MethodInfo>();
    private List<MethodInfo> _removeMethods = new List<MethodInfo>();
	#endregion

	#region Methods
    /// <summary>
    /// Fills all structures before usage
    /// </summary>
    protected virtual void Awake()
    {
        // NonPublic lets private handlers declared on the concrete type be found, but GetMethods
        // does not return private methods declared on base classes.
        _methods = this.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        MethodInfo[] methods = MessageManager.Instance.GetType().GetMethods(
                                    BindingFlags.Static | BindingFlags.Public);

        foreach (MethodInfo method in methods)
        {
            if (method.Name == "AddListener")
            {
                _addMethods.Add(method);
            }
            else if (method.Name == "RemoveListener")
            {
                _removeMethods.Add(method);
            }
        }
        _callbacks = typeof(CallbackHelper).GetMethods(BindingFlags.Static | BindingFlags.Public);
    }

    /// <summary>
    /// Addes itself to all event handlers
    /// </summary>
    protected virtual void OnEnable()
    {
        Init(_addMethods);
    }

    /// <summary>
    /// Removes itself from all event handlers
    /// </summary>
    protected virtual void OnDisable()
    {
        Init(_removeMethods);
    }

    private void Init(List<MethodInfo> methods)
    {
        foreach (MethodInfo m in _methods)
        {
            object[] attrs = m.GetCustomAttributes(typeof(EventAttribute), true);
            if (attrs.Length == 0)
            {
                continue;
            }
            invoke(m, attrs, methods);
        }
    }

    void invoke(MethodInfo method, object[] attrs, List<MethodInfo> listenerMethods)
    {
        ParameterInfo[] methodParams = method.GetParameters();
        Type[] args = new Type[methodParams.Length];
        for (int i = 0; i < methodParams.Length; i++)
        {
            args[i] = methodParams[i].ParameterType;
        }
        
        MethodInfo listenerMethod = null, callbackTypeGetter = null;
        // looking for delegate creator
        foreach (MethodInfo mi in listenerMethods)
        {
            // Overloads are told apart only by their count of generic arguments, so a handler
            // taking one TouchEvent matches the one-argument generic overload closed over
            // TouchEvent.
            if (methodParams.Length != (mi.GetGenericArguments()).Length)
            {
                continue;
            }
            if (methodParams.Length == 0)
            {
                listenerMethod = mi;
                break;
            }
            listenerMethod = mi.MakeGenericMethod(args);
            break;
        }
        foreach (MethodInfo mi in _callbacks)
        {
            if (methodParams.Length != (mi.GetGenericArguments()).Length)
            {
                continue;
            }
            if (methodParams.Length == 0)
            {
                callbackTypeGetter = mi;
                break;
            }
            callbackTypeGetter = mi.MakeGenericMethod(args);
            break;
        }
        // The getter yields the delegate Type that Delegate.CreateDelegate needs for a handler
        // with exactly these parameter types.
        Type callbackType = callbackTypeGetter.Invoke(null, new object[] { }) as Type;

        foreach (object attr in attrs)
        {
            EventAttribute eAttr = (EventAttribute)(attr);
            // Registration happens once per attribute, so a method carrying two EventAttributes
            // listens under both names.
            listenerMethod.Invoke(null, new object[] { eAttr.Name, Delegate.CreateDelegate(callbackType, this, method) });
            if(eAttr.IsPermanent)
            {
                MessageManager.MarkAsPermanent(eAttr.Name);
            }
        }
	}
	#endregion
}
