using UnityEngine;

/// <summary>
/// 宏定义类
/// </summary>
public static class Macros
{
    /// <summary>
    /// 版本号，完整版本号标记的时候需要带上发布类型的后缀
    /// </summary>
    public const string version = "";

   
}
