/*
 * Declares an empty BaseDlg subclass that adds no fields or behaviour of its own.
 */
using DG.Tweening;
using UnityEngine;

public class LoadingDlg : BaseDlg
{
}
