/*
 * Contract for objects that rebuild their data from a header row and data rows.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IConfig
{
    void ReSetData(List<string> headContents, List<List<string>> data);
}
