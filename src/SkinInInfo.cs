using System;

/// <summary>
/// One hero (skin) row. type: 1 sign-in (price is the day), 2 coins (price), 3 ads (price is the
/// number of ads).
/// </summary>
[Serializable]
public class SkinInInfo
{
    public int id;
    public string nameEnglish;
    public string nameChinese;
    public int type;
    public int price;
    public int hp;
}
