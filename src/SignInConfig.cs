/*
 * Makes one SignInInfo per row from columns id, type, dayChinese, dayEnglish and num, in that
 * order; int.Parse throws on a non-numeric cell. GetInfo returns the first entry with that id, or
 * null.
 */
using System.Collections.Generic;
using UnityEngine;

public class SignInConfig : BaseConfig
{
private int index;

public List<SignInInfo> infos;

internal override void ReSet(List<string> headContents, List<List<string>> data)
{
this.index = 0;
if (this.infos == null)
{
this.infos = new List<SignInInfo>();
}
this.infos.Clear();
for (int i = 0; i < data.Count; i++)
{
SignInInfo item = new SignInInfo
{
id = int.Parse(data[i][0].ToString()),
type = int.Parse(data[i][1].ToString()),
dayChinese = data[i][2].ToString(),
dayEnglish = data[i][3].ToString(),
num = int.Parse(data[i][4].ToString())
};
this.infos.Add(item);
}
}

public SignInInfo GetInfo(int _id)
{
return this.infos.Find((SignInInfo item) => item.id == _id);
}
}
