/*
 * Makes one TailInInfo per row from columns id, type and price; int.Parse throws on a non-numeric
 * cell. GetInfo returns the first entry with the id, or null.
 */
using System.Collections.Generic;
using UnityEngine;

public class TailConfig : BaseConfig
{
private int index;

public List<TailInInfo> infos;

private void OnEnable()
{
}

internal override void ReSet(List<string> headContents, List<List<string>> data)
{
this.index = 0;
if (this.infos == null)
{
this.infos = new List<TailInInfo>();
}
this.infos.Clear();
for (int i = 0; i < data.Count; i++)
{
TailInInfo item = new TailInInfo
{
id = int.Parse(data[i][0].ToString()),
type = int.Parse(data[i][1].ToString()),
price = int.Parse(data[i][2].ToString())
};
this.infos.Add(item);
}
}

public TailInInfo GetInfo(int _id)
{
return this.infos.Find((TailInInfo item) => item.id == _id);
}
}
