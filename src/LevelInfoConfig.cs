/*
 * Makes one LevelInfo per row: id is the string in column 0, allTime is column 1 and steps is
 * column 2; a non-numeric number cell throws. GetInfo returns the first exact id match, or null.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelInfoConfig : BaseConfig
{
public List<LevelInfo> infos;

internal override void ReSet(List<string> headContents, List<List<string>> data)
{
if (this.infos == null)
{
this.infos = new List<LevelInfo>();
}
this.infos.Clear();
for (int i = 0; i < data.Count; i++)
{
LevelInfo item = new LevelInfo
{
id = data[i][0].ToString(),
allTime = int.Parse(data[i][1].ToString()),
steps = int.Parse(data[i][2].ToString())
};
this.infos.Add(item);
}
}

public LevelInfo GetInfo(string _id)
{
return this.infos.Find((LevelInfo item) => item.id == _id);
}
}
