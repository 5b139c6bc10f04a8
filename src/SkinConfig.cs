/*
 * Makes one SkinInInfo per row from columns id, nameEnglish, nameChinese, type, price and hp; the
 * English name comes before the Chinese one. GetInfo returns the first id match, or null.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkinConfig : BaseConfig
{
private int index;

public List<SkinInInfo> infos;

internal override void ReSet(List<string> headContents, List<List<string>> data)
{
this.index = 0;
if (this.infos == null)
{
this.infos = new List<SkinInInfo>();
}
this.infos.Clear();
for (int i = 0; i < data.Count; i++)
{
SkinInInfo item = new SkinInInfo
{
id = int.Parse(data[i][0].ToString()),
nameEnglish = data[i][1].ToString(),
nameChinese = data[i][2].ToString(),
type = int.Parse(data[i][3].ToString()),
price = int.Parse(data[i][4].ToString()),
hp = int.Parse(data[i][5].ToString())
};
this.infos.Add(item);
}
}

public SkinInInfo GetInfo(int id)
{
return this.infos.Find((SkinInInfo item) => item.id == id);
}
}
