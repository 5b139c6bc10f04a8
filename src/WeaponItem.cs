/*
 * Drives one weapon slot in the main menu list. Init reads the slot's entry from WeaponConfig and
 * AppData to show how it is earned, its price or day, the lock and whether it is equipped. A click
 * equips an owned weapon; for a locked one it previews the weapon and sets MainLayer's buy button.
 * That button gets a sign-in label, a coin purchase or an ad-watch callback. Both paid routes end
 * in Unlock, which marks the weapon owned and equipped after its lock clip.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WeaponItem : MonoBehaviour
{
    AppData _thisAppData;
    /// <summary>
    /// Caches AppData.instance on first read and fetches it again while the cache is null.
    /// </summary>
    private AppData ThisAppData
    {
        get
        {
            if (_thisAppData == null)
                _thisAppData = AppData.instance;
            return _thisAppData;
        }
    }

    /// <summary>
    /// Key into WeaponConfig, unLockWeaponBool and unLockWeaponRate, and the id sent to UnlockSTW.
    /// </summary>
    [Header("下标ID")]
    public int index;

    [Header("三种获取的方式")]
    public List<GameObject> objType = null;

    [Header("购买的类型")]
    public int type;
    WeaponInInfo weaponInInfo;


    [Header("当前选择的")]
    public GameObject select;

    [Header("锁住的状态")]
    public GameObject lockObj;

    [Header("解锁特效")]
    public ParticleSystem unLockEff;

    /// <summary>
    /// Init copies it from unLockWeaponBool. ActBuy and ActAd set it before Unlock's clip runs,
    /// while AppData changes only when the clip ends.
    /// </summary>
    [Header("是否已经解锁")]
    public bool lockBool;

    [Header("是否已经解锁")]
    private bool lockBool2;

    [Header("价格")]
    public Text buyNum;

    [Header("锁头动画")]
    public Animation lockAnim;

    [Header("钱购买需要的钱")]
    public int price;

    [Header("按钮")]
    public Image bg;

    [Header("第几天")]
    public Text signDay;

    [Header("选中框，没解锁的时候")]
    public GameObject lockSelect;

    [Header("看视频获得")]
    public Text adLockText;
    string str = "";
    private void OnEnable()
    {
        //解锁的bool
        lockBool2 = false;
        //关闭解锁特效
        unLockEff.gameObject.SetActive(false);
    }

    public void Init()
    {
        WeaponConfig weaponConfig = ConfigManager.instance.weaponConfig;
        //获取玩家武器信息
        weaponInInfo = weaponConfig.GetInfo(index);
        //获取购买类型
        type = weaponConfig.GetInfo(index).type;
        // Config type 1, 2 or 3 shows objType[0], [1] or [2]; any other type hides them all.
        for (int i = 0; i < objType.Count; i++)
        {
            if (i == weaponInInfo.type - 1)
            {
                objType[i].SetActive(true);
            }
            else
            {
                objType[i].SetActive(false);
            }
        }
        //使用选中框(关闭)
        select.SetActive(false);
        //条件：是金钱购买
        if (type == 2)
        {
            //赋值价格(WeaponConfig[index].price)
            price = weaponConfig.GetInfo(index).price;
            buyNum.text = price.ToString();
        }
        
        //索引武器解锁情况
        lockBool = ThisAppData.unLockWeaponBool[index];
        //条件：是否解锁
        if (lockBool)
        {
            //打开锁
            lockObj.SetActive(false);
            //条件：是否解锁为true,应该检查ID
            if (ThisAppData.weaponId == index)
            {
                //应该选中当前武器
                select.SetActive(true);
            }
        }
        else
        {
            //武器未解锁
            lockObj.SetActive(true);
        }
        //判断是否在使用武器，按钮背景切换
        bg.sprite = (ThisAppData.weaponId == index) ? MainLayer.instance.heroEffectInfo.btnBg2[0] : MainLayer.instance.heroEffectInfo.btnBg2[1];
        //解锁选中框
        lockSelect.SetActive(false);
        //条件：判断类型
        switch (weaponInInfo.type)
        {
            //第几天获得
            case 1:
                // For type 1 the config price is the sign-in day; for type 3 it is the number of
                // ads to watch.
                signDay.text = string.Format("第{0}天", weaponInInfo.price);
                break;
            case 2:
                buyNum.text = weaponInInfo.price.ToString();
                break;
            //看视频获得
            case 3:
                adLockText.text = ("解锁");
                break;
        }
    }

    public void AdLockNum()
    {
    }
    /// <summary>
    /// 按钮点击
    /// </summary>
    public void BtnClick()
    {
        // Every click previews attack and health for the current hero holding this weapon, owned
        // or not.
        SoundManager.instance.Play(Enums.SoundId.UIBtn);

        //刷新武器和血量
        MainLayer.instance.RefreshAtkHp(AppData.instance.nowPlayerId, index);

        //条件判断
        if (lockBool)
        {
            //显示转换状态
            MainLayer.instance.ShowUpAndBuy(Enums.MainBtnType.up);
            //选中武器
            RewardPlayer.instance.ShowWeapon(index);
            //选中武器
            ThisAppData.weaponId = index;
            //显示角色
            PlayerControl.instance.ShowPlayerObj();
            //购买面板刷新
            MainLayer.instance.WeaponItemInit();
            //刷新攻击血量
            MainLayer.instance.AtkHpNum();
        }
        else
        {
            //背景切换，ID点击时更改
            MainLayer.instance.WeaponItemInit();
            //解锁框显示，选中武器
            MainLayer.instance.WeaponItemLockSelect(index);
            //解锁的武器
            RewardPlayer.instance.ShowWeapon(index);
            //按钮方式
            switch (weaponInInfo.type)
            {
                //第几天获得类型（签到）
                case 1:
                    // Sign-in weapons get no buy callback; the button only shows the day.
                    MainLayer.instance.SetBuyInfo(null, Enums.BuyBtnType.signIn, string.Format("第{0}天", weaponInInfo.price));
                    break;
                //金币获得
                case 2:
                    //刷新按钮类型信息（签到、钱购买、广告）
                    MainLayer.instance.SetBuyInfo(ActBuy, Enums.BuyBtnType.buy, weaponInInfo.price.ToString());
                    break;
                //视频方式,已获得AppData对应index获得视频观看次数(位置超出自动补齐)
                case 3:
                    // Pads unLockWeaponRate with zeros so index is valid: index 4 with three
                    // entries adds two. ActAd relies on this padding having run.
                    for ( ;  AppData.instance.unLockWeaponRate.Count < index + 1; )
                    {
                        AppData.instance.unLockWeaponRate.Add(0);
                    }
                    // Progress text such as 1/3, with the watched count coloured.
                    MainLayer.instance.SetBuyInfo(ActAd, Enums.BuyBtnType.ad, $"<color=#E48930>{AppData.instance.unLockWeaponRate[index]}</color>/{weaponInInfo.price}");
                    break;
            }
        }
    }

    private void ActBuy()
    {
        // The host decides whether the coin purchase succeeds. On failure the weapon is shown
        // again and MainLayer's not-enough-money prompt appears.
        ZenroTroSDK.instance.UnlockSTW(index, 2, 2, weaponInInfo.price, "", isSuccess => {
            if (isSuccess)
            {
                //购买委托置为空
                MainLayer.instance.buyAct = null;
                //改变状态(up)按下切换状态，隐藏主界面
                MainLayer.instance.ShowUpAndBuy(Enums.MainBtnType.up);
                //设置解锁状态为true(下标)
                lockBool = true;
                //解锁
                Unlock();
            }
            else
            {
                //选中武器
                RewardPlayer.instance.ShowWeapon(index);
                //钱不够
                MainLayer.instance.NoMoney();
            }
        });
    }

    private void ActAd()
    {
        ZenroTroSDK.instance.ShowAd(AdType.VIDEO, ZenroTroSDK.AdPlace.STW, isSuccess => {
            if (!isSuccess)
                return;
            // The count is capped at the price and saved at once: with price 3, counts go 1, 2, 3
            // and then stay at 3.
            AppData.instance.unLockWeaponRate[index]++;
            AppData.instance.unLockWeaponRate[index] = Mathf.Min(AppData.instance.unLockWeaponRate[index], weaponInInfo.price);
            AppData.instance.SaveData();
            MainLayer.instance.RefreshBuyBtnInfo(Enums.BuyBtnType.ad, $"<color=#E48930>{AppData.instance.unLockWeaponRate[index]}</color>/{weaponInInfo.price}");
            // An unlock request follows every watched ad; only a success reply clears the buy
            // action and unlocks.
            ZenroTroSDK.instance.UnlockSTW(index, 1, 2, 0, "", isUnlockSuccess => {
                if (!isUnlockSuccess)
                    return;
                //购买委托置为空
                MainLayer.instance.buyAct = null;
                //改变状态(up)按下切换状态，隐藏主界面
                MainLayer.instance.ShowUpAndBuy(Enums.MainBtnType.up);
                //设置解锁状态为true(下标)
                lockBool = true;
                //解锁
                Unlock();
            });
        });
    }
    /// <summary>
    /// 解锁
    /// </summary>
    public void Unlock()
    {
        // Ownership, equipping and the UI refresh all wait for LockAnim to finish.
        lockAnim.Play("LockAnim");
        StartCoroutine(UIManager.instance.AnimListener(lockAnim, "LockAnim", () => {

            Dictionary<string, string> _dict = new Dictionary<string, string>();
            _dict.Add("buyWeapon", index.ToString());
            // The statistics payload is JSON such as {"buyWeapon":"4"} for index 4.
            SDKControl.Instance.DoStatisticsEvent("5", "buyWeapon", JsonMapper.ToJson(_dict));

            unLockEff.gameObject.SetActive(true);
            unLockEff.Play();
            //解锁武器
            ThisAppData.unLockWeaponBool[index] = true;
            //选中武器
            ThisAppData.weaponId = index;
            //显示角色
            PlayerControl.instance.ShowPlayerObj();
            //购买界面刷新,(解锁状态为true,每一个道具)
            MainLayer.instance.WeaponItemInit();
            //解锁的武器
            RewardPlayer.instance.ShowWeapon(index);
            //条件判断
            MainLayer.instance.ShowUpAndBuy(Enums.MainBtnType.up);
            //刷新攻击血量
            MainLayer.instance.AtkHpNum();
        }));
    }
}
