/*
 * Creates one T through new() on the first Instance read. Dispose does nothing unless overridden.
 */
using UnityEngine;
using System;

public abstract class Singleton <T> : IDisposable where T : new()
{
static T _instance;
public static T Instance {
get
{
if (_instance == null) {
_instance = new T();
}
return _instance;
}
}

public virtual void Dispose() {
}
}
