/*
 * Creates an empty named GameObject, optionally under a parent, sets zero local position, unit
 * scale and identity rotation, and returns its Transform.
 */
using UnityEngine;

namespace JalveTia.Comp
{
    public static class CompUtil
    {
        public static Transform Create(Transform _transform, string name)
        {
            var go = new GameObject(name);
            var tf = go.transform;
            // With a null or destroyed parent, the object stays at the scene root, so the local
            // values set below become its world values.
            if (_transform)
            {
                tf.SetParent(_transform);
            }
            tf.localPosition = Vector3.zero;
            tf.localScale = Vector3.one;
            tf.localRotation = Quaternion.identity;
            go.name = name;
            return tf;
        }
    }
}
