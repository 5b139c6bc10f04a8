/*
 * A skin selection dialog. OnShow reads a signIn flag from its argument, initialises every
 * SkinItem from SkinConfig and selects the current player id. Select does most of the work. For an
 * owned id it makes that skin the active player, moves the shared use marker onto it and raises
 * its card. For a locked id it shows the price, or the sign-in hint for id 1. BtnClickList buys
 * through the SDK and then runs the callback stored by Select, or confirms a selection. The fields
 * index and BuyBack carry the last Select's choice over to the buttons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkinDlg : BaseDlg
{
    public static SkinDlg instance;
    public Image weapIcon;
    [Header("武器图标")]
    public List<Sprite> weapIconList;
    [Header("购买按钮")]
    public GameObject buyBtn;
    [Header("购买价格")]
    public Text butPricet;
    public List<SkinItem> skinItemList;
    [Header("选择按钮")]
    public GameObject selectBtn;
    [Header("开始按钮")]
    public GameObject playBtn;
    public Transform use;
    Action BuyBack;
    /// <summary>
    /// Skin id last passed to Select; the Buy and Select buttons act on this id.
    /// </summary>
    int index;
    [Header("登录获得")]
    public GameObject sing_In;
    [Header("进出场动画")]
    public Animation anim;
    [Header("名字")]
    public Text playerName;
    bool signIn;
    public Transform scroll_View;
    void Awake()
    {
        instance = this;
    }
    private void Start()
    {
        // On long screens the scroll list is placed at y -333; otherwise its scene position is
        // kept.
        if (App.instance.longScreen)
        {
            scroll_View.localPosition = new Vector3(0, -333, 0);
        }
    }
    public override void OnShow(object obj)
    {
        // obj must be a dictionary holding a bool under "signIn". A null argument, a missing key
        // or a non-bool value throws here.
        Dictionary<string, object> data = obj as Dictionary<string, object>;
        signIn = (bool)data["signIn"];
        UIManager.instance.ShowRewardPlayer(true);
        sing_In.SetActive(false);
        playBtn.SetActive(true);
        buyBtn.SetActive(false);
        selectBtn.SetActive(false);
        for (int i = 0; i < skinItemList.Count; i++)
        {
            skinItemList[i].Init(ConfigManager.instance.SkinConfig);
        }
        // Selecting the current player as owned places the use marker and raises that card.
        Select(AppData.instance.nowPlayerId, true);
        base.OnShow(obj);
        // After a sign-in reward, card 1 is unlocked. That is the card Select treats as obtainable
        // only by signing in.
        if(signIn)
        {
            skinItemList[1].UnLock();
        }
    }
    string str = "";
    void Init()
    {

    }

    public void BtnClickList(Button btn)
    {
        SoundManager.instance.Play(Enums.SoundId.UIBtn);
        switch (btn.name)
        {
            case "PlayBtn":
            case "ClostBtn":
                UIManager.instance.HideDlg<SkinDlg>();
                break;
            case "BuyBtn":
                // BuyBack is set only when Select was given a callback, so buying does nothing for
                // a skin shown without one. The host takes the coins and unlocks the hero, as
                // HeroItem.ActBuy does.
                if (BuyBack != null)
                {
                    // Passes the viewed index, the constants 2 and 1, the configured price and an
                    // empty string. On success the buy button's Button component is disabled, so
                    // it takes no more clicks until the next Select re-enables it.
                    MonoSingleton<ZenroTroSDK>.instance.UnlockSTW(index, 2, 1, ConfigManager.instance.SkinConfig.GetInfo(index).price, "", (isSuccess) =>
                    {
                        if (isSuccess)
                        {
                            buyBtn.GetComponent<Button>().enabled = false;
                            BuyBack();
                        }
                        else
                        {
                            // A failed unlock is shown to the player as not enough money.
                            MainLayer.instance.NoMoney();
                        }
                    });
                }
                break;
            case "SelectBtn":
                // Makes the viewed skin the active player and refreshes the preview, then reruns
                // Select as owned to redraw the list.
                AppData.instance.nowPlayerId = index;
                RewardPlayer.instance.Init(AppData.instance.nowPlayerId, true);
                PlayerControl.instance.ShowPlayerObj();
                Select(AppData.instance.nowPlayerId, true);
                break;
        }
    }

    /// <summary>
    /// _unlockBool tells whether the id is owned. Example: with current player 0, Select(2, false)
    /// leaves nowPlayerId at 0, so the else branch highlights card 2 and shows Buy with skin 2's
    /// price.
    /// </summary>
    public void Select(int _id, bool _unlockBool, Action callBack = null)
    {
        // Re-enables the button after the disable done by a successful purchase.
        buyBtn.GetComponent<Button>().enabled = true;
        index = _id;
        if (_unlockBool)
        {
            // For an owned skin the active player changes at once, so the index == nowPlayerId
            // branch below always runs for it.
            AppData.instance.nowPlayerId = index;
            RewardPlayer.instance.Init(AppData.instance.nowPlayerId, true);
            PlayerControl.instance.ShowPlayerObj();
            for (int i = 0; i < skinItemList.Count; i++)
            {
                skinItemList[i].select.SetActive(false);
                if (index == i)
                {
                    skinItemList[i].use.SetActive(true);
                }
                else
                {
                    skinItemList[i].use.SetActive(false);
                }
            }
        }
        playerName.text = ConfigManager.instance.SkinConfig.GetInfo(index).nameEnglish;

        // weapIconList is indexed by skin id, so it needs one entry per skin.
        weapIcon.sprite = weapIconList[index];
        weapIcon.SetNativeSize();
        // The preview shows the viewed skin even when it is not owned.
        RewardPlayer.instance.Init(index, true);
        sing_In.SetActive(false);
        if (index == AppData.instance.nowPlayerId)
        {
            // Card 1 hides its lock once it becomes the active player.
            if(index == 1)
            {
                skinItemList[1].lockObj.SetActive(false);
            }
            playBtn.SetActive(true);
            buyBtn.SetActive(false);
            selectBtn.SetActive(false);
            // The single use marker is re-parented into the active card's center and zeroed, so it
            // moves with that card.
            use.SetParent(skinItemList[AppData.instance.nowPlayerId].center);
            use.localPosition = Vector3.zero;
        }
        else
        {
            for (int i = 0; i < skinItemList.Count; i++)
            {
                if (index == i)
                {
                    skinItemList[i].select.SetActive(true);
                }
                else
                {
                    skinItemList[i].select.SetActive(false);
                }    
            }
            if (_unlockBool)
            {
                playBtn.SetActive(true);
                buyBtn.SetActive(false);
            }
            else
            {
                playBtn.SetActive(false);
                buyBtn.SetActive(true);
                selectBtn.SetActive(false);
                butPricet.text = ConfigManager.instance.SkinConfig.GetInfo(index).price.ToString();
            }
            // Skin 1 cannot be bought. When it is not owned, every action button is hidden and the
            // sign-in hint is shown instead.
            if (index == 1 && !_unlockBool)
            {
                sing_In.SetActive(true);
                playBtn.SetActive(false);
                buyBtn.SetActive(false);
                selectBtn.SetActive(false);
            }
        }
        // Cleared on every call, so a callback from an earlier Select cannot fire for a different
        // skin.
        BuyBack = null;
        if (callBack != null)
        {
            BuyBack = callBack;
        }
        // Only owned selections lift the chosen card's center by 30 units and drop the others to
        // 0. Locked previews leave card positions as they were.
        if (_unlockBool)
        {
            for (int i = 0; i < skinItemList.Count; i++)
            {
                if (index == i)
                {
                    skinItemList[i].center.localPosition = new Vector3(0, 30, 0);
                }
                else
                {
                    skinItemList[i].center.localPosition = new Vector3(0, 0, 0);
                }
            }
        }
    }

    void Update()
    {
    }
}
