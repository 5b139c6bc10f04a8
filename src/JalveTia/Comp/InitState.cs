/*
 * Three ordered initialization stages. Pool_UnitList_Comp passes SecondInited to DoInit on each
 * component it creates.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using JalveTia.Comp;
using JalveTia;
using SDKs;
using Enums;
using Net;
using LitJson;
using TMPro;
using Random = UnityEngine.Random;

namespace JalveTia.Comp
{
    public enum InitState
    {
        NothingInited = 0,
        FirstInited = 1,
        SecondInited = 2,
    }
}
