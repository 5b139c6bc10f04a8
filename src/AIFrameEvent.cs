/*
 * Relays calls to the assigned AIEnemy: firing bullets and grenades, dealing damage, going back to
 * walking after an attack, and dying. OnEnable caches the enemy id once, and the two bullet
 * methods branch on that cached copy. The boss methods read the id live from aiEnemy on each call.
 * The bullet, boss-bullet, tween and AttackBack relays check aiEnemy for null; the rest
 * dereference it directly, so aiEnemy must be assigned before they run.
 */
using UnityEngine;

public class AIFrameEvent : MonoBehaviour
{
    public AIEnemy aiEnemy;
     /// <summary>
     /// Set only in OnEnable. It keeps the enum default if aiEnemy was null at that time, and it is
     /// not refreshed if the enemy's item info changes later.
     /// </summary>
     Enums.AiEnemyId aiEnemyId;
    /// <summary>
    /// Counts boss2 Atk calls so that atkFire2 shows and plays on every second call.
    /// </summary>
    int index;
    void OnEnable()
    {
        if (aiEnemy!=null)
        { 
            aiEnemyId = aiEnemy.aiEnemyItemInfo.aiEnemyId;
        }
    }
    public void AttackBack()
    {
        // Nothing happens when the enemy's testPlayerBool is set or when AppData teaching equals
        // 2; in those cases attackBool stays true and the walk animation is not started.
        if(aiEnemy != null&& !aiEnemy.testPlayerBool)
        {
            if(AppData.instance.teaching != 2)
            {
                aiEnemy.attackBool = false;
                aiEnemy.PlayAnim(Enums.AnimName.AiWalk, false);
            }
            
        }
    }

    public void StartCreatBullet()
    {
        if (aiEnemy != null)
        {
            // aiEnemy0 to aiEnemy2 fire bullet type 0 here and type 1 in CreatBullet, while
            // aiEnemy4 to aiEnemy7 fire type 4 in both; any other id, aiEnemy3 included, fires
            // nothing.
            if (aiEnemyId == Enums.AiEnemyId.aiEnemy0 || aiEnemyId == Enums.AiEnemyId.aiEnemy1 || aiEnemyId == Enums.AiEnemyId.aiEnemy2)
            {
                aiEnemy.CreateBullet(0);
            }
            if (aiEnemyId == Enums.AiEnemyId.aiEnemy4 || aiEnemyId == Enums.AiEnemyId.aiEnemy5 || aiEnemyId == Enums.AiEnemyId.aiEnemy6 || aiEnemyId == Enums.AiEnemyId.aiEnemy7)
            {
                aiEnemy.CreateBullet(4);
            }
        }
    }
    public void CreatBullet()
    {
        if (aiEnemy != null)
        {
            if (aiEnemyId == Enums.AiEnemyId.aiEnemy0 || aiEnemyId == Enums.AiEnemyId.aiEnemy1 || aiEnemyId == Enums.AiEnemyId.aiEnemy2)
            {
                aiEnemy.CreateBullet(1);
            }
            if (aiEnemyId == Enums.AiEnemyId.aiEnemy4 || aiEnemyId == Enums.AiEnemyId.aiEnemy5 || aiEnemyId == Enums.AiEnemyId.aiEnemy6 || aiEnemyId == Enums.AiEnemyId.aiEnemy7)
            {
                aiEnemy.CreateBullet(4);
            }

        }
    }

    public void CreatBoss1Bullet()
    {
        if (aiEnemy != null)
        {
            // Only boss1 and boss17 fire the random bullet burst and play the tweener.
            if (aiEnemy.aiEnemyItemInfo.aiEnemyId==Enums.AiEnemyId.boss1|| aiEnemy.aiEnemyItemInfo.aiEnemyId == Enums.AiEnemyId.boss17)
            {
                aiEnemy.RandomCreateBullet(3);
            }
        }
    }
    public void PlayTweener()
    {
        if (aiEnemy != null)
        {
            if (aiEnemy.aiEnemyItemInfo.aiEnemyId == Enums.AiEnemyId.boss1 || aiEnemy.aiEnemyItemInfo.aiEnemyId == Enums.AiEnemyId.boss17)
            {
                aiEnemy.PlayTweener();
            }
        }
    }

    public void CreatGrenade()
    {
        aiEnemy.ShowGrenade(false);
        // Launches pooled bullet type 3 from bulletPoint toward bulletEndPoint with the enemy's
        // atk. CreatGrenade2 differs only by starting at bulletPoint2 and passing true as the last
        // argument.
        AiBulletPool.instance.CreateBullet(3, aiEnemy.bulletPoint, aiEnemy.bulletEndPoint.position, aiEnemy.enemyPropItem.atk,null,10,aiEnemy.explodeTime);
    }
    public void CreatGrenade2()
    {
        aiEnemy.ShowGrenade(false);
        AiBulletPool.instance.CreateBullet(3, aiEnemy.bulletPoint2, aiEnemy.bulletEndPoint.position, aiEnemy.enemyPropItem.atk, null, 10, aiEnemy.explodeTime,true);
    }
    public void Atk()
    {
        aiEnemy.PlayBoss01Fire(true);
        // For boss2, each call deals half of atk, and the counter shows atkFire2 on every second
        // call (index goes 1, then 2 and back to 0). aiEnemy7 deals full atk and uses no counter.
        if (aiEnemy.aiEnemyItemInfo.aiEnemyId == Enums.AiEnemyId.boss2)
        {
            index++;
            if (index == 2)
            {
                aiEnemy.atkFire2.gameObject.SetActive(true);
                aiEnemy.atkFire2.Play();
                index = 0;
            }
            aiEnemy.Boss2Atk(aiEnemy.enemyPropItem.atk/2f);
        }
        if (aiEnemy.aiEnemyItemInfo.aiEnemyId == Enums.AiEnemyId.aiEnemy7)
        {
            aiEnemy.Boss2Atk(aiEnemy.enemyPropItem.atk);
        }
    }

    public void ShowGrenade()
    {
        // ShowGrenade also clears moveAttackBool, while ShowGrenade2 only shows the grenade.
        aiEnemy.moveAttackBool = false;
        aiEnemy.ShowGrenade(true);
    } 
    public void ShowGrenade2()
    {
        aiEnemy.ShowGrenade(true);
    }
  
    public void Boss1AttackFront()
    {
        // Subtracts the full atk from the player directly, with no distance or hit test here;
        // PlayerHit does the same.
        PlayerControl.instance.ReduceBloodVolume(aiEnemy.enemyPropItem.atk);
    }

    /// <summary>
    /// 死亡
    /// </summary>
    public void Die()
    {
        aiEnemy.Die();
    }
    /// <summary>
    /// 攻击1枪特效
    /// </summary>
    public void AiAttack_Gun1()
    {
        // Spawns pooled effect 21 at the position of bulletPoint.
        EfPool.instance.CreateItem(21,aiEnemy.bulletPoint.transform.position);
    }
    /// <summary>
    /// 玩家被AI攻击
    /// </summary>
    public void PlayerHit()
    {
        PlayerControl.instance.ReduceBloodVolume(aiEnemy.enemyPropItem.atk);
    }
}
