/*
 * Builds an exportable snapshot of a level from its Transform: obstacles, enemies and items, each
 * recorded with its transform and an integer id. For each group it finds a named child root,
 * activates it and walks its direct children. It keeps only children with the matching component
 * and reads the id from that component's enum field. A group whose root is missing is logged and
 * its list stays null; a null level leaves all three lists null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Other.Levels
{
    public class ExportLevelData
    {
        public List<ObstacleData> obstacles;
        public List<EnemyData> enemies;
        public List<ItemData> items;

        public ExportLevelData(Transform levelTrans)
        {
            if (levelTrans == null)
            {
                return;
            }

            Transform obstacleRoot = levelTrans.Find("AllObstacles");
            if (obstacleRoot != null)
            {
                // Activating the root changes the scene object itself, and the root stays active
                // after the export.
                obstacleRoot.gameObject.SetActive(true);
                obstacles = new List<ObstacleData>();
                // Only direct children are visited; deeper descendants are not searched.
                for (int i = 0; i < obstacleRoot.childCount; i++)
                {
                    NoShowObstacles childrenNoShowObstacles =
                        obstacleRoot.GetChild(i)?.GetComponent<NoShowObstacles>();
                    // Children without the component are skipped, so the list can hold fewer
                    // entries than childCount.
                    if (childrenNoShowObstacles == null)
                    {
                        continue;
                    }

                    ObstacleData data = new ObstacleData(childrenNoShowObstacles.transform);
                    // The enum value is stored as its integer; with default numbering, the third
                    // member becomes 2.
                    data.id = (int) childrenNoShowObstacles.obstaclesInfo.obstaclesId;
                    obstacles.Add(data);
                }
            }
            else
            {
                Debug.Log("obstacleRoot == null:" + levelTrans.gameObject.name);
            }

            Transform enemyRoot = levelTrans.Find("AllEnemy");
            // Falls back to an AllAIEnemy root when no AllEnemy child exists.
            if (enemyRoot == null)
            {
                enemyRoot = levelTrans.Find("AllAIEnemy");
            }
            if (enemyRoot != null)
            {
                enemyRoot.gameObject.SetActive(true);
                enemies = new List<EnemyData>();
                for (int i = 0; i < enemyRoot.childCount; i++)
                {
                    NoShowAIEnemy childrenNoShowAIEnemy = enemyRoot.GetChild(i)?.GetComponent<NoShowAIEnemy>();
                    if (childrenNoShowAIEnemy == null)
                    {
                        continue;
                    }

                    EnemyData data = new EnemyData(childrenNoShowAIEnemy.transform);
                    data.id = (int) childrenNoShowAIEnemy.aiEnemyItemInfo.aiEnemyId;
                    enemies.Add(data);
                }
            }
            else
            {
                Debug.Log("Enemy is Null:" + levelTrans.gameObject.name);
            }

            Transform itemRoot = levelTrans.Find("ItemObs");
            if (itemRoot != null)
            {
                itemRoot.gameObject.SetActive(true);
                items = new List<ItemData>();
                for (int i = 0; i < itemRoot.childCount; i++)
                {
                    ItemObsNoShow childrenItemObsNoShow = itemRoot.GetChild(i)?.GetComponent<ItemObsNoShow>();
                    if (childrenItemObsNoShow == null)
                    {
                        continue;
                    }

                    ItemData data = new ItemData(childrenItemObsNoShow.transform);
                    data.id =(int) childrenItemObsNoShow.itemObsType;
                    items.Add(data);
                }
            }
            else
            {
                Debug.Log("itemRoot == null:" + levelTrans.gameObject.name);
            }
        }
    }
}
