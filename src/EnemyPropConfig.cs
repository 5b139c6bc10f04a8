/*
 * Builds per-level enemy lists from table rows. A row with column 0 set starts a new EnemyPropInfo
 * for that level and fills its level-wide columns 9, 10 and 16 plus its first enemy. A row with
 * column 0 null is a continuation row, and its enemy is appended to the most recently started
 * level. GetInfo finds a level by its string.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyPropConfig : BaseConfig
{
/// <summary>
/// Counts the level rows seen so far; index-1 is the level that continuation rows append to.
/// </summary>
private int index;

public List<EnemyPropInfo> infos;

internal override void ReSet(List<string> headContents, List<List<string>> data)
{
this.index = 0;
if (this.infos == null)
{
this.infos = new List<EnemyPropInfo>();
}
this.infos.Clear();
for (int i = 0; i < data.Count; i++)
{
EnemyPropInfo enemyPropInfo = new EnemyPropInfo();
enemyPropInfo.nemyPropItemList = new List<EnemyPropItem>();
// Rows ["1",…], [null,…], ["2",…] give level "1" two enemies and level "2" one. The first row must
// have column 0 set, or infos[index-1] is infos[-1] and throws.
if (data[i][0] != null)
{
enemyPropInfo.lv = data[i][0].ToString();
EnemyPropItem enemyPropItem = new EnemyPropItem();
enemyPropItem.enemyID = int.Parse(data[i][1].ToString());
enemyPropItem.enemyType = int.Parse(data[i][2].ToString());
enemyPropItem.atk = int.Parse(data[i][3].ToString());
enemyPropItem.hp = float.Parse(data[i][4].ToString());
enemyPropItem.region = int.Parse(data[i][5].ToString());
enemyPropItem.reward = int.Parse(data[i][6].ToString());
enemyPropItem.vision_angle = float.Parse(data[i][7].ToString());
enemyPropItem.vision_range = float.Parse(data[i][8].ToString());
enemyPropItem.longRangeAttTime = float.Parse(data[i][11].ToString());
enemyPropItem.throwTime = float.Parse(data[i][12].ToString());
enemyPropItem.explodeTime = float.Parse(data[i][13].ToString());
enemyPropItem.attackSpeed = int.Parse(data[i][14].ToString());
enemyPropItem.moveSpeed = float.Parse(data[i][15].ToString());
enemyPropItem.ai17AtkTime1 = float.Parse(data[i][17].ToString());
enemyPropItem.ai17AtkTime2 = float.Parse(data[i][18].ToString());
enemyPropItem.ai17AtkTime3 = float.Parse(data[i][19].ToString());
enemyPropItem.moveNumAll = int.Parse(data[i][20].ToString());
enemyPropItem.ai17BombNum = int.Parse(data[i][21].ToString());
enemyPropItem.ai17AtkTime3Num = int.Parse(data[i][22].ToString());
enemyPropInfo.nemyPropItemList.Add(enemyPropItem);
enemyPropInfo.groundTpye = int.Parse(data[i][9].ToString());
enemyPropInfo.groundColor = int.Parse(data[i][10].ToString());
enemyPropInfo.allTime = int.Parse(data[i][16].ToString());
this.infos.Add(enemyPropInfo);
this.index++;
}
else
{
// In continuation rows a null cell leaves the field at its default, except enemyType, atk and hp,
// which fall back to 0, 50 and 100.
EnemyPropItem enemyPropItem = new EnemyPropItem();
if (data[i][1] != null)
{
enemyPropItem.enemyID = int.Parse(data[i][1].ToString());
}
if (data[i][2] != null)
{
enemyPropItem.enemyType = int.Parse(data[i][2].ToString());
}
else
{
enemyPropItem.enemyType = 0;
}
if (data[i][3] != null)
{
enemyPropItem.atk = int.Parse(data[i][3].ToString());
}
else
{
enemyPropItem.atk = 50;
}
if (data[i][4] != null)
{
enemyPropItem.hp = float.Parse(data[i][4].ToString());
}
else
{
enemyPropItem.hp = 100f;
}
if (data[i][5] != null)
{
enemyPropItem.region = int.Parse(data[i][5].ToString());
}
if (data[i][6] != null)
{
enemyPropItem.reward = int.Parse(data[i][6].ToString());
}
if (data[i][7] != null)
{
enemyPropItem.vision_angle = float.Parse(data[i][7].ToString());
}
if (data[i][8] != null)
{
enemyPropItem.vision_range = float.Parse(data[i][8].ToString());
}
if (data[i][11] != null)
{
enemyPropItem.longRangeAttTime = float.Parse(data[i][11].ToString());
}
if (data[i][12] != null)
{
enemyPropItem.throwTime = float.Parse(data[i][12].ToString());
}
if (data[i][13] != null)
{
enemyPropItem.explodeTime = float.Parse(data[i][13].ToString());
}
if (data[i][14] != null)
{
enemyPropItem.attackSpeed = int.Parse(data[i][14].ToString());
}
if (data[i][15] != null)
{
enemyPropItem.moveSpeed = float.Parse(data[i][15].ToString());
}
// Columns 17 to 22 have no null check, so they must be filled even in continuation rows; a null
// cell throws here.
enemyPropItem.ai17AtkTime1 = float.Parse(data[i][17].ToString());
enemyPropItem.ai17AtkTime2 = float.Parse(data[i][18].ToString());
enemyPropItem.ai17AtkTime3 = float.Parse(data[i][19].ToString());
enemyPropItem.moveNumAll = int.Parse(data[i][20].ToString());
enemyPropItem.ai17BombNum = int.Parse(data[i][21].ToString());
enemyPropItem.ai17AtkTime3Num = int.Parse(data[i][22].ToString());
this.infos[this.index - 1].nemyPropItemList.Add(enemyPropItem);
}
}
}

/// <summary>
/// Matches the level string exactly and returns the first match, or null.
/// </summary>
public EnemyPropInfo GetInfo(string _lv)
{
return this.infos.Find((EnemyPropInfo item) => item.lv == _lv);
}
}
