/*
 * Declares an empty BaseDlg subclass that adds nothing beyond the base dialog.
 */
using Datas;
using Enums;
using UnityEngine;
using UnityEngine.UI;

public class RankDlg : BaseDlg
{
   
}
