/*
 * Makes one WeaponInInfo per row from columns id, type, price and atk; int.Parse throws on a
 * non-numeric cell. GetInfo returns the first entry with that id, or null.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponConfig : BaseConfig
{
private int index;

public List<WeaponInInfo> infos;

internal override void ReSet(List<string> headContents, List<List<string>> data)
{
this.index = 0;
if (this.infos == null)
{
this.infos = new List<WeaponInInfo>();
}
this.infos.Clear();
for (int i = 0; i < data.Count; i++)
{
WeaponInInfo item = new WeaponInInfo
{
id = int.Parse(data[i][0].ToString()),
type = int.Parse(data[i][1].ToString()),
price = int.Parse(data[i][2].ToString()),
atk = int.Parse(data[i][3].ToString())
};
this.infos.Add(item);
}
}

public WeaponInInfo GetInfo(int _id)
{
return this.infos.Find((WeaponInInfo item) => item.id == _id);
}
}
