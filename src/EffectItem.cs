/*
 * Drives one tail-effect item in the selection list, using the tail config entry at index and the
 * shared unlock state in AppData. Init shows the acquisition badge and label for the entry's type
 * (1 sign-in day, 2 coins, 3 videos) and sets the lock and selected frames from AppData. BtnClick
 * equips an unlocked item; for a locked one it hands MainLayer a buy action, ActBuy or ActAd. On a
 * successful SDK unlock, either action calls Unlock, which plays the lock animation and then
 * records the unlock, equips the tail and logs a statistics event.
 */
using System;
using Enums;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;
using LitJson;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class EffectItem : MonoBehaviour
{
    private AppData _thisAppData;

    /// <summary>
    /// Caches AppData.instance on first read and reads the singleton again while the cache is still
    /// null.
    /// </summary>
    private AppData ThisAppData
    {
        get
        {
            if (_thisAppData == null)
            {
                _thisAppData = AppData.instance;
            }

            return _thisAppData;
        }
    }

    /// <summary>
    /// Init activates only the entry at tailInInfo.type - 1, so config types 1 to 3 map to entries
    /// 0 to 2.
    /// </summary>
    [Header("三种获取的方式")] public List<GameObject> objType; //0是免费拿的 1是金币拿的 2是看视频拿的

    /// <summary>
    /// Key into the tail config and into AppData's unLockTailBool and unLockTailRate lists; it is
    /// also compared with AppData.tailId to decide whether this item is equipped.
    /// </summary>
    [Header("下标ID")] public int index;

    [Header("当前选择的")] public GameObject select;

    [Header("锁住的状态")] public GameObject lockObj;
    [Header("解锁特效")] public ParticleSystem unLockEff;

    /// <summary>
    /// True means unlocked: Init copies it from AppData.unLockTailBool[index], and the purchase
    /// callbacks set it before calling Unlock.
    /// </summary>
    [Header("是否已经解锁")] public bool lockBool;

    /// <summary>
    /// 实现解锁播放一遍动画
    /// </summary>
    [Header("是否已经解锁")]
    bool lockBool2;
    [Header("价格")] public Text buyNum;

    [Header("锁头动画")] public Animation lockAnim;

    [Header("按钮")] public Image bg;

    [Header("第几天")] public Text signDay;

    [Header("选中框，没解锁的时候")] public GameObject lockSelect;
    
    [Header("看视频获得")] public Text adLockText;

    /// <summary>
    /// Assigned only in Init, so Init must run before BtnClick or either buy action reads it.
    /// </summary>
    private TailInInfo tailInInfo;

    private void OnEnable()
    {
        //如果已经解锁 重置方便解锁动画播放
        lockBool2 = false;
        // Keeps the unlock particles hidden until Unlock turns them on.
        unLockEff.gameObject.SetActive(false);
    }

    //只会走一次
    public void Init()
    {
        TailConfig tailConfig = MonoSingleton<ConfigManager>.instance.tailConfig;
        tailInInfo = tailConfig.GetInfo(index);
        for (int i = 0; i < objType.Count; i++)
        {
            // Example: type 2 activates objType[1] and hides the others.
            if (i == (tailInInfo.type - 1))
            {
                objType[i].SetActive(true);
            }
            else
            {
                objType[i].SetActive(false);
            }
        }

        select.SetActive(false);
        // index must be within AppData.unLockTailBool, because it is indexed directly.
        lockBool = ThisAppData.unLockTailBool[index];

        if (lockBool)
        {
            lockObj.SetActive(false);

            // The selected frame appears only when the item is unlocked and is also the equipped
            // tail.
            if (ThisAppData.tailId == index)
            {
                select.SetActive(true);
            }
        }
        else
        {
            lockObj.SetActive(true);
        }

        //背景
        bg.sprite = ThisAppData.tailId == index
            ? MainLayer.instance.heroEffectInfo.btnBg2[0]
            : MainLayer.instance.heroEffectInfo.btnBg2[1];

        lockSelect.SetActive(false);
        // price means something different for each type: a day number, a coin cost or a required
        // video count. Example: type 1 with price 3 shows "第3天".
        switch (tailInInfo.type)
        {
            case 1: signDay.text = String.Format("第{0}天", tailInInfo.price); break;
            case 2: buyNum.text = tailInInfo.price.ToString(); break;
            case 3: adLockText.text = "解锁";break;
        }
    }

    /// <summary>
    /// 点击选择
    /// </summary>
    public void BtnClick()
    {
        MonoSingleton<SoundManager>.instance.Play(SoundId.UIBtn, false, null);
        if (lockBool)
        {
            // tailId is changed before ShowTail and EffectItemInit are called.
            MainLayer.instance.ShowUpAndBuy(MainBtnType.up);
            RewardPlayer.instance.ShowTrialList(index);
            ThisAppData.tailId = index; //更改长尾id
            PlayerControl.instance.ShowTail();
            MainLayer.instance.EffectItemInit();
        }
        else
        {
            MainLayer.instance.EffectItemLockSelect(index);
            RewardPlayer.instance.ShowTrialList(index);
            switch (tailInInfo.type)
            {
                case 1:
                    // Sign-in items get no buy action, so the button only shows the day label.
                    MainLayer.instance.SetBuyInfo(null, BuyBtnType.signIn, String.Format("第{0}天", tailInInfo.price));
                    break;
                case 2:
                    MainLayer.instance.SetBuyInfo(ActBuy, BuyBtnType.buy, tailInInfo.price.ToString());
                    break;
                case 3:
                    while (AppData.instance.unLockTailRate.Count < index + 1) AppData.instance.unLockTailRate.Add(0);
                    // The label shows watched-video progress against the price, such as 2/5, with
                    // the count in orange.
                    MainLayer.instance.SetBuyInfo(ActAd, BuyBtnType.ad, $"<color=#E48930>{AppData.instance.unLockTailRate[index]}</color>/{tailInInfo.price}");
                    break;
            }
        }
    }

    private string str = "";
    private void ActBuy()
    {
        // On success this clears MainLayer.buyAct, restores the up panel, marks the item unlocked
        // and runs Unlock; on failure it shows the not-enough-money response.
        MonoSingleton<ZenroTroSDK>.instance.UnlockSTW(index, 2, 3, tailInInfo.price, "",isSuccess =>
        {
            if (isSuccess)
            {
                MainLayer.instance.buyAct = null;
                MainLayer.instance.ShowUpAndBuy(MainBtnType.up);
                lockBool = true;
                Unlock();
            }
            else
            {
                MainLayer.instance.NoMoney();
            }
        });
    }
    
    private void ActAd()
    {
        MonoSingleton<ZenroTroSDK>.instance.ShowAd(AdType.VIDEO, ZenroTroSDK.AdPlace.STW, isSuccess =>
        {
            // A failed or skipped video adds no progress.
            if (!isSuccess) return;
            //累计和刷新按钮
            AppData.instance.unLockTailRate[index]++;
            // Clamps progress at the price. Example: with price 3, a fourth view leaves the count
            // at 3.
            AppData.instance.unLockTailRate[index] = Mathf.Min(AppData.instance.unLockTailRate[index], tailInInfo.price);
            // Progress is saved before the unlock request, so it persists even when that request
            // fails.
            AppData.instance.SaveData();
            MainLayer.instance.RefreshBuyBtnInfo(BuyBtnType.ad, $"<color=#E48930>{AppData.instance.unLockTailRate[index]}</color>/{tailInInfo.price}");
            // An unlock request is sent after every rewarded view; only a successful response
            // unlocks the item, and a failure leaves the saved progress as it is.
            MonoSingleton<ZenroTroSDK>.instance.UnlockSTW(index, 1, 3, 0, "", isUnlockSuccess =>
            {
                if (isUnlockSuccess)
                {
                    MainLayer.instance.buyAct = null;
                    MainLayer.instance.ShowUpAndBuy(MainBtnType.up);
                    lockBool = true;
                    Unlock();
                }
            });
        });
    }

    public void AdLockNum()
    {
        
    }

    //免费领取 金币领取后解锁的方法 不区分广告方式
    public void Unlock()
    {
        RewardPlayer.instance.ShowTrialList(index);
        lockAnim.Play("LockAnim");
        // The state changes below run inside the callback passed to AnimListener for the LockAnim
        // clip, not straight after Play.
        StartCoroutine(MonoSingleton<UIManager>.instance.AnimListener(lockAnim, "LockAnim", () =>
        {
            unLockEff.gameObject.SetActive(true);
            unLockEff.Play();
            ThisAppData.unLockTailBool[index] = true;
            ThisAppData.tailId = index; //更改长尾id
            PlayerControl.instance.ShowTail();
            lockObj.SetActive(false);
            MainLayer.instance.EffectItemInit();
            //购买统计事件
            Dictionary<string, string> hashTableValue = new Dictionary<string, string>();
            hashTableValue.Add("buyEffeft",index.ToString());
            // The payload is JSON of the form {"buyEffeft":"<index>"}, sent under event id "5".
            SDKControl.Instance.DoStatisticsEvent("5", "buyEffeft", JsonMapper.ToJson(hashTableValue));
            MainLayer.instance.ShowUpAndBuy(MainBtnType.up);
        }));
    }
}
