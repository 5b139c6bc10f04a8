/*
 * Holds localized strings as a serializable list of key rows. ReSet rebuilds that list from a
 * table whose header cell i names the SystemLanguage of column i. OnEnable turns the list into the
 * keyDic lookup, and GetString reads only keyDic. So rows from a later ReSet are not found until
 * InitDic runs again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LanguageConfig : BaseConfig
{
public List<LanguageConfig.KeyUnit> list;

private Dictionary<string, Dictionary<SystemLanguage, string>> keyDic;

public void OnEnable()
{
this.InitDic();
}

internal void InitDic()
{
this.keyDic = new Dictionary<string, Dictionary<SystemLanguage, string>>();
foreach (LanguageConfig.KeyUnit keyUnit in this.list)
{
// When a key is repeated, the first row wins and later ones are skipped.
if (!this.keyDic.ContainsKey(keyUnit.Key))
{
Dictionary<SystemLanguage, string> dictionary = new Dictionary<SystemLanguage, string>();
// A row with only a key has no values, so its key maps to an empty dictionary.
foreach (LanguageConfig.ValueUnit valueUnit in keyUnit.values)
{
// When a language is repeated within a row, its first value is kept.
if (!dictionary.ContainsKey(valueUnit.language))
{
dictionary.Add(valueUnit.language, valueUnit.value);
}
}
this.keyDic.Add(keyUnit.Key, dictionary);
}
}
}

/// <summary>
/// Column 0 is the key; every other column becomes one ValueUnit for the language named in the
/// header. Enum.Parse throws if a header cell is not a SystemLanguage name.
/// </summary>
internal override void ReSet(List<string> headContents, List<List<string>> data)
{
if (this.list == null)
{
this.list = new List<LanguageConfig.KeyUnit>();
}
this.list.Clear();
foreach (List<string> list in data)
{
LanguageConfig.KeyUnit keyUnit = new LanguageConfig.KeyUnit();
for (int i = 0; i < list.Count; i++)
{
if (i == 0)
{
keyUnit.Key = list[i];
}
else
{
if (keyUnit.values == null)
{
keyUnit.values = new List<LanguageConfig.ValueUnit>();
}
LanguageConfig.ValueUnit item = new LanguageConfig.ValueUnit
{
language = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), headContents[i]),
value = list[i]
};
keyUnit.values.Add(item);
}
}
this.list.Add(keyUnit);
}
}

public string GetString(string key, SystemLanguage language)
{
// Returns null when either the key or the language is absent.
if (this.keyDic.ContainsKey(key) && this.keyDic[key].ContainsKey(language))
{
return this.keyDic[key][language];
}
return null;
}

[Serializable]
public class KeyUnit
{
public string Key;

public List<LanguageConfig.ValueUnit> values = new List<LanguageConfig.ValueUnit>();
}

[Serializable]
public class ValueUnit
{
public SystemLanguage language;

public string value;
}
}
