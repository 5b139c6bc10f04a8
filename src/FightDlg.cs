/*
 * Dialog type with only an empty constructor, so it shows and hides exactly as BaseDlg does.
 */
using DG.Tweening;
using Enums;
using Events;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UIElements;
using LitJson;
using Datas;
using UnityEngine.Serialization;
using DragonBones;
using Random = UnityEngine.Random;

public class FightDlg : BaseDlg
{

    public FightDlg()
    {
                   
    }
}
