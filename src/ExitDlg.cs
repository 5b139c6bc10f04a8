/*
 * Dialog whose id is set from the GameObject name when Unity calls Reset, and whose extra image is
 * shown on request and hidden again each time it closes.
 */
using System;
using Enums;
using UnityEngine;

public class ExitDlg : BaseDlg
{
     
    [SerializeField] private GameObject img;

    public override void Reset()
    {
        try {
            id = (DlgId)Enum.Parse(typeof(DlgId), name);
        } catch (Exception) {
            id = DlgId.NoneDlg;
            Debug.LogWarning("未找到对应的DlgId:" + name);
        }
    }

    public void ShowImg()
    {
        img.SetActive(true);
    }

    public override void OnHide()
    {
        base.OnHide();
        img.SetActive(false);
    }

}
