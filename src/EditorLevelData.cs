/*
 * Turns a level's scene hierarchy into plain data objects for obstacles, enemies and items,
 * keeping each object's transform as double-precision triples. It also builds a list of grid-cell
 * keys that no obstacle occupies. LevelData(Transform) looks up named child roots and activates
 * them. It reads the settings component on each child into a data object and skips children that
 * lack that component. It then computes the free-cell keys from the obstacle positions it has just
 * collected.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 基类的贴图信息
/// </summary>
public class BaseData
{
    /// <summary>
    /// pos, angle and scale are filled from world position, euler angles and lossyScale, so a
    /// parent's scale is already folded into scale.
    /// </summary>
    public TransVector3 pos;
    public TransVector3 angle;
    public TransVector3 scale;

    /// <summary>
    /// Stores components as double; ToVector3 casts each one back to float, so values round-trip at
    /// float precision.
    /// </summary>
    public class TransVector3
    {
        public double x;
        public double y;
        public double z;

        public TransVector3(Vector3 vector3)
        {
            x = vector3.x;
            y = vector3.y;
            z = vector3.z;
        }

        public TransVector3()
        {

        }

        public Vector3 ToVector3()
        {
            return new Vector3((float)x, (float)y, (float)z);
        }
    }
    /// <summary>
    /// lossyScale is read-only world scale, so a rebuilt object needs this value converted back to
    /// a local scale under any scaled parent.
    /// </summary>
    public BaseData(Transform trans)
    {
        pos = new TransVector3(trans.position);
        angle = new TransVector3(trans.eulerAngles);
        scale = new TransVector3(trans.lossyScale);
    }
    public BaseData()
    {
        
    }
}
/// <summary>
/// 障碍物的信息
/// </summary>
public class ObstacleData : BaseData
{
    [EnumLabel("障碍物的ID")]
    public Enums.ObstaclesId obstaclesId;
    /// <summary>
    /// 距离移动的物体的距离
    /// </summary>
    [Header("距离自身多远")]
    public double dis = 1f;

    public ObstacleData(Transform trans) : base(trans)
    {
    }

    public ObstacleData()
    {
        
    }
}
/// <summary>
/// 敌人的信息
/// </summary>
public class EnemyData : BaseData
{
    public Enums.AiEnemyId id;
    /// <summary>
    /// 移动的方向
    /// </summary>
    public bool moveBool;

    public EnemyData(Transform trans) : base(trans)
    {
    }
    public EnemyData()
    {

    }
}
/// <summary>
/// 道具的信息
/// </summary>
public class ItemData : BaseData
{
    public Enums.ItemObsType type;
    /// <summary>
    /// Serializers that honor NonSerialized leave itemObs0 out, while itemObs1 has no such mark and
    /// is kept.
    /// </summary>
    [NonSerialized]
    public ItemObs0Data itemObs0;
    public ItemObs1Data itemObs1;

    public class ItemObs0Data
    {
        /// <summary>
        /// 终点
        /// </summary>
        [Header("终点")]
        public TransVector3 endPos;

        /// <summary>
        /// 是否移动
        /// </summary>
        [Header("是否移动")]
        public bool moveBool = true;
        /// <summary>
        /// 移动速度
        /// </summary>
        [Header("移动速度")]
        public double moveSpeed = 5;
        /// <summary>
        /// 齿轮旋转的速度
        /// </summary>
        [Header("齿轮旋转速度")]
        public double rotateSpeed = 10;
        /// <summary>
        /// 旋转的方向
        /// </summary>
        [Header("齿轮旋转的方向，顺时针true,逆时针false")]
        public bool direction = true;

        /// <summary>
        /// Float settings widen to double; endPos stays null when the gear has no endObj assigned.
        /// </summary>
        public ItemObs0Data(ItemObs0 obs)
        {
            moveBool = obs.moveBool;
            moveSpeed = obs.moveSpeed;
            rotateSpeed = obs.rotateSpeed;
            direction = obs.direction;
            if (obs.endObj != null)
            {
                endPos = new TransVector3(obs.endObj.position);
            }
        }

        public ItemObs0Data()
        {
            
        }
    }
    public class ItemObs1Data
    {
        /// <summary>
        /// 是否可以上升下降
        /// </summary>
        [Header("是否可以上升下降")]
        public bool upDownBool = false;
        /// <summary>
        /// 上升之后停留在上面的时间
        /// </summary>
        [Header("上升之后停留的时间,秒")]
        public double topStopTime;
        /// <summary>
        /// 下降之后停留在地面之下的时间
        /// </summary>
        [Header("下降之后停留的时间,秒")]
        public double downStopTime;

        /// <summary>
        /// 速度
        /// </summary>
        [Header("上升下降速度")]
        public double speed = 1;


        /// <summary>
        /// Copies the four spike settings one to one, widening floats to double.
        /// </summary>
        public ItemObs1Data(ItemObs1 obs)
        {
            upDownBool = obs.upDownBool;
            speed = obs.speed;
            topStopTime = obs.topStopTime;
            downStopTime = obs.downStopTime;
        }
        public ItemObs1Data()
        {
            
        }
    }

    public ItemData(Transform trans) : base(trans)
    {
    }

    public ItemData()
    {
        
    }
}


/// <summary>
/// Each list stays null when its root is missing, so readers must check obstacles, enemies and
/// items for null; boxes is null only when the constructor got a null transform.
/// </summary>
public class LevelData
{
    public List<ObstacleData> obstacles;
    public List<EnemyData> enemies;
    public List<ItemData> items;
    public List<string> boxes;

    public LevelData()
    {
        
    }

    /// <summary>
    /// A null transform returns at once, which leaves every list, boxes included, null.
    /// </summary>
    public LevelData(Transform levelTrans)
    {
        if(levelTrans == null)
            return;
        // Find searches only for a child with this exact name; the root is activated before its
        // children are read.
        Transform obstacleRoot = levelTrans.Find("AllObstacles");
        if (obstacleRoot != null)
        {
            obstacleRoot.gameObject.SetActive(true);
            obstacles = new List<ObstacleData>();
            for (int i = 0; i < obstacleRoot.childCount; i++)
            {
                NoShowObstacles obstacle = obstacleRoot.GetChild(i)?.GetComponent<NoShowObstacles>();
                if (obstacle == null)
                    continue;

                // The component's float des becomes dis as a double; id and position come from the
                // same child.
                ObstacleData data = new ObstacleData(obstacle.transform)
                {
                    dis = obstacle.obstaclesInfo.des,
                    obstaclesId = obstacle.obstaclesInfo.obstaclesId
                };
                obstacles.Add(data);
            }
        }
        else
        {
            Debug.Log("obstacleRoot == null:"+ levelTrans.gameObject.name);
        }
        //猴山
        Transform enemyRoot = levelTrans.Find("AllEnemy");
        // A level without "AllEnemy" falls back to a root named "AllAIEnemy"; if neither exists,
        // enemies stays null.
        if (enemyRoot == null)
        {
            //动物园
            enemyRoot = levelTrans.Find("AllAIEnemy");
        }
        if (enemyRoot != null)
        {
            enemyRoot.gameObject.SetActive(true);

            enemies = new List<EnemyData>();
            for (int i = 0; i < enemyRoot.childCount; i++)
            {
                NoShowAIEnemy enemy = enemyRoot.GetChild(i)?.GetComponent<NoShowAIEnemy>();
                if(enemy == null)
                    continue;
                EnemyData data = new EnemyData(enemy.transform)
                {
                    id = enemy.aiEnemyItemInfo.aiEnemyId,
                    moveBool = enemy.moveBool
                };
                enemies.Add(data);
            }
        }
        else
        {
            Debug.Log("Enemy is Null:" + levelTrans.gameObject.name);
        }
        //水灵
        Transform itemRoot = levelTrans.Find("ItemObs");
        if (itemRoot != null)
        {
            itemRoot.gameObject.SetActive(true);

            items = new List<ItemData>();
            for (int i = 0; i < itemRoot.childCount; i++)
            {
                ItemObsNoShow item = itemRoot.GetChild(i)?.GetComponent<ItemObsNoShow>();
                if (item == null)
                    continue;

                // Both gear and spike settings are copied for every item, whatever its type.
                ItemData data = new ItemData(item.transform)
                {
                    type = item.itemObsType,
                    itemObs0 = new ItemData.ItemObs0Data(item.itemObs0),
                    itemObs1 = new ItemData.ItemObs1Data(item.itemObs1)
                };
                items.Add(data);
            }
        }
        else
        {
            Debug.Log("itemRoot == null:" + levelTrans.gameObject.name);
        }

        //随机道具
        boxes = new List<string>();
        // Builds 7 × 11 = 77 keys in "column_row" form, running from "1_1" through "11_7", with
        // the column from j and the row from i.
        for (int i = 0; i < 7; i++)
        {
            for (int j = 0; j < 11; j++)
            {
                boxes.Add(string.Format("{0}_{1}", j + 1, i + 1));
            }
        }
        // Only obstacles remove cells; enemies and items never change boxes.
        if (obstacles != null)
        {
            foreach (ObstacleData obstacleData in obstacles)
            {

                BaseData.TransVector3 transVector3 = obstacleData.pos;
                // Shifts world coordinates by 4 and rounds them. For example, pos (2.3, y, -1.6)
                // gives x = 6 and z = 2, which removes "2_6" because z is written first. Removing
                // a key that is not present leaves the list unchanged, and a value exactly halfway
                // rounds to the even integer.
                int x = Mathf.RoundToInt((float)transVector3.x + 4);
                int z = Mathf.RoundToInt((float)transVector3.z + 4);

                boxes.Remove(string.Format("{0}_{1}", z, x));

            }
        }
    }
}
