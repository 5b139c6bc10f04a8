/*
 * Builds one day's tile in the daily sign-in dialog and hands out its prize. Init reads the day's
 * reward amount and type from SignInConfig, or forces the type-0 reward when AppData.maxBool is
 * set. It then shows the matching reward art, the day label in the current language, the claimed
 * mark from AppData.dayHaveOk and the star effect for today's unclaimed tile. Reward must run
 * after Init because it branches on the type and num that Init stored. Each of the four handled
 * types ends by hiding SignInDlg after its CenterOut clip.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SignInItem : MonoBehaviour
{
    public Transform center;
    /// <summary>
    /// Set by Init; picks the icons, the claimed flag and the hero or weapon granted in Reward.
    /// </summary>
    [Header("序列")]
    public int id;

    [Header("背景")]
    public List<GameObject> bgList;

    [Header("钱的图标")]
    public Image moneyIcon;
    [Header("钱的图标")]
    public Image heroIcon;

    /// <summary>
    /// Expects four sprites: indices 0 and 1 feed the money icon, 2 and 3 feed the hero icon,
    /// chosen by id in Init.
    /// </summary>
    [Header("图标类型")]
    public List<Sprite> iconSpriteLsit;

    [Header("第几天")]
    public Text dayText;

    /// <summary>
    /// Indexed by type; ShowObjType activates only the entry whose index equals type, so a type
    /// with no entry hides them all.
    /// </summary>
    [Header("三种类型")]
    public List<GameObject> objTypeList;

    [Header("奖励的钱")]
    public Text moneyNum;

    [Header("已经领取了")]
    public GameObject ok;

    [Header("类型")]
    public int type;

    /// <summary>
    /// Usually a count, but when type is 2 it is the index into both tailSprite and effectItemList,
    /// so it must stay below both counts. Doubling in Reward changes it in place.
    /// </summary>
    [Header("奖励的数量")]
    private int num;

    [Header("星星特效")]
    public ParticleSystem starsObj;

    [Header("拖尾图标")]
    public Image tailIcon;
    [Header("拖尾图片")]
    public List<Sprite> tailSprite;

    private Vector3 ve10 = new Vector3(0f, 10f, 0f);
    private Vector3 ve1_1 = new Vector3(1.1f, 1.1f, 1.1f);
    private Vector3 ve0 = Vector3.zero;
    /// <summary>
    /// Unit scale restored on the hero icon before it is resized to its sprite's native size.
    /// </summary>
    private Vector3 ve1 = new Vector3(1f, 1f, 1f);

    /// <summary>
    /// Every lookup uses the same id, so _id must be a valid index for SignInConfig and
    /// AppData.dayHaveOk. With maxBool set, num = 600 + (yesDayAll + _id - 6) * 100: yesDayAll 2
    /// gives 800 for _id 6 and 700 for _id 5. Only bgList[1] is toggled, on for today's tile (id
    /// equals AppData.yesDay) and off otherwise, so bgList needs at least two entries.
    /// </summary>
    public void Init(int _id, SignInConfig _signInConfig)
    {
        //初始化id
        id = _id;
        //配置表
        SignInConfig _s = _signInConfig;
        //获取奖励的id
        num = _s.GetInfo(id).num;
        //获取奖励类型
        type = _s.GetInfo(id).type;
        //有两个/两个星期
        if (AppData.instance.maxBool)
        {
            //拖尾
            type = 0;
            //每天都+100
            num = 600 + (AppData.instance.yesDayAll + (_id - 6)) * 100;
        }
        //类型是2
        if (type == 2)
        {
            //设置拖尾图片
            tailIcon.sprite = tailSprite[num];
        }
        //打开对应类型物品
        ShowObjType(type);
        //关闭已经领取过
        ok.SetActive(false);
        //条件：在游戏中文
        if (AppData.instance.languageType == Enums.LanguageType.Chinese)
        {
            //显示第几天中文
            dayText.text = _s.GetInfo(id).dayChinese;
        }
        else
        {
            //显示第几天英文
            dayText.text = _s.GetInfo(id).dayEnglish;
        }
        //如果是类型是1（金钱/英雄）
        if (type == 1)
        {
            //金钱大图标
            if (id == 0)
            {
                //显示金钱1
                moneyIcon.sprite = iconSpriteLsit[0];
            }
            // Ids 0 and 3 share the first money sprite and id 5 uses the second; ids 2 and 4 set
            // the hero icon instead, and any other id leaves both sprites as they were.
            if (id == 3)
            {
                //显示金钱1
                moneyIcon.sprite = iconSpriteLsit[0];
            }
            //金钱大图标
            if (id == 5)
            {
                //显示金钱2
                moneyIcon.sprite = iconSpriteLsit[1];
            }
            //显示英雄图标
            if (id == 2)
            {
                //显示英雄
                heroIcon.sprite = iconSpriteLsit[2];
            }
            //显示英雄图标
            if (id == 4)
            {
                //显示英雄
                heroIcon.sprite = iconSpriteLsit[3];
            }
            //赋值图片到位
            if (id == 2 || id == 4)
            {
                //放大
                heroIcon.transform.localScale = ve1;
                // The scale is reset to one first so that the hero icon ends at its sprite's pixel
                // size.
                heroIcon.SetNativeSize();
            }
        }
        //显示获得的奖励物品
        moneyNum.text = "+" + num.ToString();
        //图片尺寸到位
        moneyIcon.SetNativeSize();
        //循环背景
        for (int i = 0; i < bgList.Count; i++)
        {
            //背景是对应第几个颜色
            if (id == AppData.instance.yesDay)
            {
                //显示颜色
                bgList[1].SetActive(true);
            }
            else
            {
                //关闭颜色
                bgList[1].SetActive(false);
            }
        }
        //通过是true
        if (AppData.instance.dayHaveOk[id])
        {
            //显示已经领取过
            ok.SetActive(true);
        }
        //是今天并且没有领取
        if (id == AppData.instance.yesDay && !AppData.instance.dayHaveOk[id])
        {
            //显示动画
            starsObj.gameObject.SetActive(true);
            // Stars play only on the tile whose id equals AppData.yesDay and whose dayHaveOk entry
            // is false; Reward hides them again on claim.
            starsObj.Play();
        }
        else
        {
            //隐藏动画
            starsObj.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Reward branches on the type that Init set. Type 0 doubles num when asked, grants that many
    /// coins through the host and closes after a delay; types 1 to 3 play the CenterOut clip first
    /// and unlock the prize once it ends. Other type values do nothing apart from hiding the stars.
    /// </summary>
    public void Reward(bool _double=false)
    {
        //隐藏发光
        starsObj.gameObject.SetActive(false);
        //都是通过出场直接获得，隐藏界面
        if (type == 0)
        {
            //条件判断：是ture就+
            if (_double)
            {
                //2倍的钱
                num += num;
            }
            // The host offers the coins and credits them once the offer is received.
            ZenroTroSDK.instance.QueryOfflineReward(num, reward => ZenroTroSDK.instance.ReceiveOfflineReward(reward.flowId));
            //动画隐藏界面协程
            StartCoroutine(OutHide());
        }
        //英雄
        if(type==1)
        {
            //播放动画
            SignInDlg.instance.anim.Play("CenterOut");
            // Runs after CenterOut ends. Only ids 2 and 4 map to heroes, heroItemList[1] and [2];
            // other ids of this type grant nothing here. The dialog hides at once without waiting
            // for UnlockSTW's reply, and heroItem.Unlock runs only on success.
            StartCoroutine(UIManager.instance.AnimListener(SignInDlg.instance.anim, "CenterOut", () =>{
                //声明：英雄为空
                HeroItem heroItem = null;
                //ID是2,显示的人是第二个
                if (id==2)
                {
                    //指定
                    heroItem = MainLayer.instance.heroEffectInfo.heroItemList[1];
                }
                //ID是4，显示第三个人
                if (id == 4)
                {
                    //指定第三个
                    heroItem = MainLayer.instance.heroEffectInfo.heroItemList[2];
                }
                //heroItem不为空是2/4，对应英雄
                if (heroItem != null)
                {
                    //解锁成功，刷新数据，解锁人
                    ZenroTroSDK.instance.UnlockSTW(heroItem.index, 3, 1, 0, "", isSuccess =>{
                        //条件，判断英雄解锁成功
                        if (isSuccess)
                        {
                            //解锁当前人物
                            heroItem.Unlock();
                        }
                    });
                }
                //隐藏当前界面，每日登录
                UIManager.instance.HideDlg<SignInDlg>();
            }));
        }
        //特效
        if (type == 2)
        {
            //播放动画
            SignInDlg.instance.anim.Play("CenterOut");
            // num indexes effectItemList, matching the tailSprite that Init showed; the effect
            // unlocks locally only on a success reply.
            StartCoroutine(UIManager.instance.AnimListener(SignInDlg.instance.anim, "CenterOut", () =>{
                //赋值人物特效
                MainLayer.instance.ShowHeroEffectList(2);
                //拖尾特效
                EffectItem effectItem = MainLayer.instance.heroEffectInfo.effectItemList[num];
                //解锁成功，刷新数据，解锁拖尾
                ZenroTroSDK.instance.UnlockSTW(effectItem.index, 3, 3, 0, "", isSuccess => {
                    //条件，判断拖尾解锁成功
                    if (isSuccess)
                    {
                        //解锁当前拖尾
                        effectItem.Unlock();
                    }
                });
                //隐藏当前界面，每日登录
                UIManager.instance.HideDlg<SignInDlg>();
            }));
        }
        //武器
        if (type == 3)
        {
            //播放动画
            SignInDlg.instance.anim.Play("CenterOut");
            // Only id 4 grants a weapon, weaponItemList[1]; for any other id this branch just
            // hides the dialog.
            StartCoroutine(UIManager.instance.AnimListener(SignInDlg.instance.anim, "CenterOut", () =>{
                //武器
                if (id == 4)
                {
                    //赋值人物的武器
                    MainLayer.instance.ShowHeroEffectList(1);
                    //第二把武器
                    WeaponItem weaponItem = MainLayer.instance.heroEffectInfo.weaponItemList[1];
                    //解锁成功，刷新数据，解锁武器
                    ZenroTroSDK.instance.UnlockSTW(weaponItem.index, 3, 2, 0, "", isSuccess => {
                        //条件，判断武器解锁成功
                        if (isSuccess)
                        {
                            //解锁当前武器
                            weaponItem.Unlock();
                        }
                    });
                }
                //隐藏当前界面，每日登录
                UIManager.instance.HideDlg<SignInDlg>();
            }));
        }
    }

    private void Update()
    {
        
    }

    /// <summary>
    /// 打开对应类型物品
    /// </summary>
    /// <param name="_id">商品类型</param>
    private void ShowObjType(int _id)
    {
        //循环对应类型
        for (int i = 0; i < objTypeList.Count; i++)
        {
            //是当前类型
            if (i == _id)
            {
                //打开对应物品类型
                objTypeList[i].SetActive(true);
            }
            else
            {
                //关闭对应物品类型
                objTypeList[i].SetActive(false);
            }
        }
    }

    //隐藏主界面
    IEnumerator OutHide()
    {
        //等待1秒
        yield return new WaitForSeconds(1);
        //播放动画
        SignInDlg.instance.anim.Play("CenterOut");
        // Reached one second after a type-0 claim; only the dialog closes here.
        StartCoroutine(UIManager.instance.AnimListener(SignInDlg.instance.anim, "CenterOut", () =>{
            //隐藏当前界面，每日登录
            UIManager.instance.HideDlg<SignInDlg>();
        }));
    }
}
