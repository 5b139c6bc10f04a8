/*
 * Makes one SkillInfo per row from columns id, chineseName, englishName, percent and des;
 * int.Parse throws on a non-numeric cell. GetInfo returns the first entry with the given id, or
 * null.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillConfig : BaseConfig
{
private int index;

public List<SkillInfo> infos;

internal override void ReSet(List<string> headContents, List<List<string>> data)
{
this.index = 0;
if (this.infos == null)
{
this.infos = new List<SkillInfo>();
}
this.infos.Clear();
for (int i = 0; i < data.Count; i++)
{
SkillInfo item = new SkillInfo
{
id = int.Parse(data[i][0].ToString()),
chineseName = data[i][1].ToString(),
englishName = data[i][2].ToString(),
percent = int.Parse(data[i][3].ToString()),
des = data[i][4].ToString()
};
this.infos.Add(item);
}
}

public SkillInfo GetInfo(int _id)
{
return this.infos.Find((SkillInfo item) => item.id == _id);
}
}
