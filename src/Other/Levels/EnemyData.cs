/*
 * Adds an enemy id to the transform data captured by BaseData.
 */
using UnityEngine;

namespace Other.Levels
{
    /// <summary>
    /// 敌机数据
    /// </summary>
    public class EnemyData : BaseData
    {
        public int id;

        public EnemyData(Transform trans) : base(trans)
        {
            
        }
        public EnemyData()
        {
            
        }
    }
}
