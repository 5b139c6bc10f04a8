/*
 * Handles one skin slot. Init shows the lock overlay from AppData.lockPlayerBool[id] and reads the
 * price from the skin config. A click selects an owned skin, or passes UnLock to SkinDlg.Select as
 * the purchase callback. UnLock plays the lock clip, then records ownership, makes the skin
 * current and refreshes the reward preview and player model.
 */
using DG.Tweening;
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkinItem : MonoBehaviour
{
    public Transform center;

    /// <summary>
    /// Index into lockPlayerBool and the skin config; Init reads it but never sets it.
    /// </summary>
    public int id;

    [Header("没解锁")]
    public GameObject lockObj;

    [Header("选中")]
    public GameObject select;

    [Header("名字")]
    public Text nameText;

    [Header("价格")]
    public int pricet;

    [Header("解锁动画")]
    public Animation lockAnim;

    [Header("解锁特效")]
    public ParticleSystem lock_1;

    [Header("正在使用")]
    public GameObject use;
    //初始化
    public void Init(SkinConfig data)
    {
        //解锁的特效的总物
        lock_1.gameObject.SetActive(false);
        //判断对应是否解锁
        if (AppData.instance.lockPlayerBool[id])
        {
            //关闭锁
            lockObj.SetActive(false);
        }
        else
        {
            //显示锁
            lockObj.SetActive(true);
        }
        //获得对应解锁的数量
        pricet = data.GetInfo(id).price;
    }
    //对应ID的人
    public void BtnClickList(Button btn)
    {
        //判断：是否有解锁
        if (AppData.instance.lockPlayerBool[id])
        {
            //选择对应的人
            SkinDlg.instance.Select(id, true, null);
        }
        else
        {
            //购买UnLock
            SkinDlg.instance.Select(id, false, UnLock);
        }
    }

    /// <summary>
    /// 解锁方法
    /// </summary>
    public void UnLock()
    {
        // Reports the unlock as a statistics event whose payload is JSON such as {"skin":"3"} for
        // id 3.
        Dictionary<string, string> _dict = new Dictionary<string, string>();
        _dict.Add("skin", id.ToString());
        SDKControl.Instance.DoStatisticsEvent("5", "skinUnlock", JsonMapper.ToJson(_dict));
        
        lockAnim.Play("LockAnim");
        // All state changes wait for LockAnim to finish, so lockPlayerBool and nowPlayerId stay
        // unchanged while the clip plays.
        StartCoroutine(UIManager.instance.AnimListener(lockAnim, "LockAnim", () =>{
            //解锁音效
            SoundManager.instance.Play(Enums.SoundId.unlock_skin);
            //解锁的特效的总物
            lock_1.gameObject.SetActive(true);
            //播放解锁特效
            lock_1.Play();
            //关闭锁
            lockObj.SetActive(false);
            //ID是UI的关系
            AppData.instance.nowPlayerId = id;
            //更改解锁的bool变量
            AppData.instance.lockPlayerBool[id] = true;
            //选中并且使用
            SkinDlg.instance.Select(id, true, null);
            //更新奖励界面，奖励的人，选中的
            RewardPlayer.instance.Init(AppData.instance.nowPlayerId, true);
            //显示人物
            PlayerControl.instance.ShowPlayerObj();
        }));
    }
}
