/*
 * Base for dialogs: OnShow keeps the argument in _param and activates the object, OnHide
 * deactivates it, and subclasses extend either.
 */
using Enums;
using UnityEngine;
/// <summary>
/// 基础窗口
/// </summary>
public class BaseDlg : MonoBehaviour
{
    public DlgId id;
    protected object _param;
    public virtual void OnShow(object obj)
    {
        _param = obj;
        gameObject.SetActive(true);
    }
    public virtual void OnHide()
    {
        gameObject.SetActive(false);
    }

    public virtual void Reset()
    {

    }

}
