/*
 * Defines void delegates taking zero to three arguments, plus helpers that return the delegate
 * Type for the given generic arguments; for example, getCallbackType<int, string>() gives
 * Callback<int, string>.
 */
using System;

public static class CallbackHelper
{
    public static Type getCallbackType()
    {
        return typeof(Callback);
    }

    public static Type getCallbackType<T>()
    {
        return typeof(Callback<T>);
    }

    public static Type getCallbackType<T, U>()
    {
        return typeof(Callback<T, U>);
    }

    public static Type getCallbackType<T, U, V>()
    {
        return typeof(Callback<T, U, V>);
    }
}

public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);
public delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);
