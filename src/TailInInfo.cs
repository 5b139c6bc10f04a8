using System;

/// <summary>
/// One trail row. type and price as in SkinInInfo.
/// </summary>
[Serializable]
public class TailInInfo
{
    public int id;
    public int type;
    public int price;
}
