/*
 * Drives one skill card in a choice panel. Init rolls a weighted tier for the given skill type,
 * writes the bonus text and sets the card art. A button press then grants the skill, either for
 * free or after a rewarded video ad. AddItem flies a copy of the card (bg[1]) toward the player,
 * and only when that move completes does it apply the bonus to PlayerControl and update RunDlg's
 * panel. Flags on RunDlg (firstBool, freeBool, freeBool2, preventBtnBool) decide whether the ad is
 * skipped, whether this pick starts the run, and whether clicks are ignored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// 选择的的卡
/// </summary>
public class ChooseItem : MonoBehaviour
{
    /// <summary>
    /// Set true when AddItem starts and reset by Init.
    /// </summary>
    [Header("是否已经点击过了")]
    public bool clickBool = false;
    [Header("购买的类型")]
    public Enums.BuyITemType buyITemType;
    [Header("获取按钮1")]
    public GameObject getBtn1;
    [Header("获取按钮2")]
    public GameObject getBtn2;
    [Header("已经领取了")]
    public GameObject ok;

    public Animation anim;
    /// <summary>
    /// The scale bg[1] is reset to before each fly animation.
    /// </summary>
    Vector3 startlocalScale = new Vector3(1f,1f,1f);

    [Header("属性描述")]
    public List<Text> textList;
    /// <summary>
    /// Sum of every weight in percentList for the current type, used as the exclusive upper bound
    /// of the roll.
    /// </summary>
    int allNum;
    /// <summary>
    /// The rolled tier, from 0 to 3. It picks the value from skillList and, for most types, the
    /// card background.
    /// </summary>
    [Header("每个卡片的加成Id")]
    int index;
    /// <summary>
    /// Weights of the first four tiers, copied from percentList. Each one is written only when
    /// skillList has that many entries, so a shorter list leaves the value from an earlier Init.
    /// </summary>
    int skill0;
    int skill1;
    int skill2;
    int skill3;
    int randomNum; 
    /// <summary>
    /// Scratch value for the bonus being applied in AddItem.
    /// </summary>
    float _value;

    /// <summary>
    /// Index into RunDlg's bgSpriteList and bgMaskList, chosen in ChangeBg.
    /// </summary>
    [Header("背景图标ID")]
    int bgId;
    [Header("背景卡片图片")]
    public List<Image> bg;
    [Header("图标")]
    public List<Image> icon;
    [Header("技能名字")]
    public List<Text> skillName;
    [Header("小图标")]
    public List<Image> icon2;
    /// <summary>
    /// Index into RunDlg's icon2SpriteList, chosen per skill type in ChangeBg.
    /// </summary>
    [Header("小图标ID")]
    int icon2Id;

    /// <summary>
    /// Recomputed in each AddItem call from the player's current hit point.
    /// </summary>
    [Header("购买成功后，图片飞到的位置")]
    Vector3 iconAminEnd = Vector3.zero;

    Vector3 startV3 = new Vector3(0,12.7f,-4.3f);
    Vector3 startQu = new Vector3(67, 0, 0);
    Vector3 v1 = new Vector3(-18, -106f, 0);
    Vector3 v2 = new Vector3(-43, -106f, 0);
    Vector3 n_size = new Vector3(1f, 1f, 1f);
    /// <summary>
    /// Used only for Skill_4 text, which shows a plain number with no percent sign.
    /// </summary>
    Vector3 i_size = new Vector3(0.8f, 0.8f, 1f);

    public void Init(Enums.BuyITemType _buyITemType) {
        // Every entry of percentList is summed, not just the first four. Any weight past the
        // fourth therefore raises allNum, and its share of the roll falls into tier 3.
        allNum = 0;
        SkillDetailedConfig skillDetailedConfig = ConfigManager.instance.skillDetailedConfig;
        for (int i = 0; i < skillDetailedConfig.GetInfo((int)_buyITemType).percentList.Count; i++)
        {
            allNum += skillDetailedConfig.GetInfo((int)_buyITemType).percentList[i];
        }

        // Each tier weight is gated on skillList's count but read from percentList, so both lists
        // must be at least that long.
        if (skillDetailedConfig.GetInfo((int)_buyITemType).skillList.Count >= 1)
        {
            skill0 = skillDetailedConfig.GetInfo((int)_buyITemType).percentList[0];
        }
        if (skillDetailedConfig.GetInfo((int)_buyITemType).skillList.Count >= 2)
        {
            skill1 = skillDetailedConfig.GetInfo((int)_buyITemType).percentList[1];
        }
        if (skillDetailedConfig.GetInfo((int)_buyITemType).skillList.Count >= 3)
        {
            skill2 = skillDetailedConfig.GetInfo((int)_buyITemType).percentList[2];
        }
        if (skillDetailedConfig.GetInfo((int)_buyITemType).skillList.Count >= 4)
        {
            skill3 = skillDetailedConfig.GetInfo((int)_buyITemType).percentList[3];
        }
        //随机数字
        randomNum = UnityEngine.Random.Range(0, allNum);
        // Cumulative-weight pick over [0, allNum); with weights 50,30,15,5 draws 0..49 give
        // index 0, 50..79 give 1, 80..94 give 2, and the rest give 3.
        if (randomNum < skill0)
        {
            //白色
            index = 0;
        }
        else if (randomNum >= skill0 && randomNum < (skill0 + skill1))
        {
            //绿色
            index = 1;
        }
        else if (randomNum >= (skill0 + skill1) && randomNum < (skill0 + skill1 + skill2))
        {
            //蓝色
            index = 2;
        }
        else
        {
            //紫色
            index = 3;
        }
        // The first pick of a run is forced to tier 0, overriding the roll.
        if (RunDlg.instance.firstBool)
        {
            index = 0;
        } 
        // Every text in textList gets the same string. A value of 10 shows as "+10%" for Skill_0
        // to Skill_6, as "+10" for Skill_4, and as "10s" for Skill_7.
        if (_buyITemType == Enums.BuyITemType.Skill_0 || _buyITemType == Enums.BuyITemType.Skill_1 || _buyITemType == Enums.BuyITemType.Skill_2 || _buyITemType == Enums.BuyITemType.Skill_3 || _buyITemType == Enums.BuyITemType.Skill_4 || _buyITemType == Enums.BuyITemType.Skill_5 || _buyITemType == Enums.BuyITemType.Skill_6)
        {
            for (int i = 0; i < textList.Count; i++)
            {
                if(_buyITemType == Enums.BuyITemType.Skill_4)
                {
                    textList[i].transform.localScale = i_size;
                    textList[i].text = "+" + skillDetailedConfig.GetInfo((int)_buyITemType).skillList[index];
                }
                else
                {
                    textList[i].text = "+" + skillDetailedConfig.GetInfo((int)_buyITemType).skillList[index] + "%";
                    textList[i].transform.localScale = n_size;
                }
             
            }
        }
        if (_buyITemType == Enums.BuyITemType.Skill_7) {
            for (int i = 0; i < textList.Count; i++)
            {
                textList[i].transform.localScale = n_size;
                textList[i].text = skillDetailedConfig.GetInfo((int)_buyITemType).skillList[index] + "s";
            }
        }
       
        // Resets the card to unclaimed: only button 1 is visible, and the claimed mark and the
        // flying copy are hidden.
        clickBool = false;

        buyITemType = _buyITemType;
        // ChangeBg reads buyITemType and index, so it must run after both are set above.
        ChangeBg();

        getBtn1.SetActive(true);
        getBtn2.SetActive(false);
        ok.SetActive(false);
        bg[1].gameObject.SetActive(false);
    }

    public void BtnClick(Button btn)
    {
        SoundManager.instance.Play(Enums.SoundId.UIBtn);
        // Dispatches on the GameObject name; any button other than GetBtn1 or GetBtn2 only plays
        // the click sound.
        switch (btn.name)
        {
            case "GetBtn1":
            case "GetBtn2":
                // The run-start sequence in AddItem clears preventBtnBool once the camera move
                // ends.
                if (RunDlg.instance.preventBtnBool)
                {
                    return;
                }
                RunDlg.instance.chooseItemAnimTime = 0;
                // With both free flags set, the skill is granted with no ad. Clearing freeBool2
                // here keeps the next click from taking the free path as well.
                if (RunDlg.instance.freeBool && RunDlg.instance.freeBool2)
                {
                    //免费事件取消掉广告 
                    RunDlg.instance.freeBool2 = false;
                    // On the first pick, clicks are blocked at once, so another card cannot start
                    // the run sequence again while the camera moves.
                    if (RunDlg.instance.firstBool)
                    {
                        RunDlg.instance.preventBtnBool = true;
                    }
                    AddItem();
                    return;
                }
                ZenroTroSDK.AdPlace _adPlace;
                // The ad placement depends on whether this is a matched race (Racing) or a
                // single-player run (BreakThrough).
                if (DatasInfo.instance.matchBool)
                {
                    //匹配
                    _adPlace = ZenroTroSDK.AdPlace.Racing;
                }
                else
                {
                    // 单机
                    _adPlace = ZenroTroSDK.AdPlace.BreakThrough;
                }
                // The callback calls AddItem without checking its bool argument.
                ZenroTroSDK.instance.ShowAd(AdType.VIDEO, _adPlace, (b) => {
                    AddItem();
                });
                break;
        }
    }
     
    // Update is called once per frame
    void Update()
    {
        
    }

    public void AddItem()
    {
        // The card is marked claimed and the ok overlay shows immediately; the bonus itself is
        // applied only when the fly move completes.
        clickBool = true;
        ok.SetActive(true);
        // A previous fly left bg[1] moved, shrunk and transparent, so it is reset to the centre,
        // opaque white and full scale before flying again.
        bg[1].transform.localPosition = Vector3.zero;
        bg[1].color = new Color(1, 1, 1, 1);
        bg[1].transform.localScale = startlocalScale;
        bg[1].gameObject.SetActive(true);
        // Projects the player's hitPoint from the game camera into viewport space, then back out
        // through the UI camera, giving a world position on the UI layer over the player.
        iconAminEnd = UIManager.instance.uiCamera.ViewportToWorldPoint(PlayerControl.instance.mCamera.WorldToViewportPoint(PlayerControl.instance.hitPoint.position));
        // The move and the shrink take 0.8 s and the fade takes 1.3 s. Only the move's completion
        // grants the reward, so the fade is still running after the bonus lands.
        Tweener moveTweener = bg[1].transform.DOMove(iconAminEnd, 0.8f);
        bg[1].transform.DOScale(Vector3.zero, 0.8f);
        bg[1].DOColor(new Color(1, 1, 1, 0), 1.3f);
        moveTweener.OnComplete(() => { 
             SoundManager.instance.Play(Enums.SoundId.ChooseItem);
             SkillDetailedConfig skillDetailedConfig = ConfigManager.instance.skillDetailedConfig;

            #region 玩家属性
            // skillList values are percentages: a value of 10 adds 0.1 to ATK_UP, and repeated
            // picks stack.
            if (buyITemType == Enums.BuyITemType.Skill_0)
            {
                EfPool.instance.CreateItem(14, PlayerControl.instance.attackHitPoint.transform.position);
                _value = skillDetailedConfig.GetInfo((int)buyITemType).skillList[index] / 100f;
                PlayerControl.instance.ATK_UP += _value;
            }
            // Raises max HP by the rounded-up percentage and current HP by the same amount, clamps
            // current HP to max, and resyncs the health bar. For example, max 255 at 10% gives
            // ceil(25.5) = 26, so max becomes 281.
            if (buyITemType == Enums.BuyITemType.Skill_1)
            {
                //血量
                int addHp = (int)Math.Ceiling(PlayerControl.instance.maxbloodVolume * skillDetailedConfig.GetInfo((int)buyITemType).skillList[index] / 100f);
                PlayerControl.instance.maxbloodVolume += addHp;
                PlayerControl.instance.bloodVolume += addHp;
                if (PlayerControl.instance.bloodVolume >= PlayerControl.instance.maxbloodVolume)
                {
                    PlayerControl.instance.bloodVolume = PlayerControl.instance.maxbloodVolume;
                }
                PlayerControl.instance.enpcHealthBar.MaxValue = (int)PlayerControl.instance.maxbloodVolume;
                PlayerControl.instance.enpcHealthBar.Value = (int)PlayerControl.instance.bloodVolume;

                EfPool.instance.CreateItem(6, PlayerControl.instance.attackHitPoint.transform.position);

                // skill_1 accumulates the total max-HP percentage taken, as a fraction.
                PlayerControl.instance.skill_1 += skillDetailedConfig.GetInfo((int)buyITemType).skillList[index] / 100f;
            }
            // The same fraction is added to DAMAGE_REDUCE and passed to AddOtherHp.
            if (buyITemType == Enums.BuyITemType.Skill_2)
            {
                EfPool.instance.CreateItem(15, PlayerControl.instance.attackHitPoint.transform.position);
                //减伤
                _value = skillDetailedConfig.GetInfo((int)buyITemType).skillList[index] / 100f;
                PlayerControl.instance.DAMAGE_REDUCE += _value;
                //吸血
                PlayerControl.instance.AddOtherHp(_value);
            }
            // Heals by a rounded-up percentage of max HP, capped at max, and leaves max unchanged.
            // For example, max 300 at 5% heals 15.
            if (buyITemType == Enums.BuyITemType.Skill_3)
            {
                //生命恢复
                int addHp = (int)Math.Ceiling(PlayerControl.instance.maxbloodVolume * skillDetailedConfig.GetInfo((int)buyITemType).skillList[index] / 100f);
                PlayerControl.instance.bloodVolume += addHp;
                if (PlayerControl.instance.bloodVolume >= PlayerControl.instance.maxbloodVolume)
                {
                    PlayerControl.instance.bloodVolume = PlayerControl.instance.maxbloodVolume;
                }
                PlayerControl.instance.enpcHealthBar.MaxValue = (int)PlayerControl.instance.maxbloodVolume;
                PlayerControl.instance.enpcHealthBar.Value = (int)PlayerControl.instance.bloodVolume;

                EfPool.instance.CreateItem(6, PlayerControl.instance.attackHitPoint.transform.position);

                PlayerControl.instance.skill_3 += skillDetailedConfig.GetInfo((int)buyITemType).skillList[index] / 100f;
            }
            // The rolled value shown on this card is not read here; picking it only sets ATK_HIKE.
            if (buyITemType == Enums.BuyITemType.Skill_4)
            {
                EfPool.instance.CreateItem(14, PlayerControl.instance.attackHitPoint.transform.position);
               //持续伤害
               PlayerControl.instance.ATK_HIKE = true;
            }
            //锁定血量
            if (buyITemType == Enums.BuyITemType.Skill_5)
            {
                EfPool.instance.CreateItem(16, PlayerControl.instance.attackHitPoint.transform.position);
                _value = skillDetailedConfig.GetInfo((int)buyITemType).skillList[index]/ 100f;
                // Skill_5, Skill_6 and Skill_7 keep the highest value picked rather than summing,
                // so a weaker card taken after a stronger one changes nothing.
                if(_value> PlayerControl.instance.skill_5)
                {
                    PlayerControl.instance.skill_5 = _value;
                }
            }
            //锁定攻击
            if (buyITemType == Enums.BuyITemType.Skill_6)
            {
                EfPool.instance.CreateItem(16, PlayerControl.instance.attackHitPoint.transform.position);
                _value = skillDetailedConfig.GetInfo((int)buyITemType).skillList[index] / 100f;
                if (_value > PlayerControl.instance.skill_6)
                {
                    PlayerControl.instance.skill_6 = _value;
                }
            }
            //冷却技能CD
            if (buyITemType == Enums.BuyITemType.Skill_7)
            {
                EfPool.instance.CreateItem(16, PlayerControl.instance.attackHitPoint.transform.position);
                // Skill_7 keeps its raw value, the seconds shown on the card, instead of dividing
                // by 100.
                _value = (skillDetailedConfig.GetInfo((int)buyITemType).skillList[index]);
                if (_value > PlayerControl.instance.skill_7)
                {
                    PlayerControl.instance.skill_7 = _value;
                }
            }


            #endregion
            SoundManager.instance.Play(Enums.SoundId.choose_pop_element_select);
            // On the first pick, this hides the panel and the start button, shows the level label
            // outside matches, and pans the camera. When the pan ends, the run starts, the AI
            // moves, clicks are unblocked and the countdown begins.
            if (RunDlg.instance.firstBool == true)
            {
                TopLevelsDlg.instance.Alpha(0, 1.2f);
                RunDlg.instance.chooseItem.gameObject.SetActive(false);

                RunDlg.instance.bg.SetActive(false);
                if (!DatasInfo.instance.matchBool)
                {
                    RunDlg.instance.nowLv.gameObject.SetActive(true); 
                }
                RunDlg.instance.btnStartObj.SetActive(false);
                PlayerControl.instance.mCameraMove(() =>
                {
                    PlayerControl.instance.uiPlayerCamera.SetActive(false);
                    PlayerControl.instance.gameStart = true;
                    EnemyPool.instance.aiMoveBool = true;
                    RunDlg.instance.preventBtnBool = false;
                    RunDlg.instance.ShowRunCountDown(true);
                    RunDlg.instance.runCountDown.goTimeBool = true;
                }, Enums.CameraState.Start);

            }
            // On a free first pick both blocks run, but the panel was just hidden, so the
            // activeInHierarchy check keeps the start button off.
            if (RunDlg.instance.freeBool||!RunDlg.instance.firstBool)
            {
                RunDlg.instance.ShowAbBtn();
                if (RunDlg.instance.chooseItem.gameObject.activeInHierarchy)//确保选择技能弹框显示
                {
                    if (!DatasInfo.instance.matchBool)
                    {
                        RunDlg.instance.btnStartObj.SetActive(true);//开始按钮
                    }
                    else
                    {
                        RunDlg.instance.btnStartObj.SetActive(false);
                    }
                   
                }


            }
            // Cleared after each completed claim, so later claims take the ad path and skip the
            // run-start block unless these flags are set again.
            RunDlg.instance.firstBool = false;
            RunDlg.instance.freeBool = false;
        });
    }

    void ChangeBg()
    {
        // The four stat skills use the tier as the background directly, Skill_4 always uses 3, and
        // Skill_5 to Skill_7 shift by one, so tier 3 reads bgSpriteList[4]. Types not listed keep
        // bgId and icon2Id from the previous call.
        switch (buyITemType)
        {
            case Enums.BuyITemType.Skill_0:
                bgId = index;
                icon2Id = 0;
                break;
            case Enums.BuyITemType.Skill_1:
                bgId = index;
                icon2Id = 2;
                break;
            case Enums.BuyITemType.Skill_2:
                bgId = index;
                icon2Id = 1;
                break;
            case Enums.BuyITemType.Skill_3:
                bgId = index;
                icon2Id = 2;
                break;
            case Enums.BuyITemType.Skill_4:
                bgId = 3;
                icon2Id = 0;
                break;
            case Enums.BuyITemType.Skill_5:
                bgId = index + 1;
                icon2Id = 0;
                break;
            case Enums.BuyITemType.Skill_6:
                bgId = index + 1;
                icon2Id = 2;
                break;
            case Enums.BuyITemType.Skill_7:
                bgId = index + 1;
                icon2Id = 0;
                break;
        }

        SkillConfig skillConfig = ConfigManager.instance.skillConfig;
        // Both card faces and the ok overlay use the same bgId, so bgSpriteList and bgMaskList
        // must be in matching order.
        bg[0].sprite = RunDlg.instance.bgSpriteList[bgId];
        bg[0].SetNativeSize();
        bg[1].sprite = RunDlg.instance.bgSpriteList[bgId];
        bg[1].SetNativeSize();

        //创建一个选中弹框显示
        ok.GetComponent<Image>().sprite = RunDlg.instance.bgMaskList[bgId];
        ok.GetComponent<Image>().SetNativeSize();
        // English shows englishName; every other language shows chineseName.
        if (AppData.instance.languageType == Enums.LanguageType.English)
        {
           
            //显示技能名字
            skillName[0].text = skillConfig.GetInfo((int)buyITemType).englishName;
            skillName[1].text = skillConfig.GetInfo((int)buyITemType).englishName;
        }
        else
        {
          
            //显示技能名字
            skillName[0].text = skillConfig.GetInfo((int)buyITemType).chineseName;
            skillName[1].text = skillConfig.GetInfo((int)buyITemType).chineseName;
        }
        //显示icon
        icon[0].sprite = RunDlg.instance.spriteList[(int)buyITemType];
        icon[0].SetNativeSize();
        icon[1].sprite = RunDlg.instance.spriteList[(int)buyITemType];
        icon[1].SetNativeSize();

        icon2[0].sprite = RunDlg.instance.icon2SpriteList[icon2Id];
        icon2[0].SetNativeSize();
        icon2[1].sprite = RunDlg.instance.icon2SpriteList[icon2Id];
        icon2[1].SetNativeSize();
    }
}
