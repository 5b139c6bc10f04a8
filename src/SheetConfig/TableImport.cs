using System.Collections.Generic;
using UnityEngine;

namespace SheetConfig
{
    /// <summary>
    /// Makes a config asset from its table in Resources/Tables: tab-separated text, the first line
    /// the header row, then one line per row. An empty cell is passed as null.
    /// </summary>
    public static class TableImport
    {
        public static T Load<T>(string name) where T : BaseConfig
        {
            T config = ScriptableObject.CreateInstance<T>();
            TextAsset table = Resources.Load<TextAsset>("Tables/" + name);
            List<string> head = new List<string>();
            List<List<string>> rows = new List<List<string>>();
            string[] lines = table.text.Replace("\r", "").Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i] == "")
                {
                    continue;
                }
                List<string> cells = new List<string>();
                foreach (string cell in lines[i].Split('\t'))
                {
                    cells.Add(cell == "" ? null : cell);
                }
                if (i == 0)
                {
                    head = cells;
                }
                else
                {
                    rows.Add(cells);
                }
            }
            config.ReSetData(head, rows);
            return config;
        }
    }
}
