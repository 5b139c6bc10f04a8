/*
 * Base for table-driven configs: ReSetData passes the header row and data rows to the subclass's
 * ReSet.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class BaseConfig : ScriptableObject, IConfig
{
abstract internal void ReSet(List<string> headContents,List<List<string>> data);
public void ReSetData(List<string> headContents,List<List<string>> data)
{
this.ReSet(headContents,data);
}
}
