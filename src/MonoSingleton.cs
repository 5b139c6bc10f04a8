/*
 * Each Awake overwrites the static instance with the newest object. Unless _isDestory is set, it
 * climbs to the top parent and marks that whole hierarchy to survive scene loads.
 */
using System;
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
[SerializeField]
private bool _isDestory;

public static T instance;

public virtual void Awake()
{
MonoSingleton<T>.instance = (this as T);
if (!this._isDestory)
{
Transform parent = base.gameObject.transform.parent;
GameObject root = base.gameObject;
while (parent != null)
{
root = parent.gameObject;
parent = parent.parent;
}
UnityEngine.Object.DontDestroyOnLoad(root);
}
}
}
