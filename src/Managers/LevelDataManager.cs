/*
 * Loads all level layouts once, when the singleton is constructed, from a JSON TextAsset named
 * LevelData in Resources, keyed by group name. Lookups index that dictionary directly.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace Managers
{
    public class LevelDataManager : Singleton<LevelDataManager>
    {
        private Dictionary<string, List<LevelData>> levelDataDic;
        public LevelDataManager()
        {
            TextAsset levelsText = Resources.Load<TextAsset>("LevelData");
            levelDataDic = JsonMapper.ToObject<Dictionary<string, List<LevelData>>>(levelsText.text);
        }

        public LevelData GetLevel(string group, int level)
        {
            // Levels are 1-based, so level 1 reads index 0. An unknown group or an out-of-range
            // level throws.
            return levelDataDic[group][level - 1];
        }

        public int GetCount(string group)
        {
            return levelDataDic[group].Count;
        }
    }
}
