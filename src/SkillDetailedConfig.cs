/*
 * Makes one SkillDetailedInfo per row. Column 0 is the id; columns 1 and 2 are '-'-separated lists
 * parsed into percentList (ints) and skillList (floats). GetInfo returns the first id match, or
 * null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SkillDetailedConfig : BaseConfig
{
private int index;

public List<SkillDetailedInfo> infos;

internal override void ReSet(List<string> headContents, List<List<string>> data)
{
this.index = 0;
if (this.infos == null)
{
this.infos = new List<SkillDetailedInfo>();
}
this.infos.Clear();
for (int i = 0; i < data.Count; i++)
{
SkillDetailedInfo skillDetailedInfo = new SkillDetailedInfo();
skillDetailedInfo.id = int.Parse(data[i][0].ToString());
// "10-20-30" gives [10, 20, 30]. Because '-' is the separator, values cannot carry a minus sign:
// "5--2" yields an empty cell, and parsing it throws.
string[] percentCells = data[i][1].ToString().Split(new char[]
{
'-'
});
List<int> percents = new List<int>();
for (int j = 0; j < percentCells.Length; j++)
{
percents.Add(int.Parse(percentCells[j].ToString()));
}
skillDetailedInfo.percentList = percents;
string[] valueCells = data[i][2].ToString().Split(new char[]
{
'-'
});
List<float> values = new List<float>();
for (int k = 0; k < valueCells.Length; k++)
{
values.Add(float.Parse(valueCells[k].ToString()));
}
skillDetailedInfo.skillList = values;
this.infos.Add(skillDetailedInfo);
}
}

public SkillDetailedInfo GetInfo(int _id)
{
return this.infos.Find((SkillDetailedInfo item) => item.id == _id);
}
}
