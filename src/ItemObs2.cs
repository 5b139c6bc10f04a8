using System;
using UnityEngine;

/// <summary>
/// Has no fields, so nothing about the cannon is configured.
/// </summary>
[System.Serializable]
/// <summary>
/// 炮的信息
/// </summary>
public class ItemObs2
{
}
