/*
 * Base for full-screen layers, like BaseDlg, except that OnHide deactivates the object first and
 * then runs the optional callback synchronously, so the callback sees it inactive.
 */
using System;
using Enums;
using UnityEngine;
//基础的界面

public class BaseLayer : MonoBehaviour
{
    public LayerId id;
    protected object _param;
    public virtual void OnShow(object obj)
    {
        _param = obj;
        gameObject.SetActive(true);
    }
    public virtual void OnHide(Action callback = null)
    {
        gameObject.SetActive(false);
        callback?.Invoke();
    }


    public virtual void Reset()
        {

        }
}
