/*
 * Drives one skin slot in the hero selection list. Init reads the skin config by index and shows
 * the matching acquisition badge, the lock overlay and the selection state from AppData. BtnClick
 * either makes an unlocked skin the current one or fills the shared buy button with a sign-in day,
 * a coin price or an ad progress count. ActBuy and ActAd pass through the SDK callbacks, and on
 * success Unlock plays the lock animation before recording the skin as owned and current. Init
 * must run before BtnClick, because heroInfo is set only there.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class HeroItem : MonoBehaviour
{
    private AppData _thisAppData;

    /// <summary>
    /// 英雄的信息
    /// </summary>
    [Header("三种获取的方式")]
    public List<GameObject> objType;

    /// <summary>
    /// 自己身上的下标
    /// </summary>
    [Header("下标ID")]
    public int index;
    /// <summary>
    /// 当前选择的
    /// </summary>
    [Header("当前选择的")]
    public GameObject select;

    /// <summary>
    /// 未解锁
    /// </summary>
    [Header("锁住的状态")]
    public GameObject lockObj;
    //解锁的特效
    [Header("解锁特效")]
    public ParticleSystem unLockEff;

    /// <summary>
    /// 是否解锁，true为解锁了
    /// </summary>
    [Header("是否已经解锁")]
    public bool lockBool;

    /// <summary>
    /// 是否解锁，true为解锁了
    /// </summary>
    [Header("是否已经解锁")]
    private bool lockBool2 = false;

    /// <summary>
    /// 金币  类型2，也就是通过金币解锁的
    /// </summary>
    [Header("价格")]
    public Text buyNum;

    /// <summary>
    /// 钥匙  锁的动画
    /// </summary>
    [Header("锁头动画")]
    public Animation lockAnim;

    /// <summary>
    /// 红色到蓝色的按钮 1为蓝 2为红
    /// </summary>
    [Header("按钮")]
    public Image bg;

    /// <summary>
    /// 新增，第几天登入
    /// </summary>
    [Header("第几天")]
    public Text signDay;

    /// <summary>
    /// 没解锁时的选中框
    /// </summary>
    [Header("选中框，没解锁的时候")]
    public GameObject lockSelect;

    /// <summary>
    /// 看视频
    /// </summary>
    [Header("看视频获得")]
    public Text adLockText;

    SkinInInfo heroInfo;
    /// <summary>
    /// AppData.instance is fetched on first access and cached in _thisAppData, then fetched again
    /// only while the cache is null.
    /// </summary>
    AppData ThisAppData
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
    /// Hides the unlock particle each time the slot is enabled, so an effect played earlier does
    /// not reappear when the list is reopened.
    /// </summary>
    private void OnEnable()
    {
        lockBool2 = false;
        unLockEff.gameObject.SetActive(false);
    }
    /// <summary>
    /// index must be valid for both the skin config and lockPlayerBool.
    /// </summary>
    public void Init()
    {
        heroInfo = MonoSingleton<ConfigManager>.instance.SkinConfig.GetInfo(index);
        for (int i = 0; i < objType.Count; i++)
        {
            // heroInfo.type counts from 1, so type 2 shows objType[1] and hides the rest, and a
            // type outside 1..Count shows none.
            objType[i].SetActive(i == heroInfo.type - 1);
        }
        select.SetActive(false);
        //每次修改的时候看是否解锁
        lockBool = ThisAppData.lockPlayerBool[index];
        if (lockBool)
        {
            lockObj.SetActive(false);
            // Only an unlocked skin that is also the current player gets the selection frame.
            if (ThisAppData.nowPlayerId == index)
            {
                select.SetActive(true);
            }

        }
        else
        {
            lockObj.SetActive(true);
        }
        // The background depends only on whether this slot is current, not on its lock state:
        // btnBg2[0] for the current slot, btnBg2[1] for the others.
        bg.sprite = ThisAppData.nowPlayerId == index ? MainLayer.instance.heroEffectInfo.btnBg2[0] : MainLayer.instance.heroEffectInfo.btnBg2[1];

        lockSelect.SetActive(false);

        // Only the label for this type is written; any other type leaves all three labels
        // unchanged.
        switch (heroInfo.type)
        {
            case 1:
                signDay.text = string.Format("第{0}天", heroInfo.price);
                break;
            case 2:
                buyNum.text = heroInfo.price.ToString();
                break;
            case 3:
                adLockText.text = "解锁";
                break;
        }
    }

    string str = "";

    public void UpdateLockRate()
    {

    }
    /// <summary>
    /// 点击了他的按钮
    /// </summary>
    public void BtnClick()
    {

        //改变武器
        MainLayer.instance.RefreshAtkHp(index, AppData.instance.weaponId);
        //按钮音效
        MonoSingleton<SoundManager>.instance.Play(Enums.SoundId.UIBtn, false, null);
        // For an owned skin, the click makes it current, refreshes the player model and the list,
        // and returns before any buy setup.
        if (lockBool)
        {
            MainLayer.instance.ShowUpAndBuy(Enums.MainBtnType.up);
            ThisAppData.nowPlayerId = index;
            //改变形象
            PlayerControl.instance.ShowPlayerObj();

            MainLayer.instance.HeroItemInit();
            RewardPlayer.instance.Init(index, true);
            RewardPlayer.instance.PlayAnim();

            //攻击加血
            MainLayer.instance.AtkHpNum();
            return;
        }
        MainLayer.instance.HeroItemLockSelect(index);

        RewardPlayer.instance.Init(index, true);
        RewardPlayer.instance.PlayAnim();
        switch (heroInfo.type)
        {
            case 1:
                MainLayer.instance.SetBuyInfo(null, Enums.BuyBtnType.signIn, string.Format("第{0}天", heroInfo.price));
                break;
            case 2:
                MainLayer.instance.SetBuyInfo(ActBuy, Enums.BuyBtnType.buy, heroInfo.price.ToString());
                break;
            case 3:
                // Pads the ad progress list with zeros until index is valid. For example, Count 2
                // with index 4 adds three zeros.
                while (AppData.instance.unLockHeroRate.Count < index + 1)
                {
                    AppData.instance.unLockHeroRate.Add(0);
                }
                MainLayer.instance.SetBuyInfo(ActAd, Enums.BuyBtnType.ad, string.Format("<color=#E48930>{0}</color>/{1}", AppData.instance.unLockHeroRate[index], heroInfo.price));
                break;
        }
    }

    /// <summary>
    /// 购买
    /// </summary>
    void ActBuy()
    {
        // A successful purchase unlocks the skin; a failed one replays the preview and calls
        // NoMoney.
        MonoSingleton<ZenroTroSDK>.instance.UnlockSTW(index, 2, 1, heroInfo.price, "", (isSuccess) =>
        {
            if (isSuccess)
            {
                MainLayer.instance.buyAct = null;
                MainLayer.instance.ShowUpAndBuy(Enums.MainBtnType.up);
                lockBool = true;
                Unlock();
            }
            else
            {
                RewardPlayer.instance.Init(index, true);
                RewardPlayer.instance.PlayAnim();
                MainLayer.instance.NoMoney();
            }
        });
    }

    /// <summary>
    /// 看广告
    /// </summary>
    void ActAd()
    {
        MonoSingleton<ZenroTroSDK>.instance.ShowAd(AdType.VIDEO, ZenroTroSDK.AdPlace.STW, (isSuccess) =>
        {
            if (!isSuccess)
            {
                return;
            }
            // Progress rises by one and is capped at price, so with price 3 a count of 3 stays 3,
            // and it is saved at once.
            AppData.instance.unLockHeroRate[index]++;
            AppData.instance.unLockHeroRate[index] = Mathf.Min(AppData.instance.unLockHeroRate[index], heroInfo.price);
            AppData.instance.SaveData();
            MainLayer.instance.RefreshBuyBtnInfo(Enums.BuyBtnType.ad, string.Format("<color=#E48930>{0}</color>/{1}", AppData.instance.unLockHeroRate[index], heroInfo.price));

            // The unlock request is sent after every successful ad; the slot unlocks only when the
            // callback reports success.
            MonoSingleton<ZenroTroSDK>.instance.UnlockSTW(index, 1, 1, 0, "", (isUnlockSuccess) =>
            {
                if (isUnlockSuccess)
                {
                    MainLayer.instance.buyAct = null;
                    MainLayer.instance.ShowUpAndBuy(Enums.MainBtnType.up);
                    lockBool = true;
                    Unlock();
                }
                else
                {
                    RewardPlayer.instance.Init(index, true);
                    RewardPlayer.instance.PlayAnim();
                }
            });
        });
    }

    /// <summary>
    /// 解锁成功的时候
    /// </summary>
    public void Unlock()
    {
        // Playing "LockAnim" comes first; the ownership flags and UI refresh are set inside the
        // callback handed to AnimListener.
        lockAnim.Play("LockAnim");

        StartCoroutine(MonoSingleton<UIManager>.instance.AnimListener(lockAnim, "LockAnim", () =>
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            // The statistics payload is the JSON object {"skin": index}.
            data.Add("skin", index.ToString());
            SDKControl.Instance.DoStatisticsEvent("5", "skinUnlock", JsonMapper.ToJson(data));
            unLockEff.gameObject.SetActive(true);
            unLockEff.Play();
            ThisAppData.lockPlayerBool[index] = true;
            ThisAppData.nowPlayerId = index;
            //改变形象
            PlayerControl.instance.ShowPlayerObj();

            RewardPlayer.instance.Init(index, true);
            //更新下数据重新刷新一下
            MainLayer.instance.HeroItemInit();
            RewardPlayer.instance.PlayAnim();
            MainLayer.instance.ShowUpAndBuy(Enums.MainBtnType.up);

            MainLayer.instance.AtkHpNum();
        }));
    }
}
