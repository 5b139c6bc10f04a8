using System;

/// <summary>
/// One weapon row. type and price as in SkinInInfo.
/// </summary>
[Serializable]
public class WeaponInInfo
{
    public int id;
    public int type;
    public int price;
    public int atk;
}
