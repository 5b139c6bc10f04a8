using System;

/// <summary>
/// One sign-in day. type: 0 coins (num), 1 hero, 2 trail (num is its id), 3 weapon.
/// </summary>
[Serializable]
public class SignInInfo
{
    public int id;
    public int type;
    public string dayChinese;
    public string dayEnglish;
    public int num;
}
