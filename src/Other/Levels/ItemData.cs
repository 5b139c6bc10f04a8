/*
 * Adds an item id to the transform data captured by BaseData.
 */
using UnityEngine;

namespace Other.Levels
{
    public class ItemData : BaseData
    {
        public int id;
        public ItemData(Transform trans) : base(trans)
        {
            
        }
    }
}
