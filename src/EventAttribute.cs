/*
 * Tags methods with an event name and a permanence flag that cannot change after construction; a
 * method may carry several tags.
 */
using UnityEngine;
using System;

[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public class EventAttribute : Attribute
{
    #region fields
    private string _name;
    private bool _permanent;
    #endregion

    #region properties
    public string Name
    {
        get
        {
            return this._name;
        }
    }

    public bool IsPermanent
    {
        get
        {
            return this._permanent;
        }
    }
    #endregion

    /// <summary>
    /// The permanence flag is false when left out.
    /// </summary>
    public EventAttribute(string name, bool permanent = false)
    {
        this._name = name;
        this._permanent = permanent;
    }
}
