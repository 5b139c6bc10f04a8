/*
 * Creates T on the first read of Instance and returns that same object on every later read.
 */
using System;

public class Singleton<T> where T : class, new()
{
private static T sInstance;

public static T Instance
{
get
{
T t = Singleton<T>.sInstance;
if (t == null)
{
t = Activator.CreateInstance<T>();
Singleton<T>.sInstance = t;
}
return t;
}
}
}
