/*
 * Adds an obstacle id to BaseData's transform data. The parameterless constructor leaves the id at
 * zero.
 */
using UnityEngine;

namespace Other.Levels
{
    public class ObstacleData : BaseData
    {
        public int id;

        public ObstacleData(Transform trans) : base(trans)
        {
            
        }

        public ObstacleData()
        {
            
        }
    }
}
