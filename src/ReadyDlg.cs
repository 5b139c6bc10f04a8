/*
 * Pre-level briefing. OnShow raises the UI camera and shows the level number, the time or step
 * limit, and a count of each enemy type in the scene. It also freezes enemy AI and the player.
 * Update then counts frames, and after showTime1 of them it plays the exit animation. When that
 * ends, the camera depth is lowered, AI and player are released, and the dialog hides.
 */
using DG.Tweening;
using Enums;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ReadyDlg : BaseDlg
{
    public static ReadyDlg instance;

    [Header("进出场动画")]
    public Animation anim;

    [Header("目标iocn图标")]
    public List<Sprite> iconSprite;

    [Header("当前关卡")]
    public Text lv;

    [Header("当前关卡类型的图标")]
    public Image gameType;
    [Header("当前关卡的步数或者时间")]
    public Text timeText;

    [Header("游戏的图标")]
    public List<Sprite> gameTypeSprite;

    int gameTypeId;
    int timeNum;

    /// <summary>
    /// Distinct enemy ids of the scene in first-seen order. The entry at the same index in
    /// aIEnemyIdListNum holds how many of that id appear.
    /// </summary>
    public List<int> aIEnemyIdListType;
    public List<int> aIEnemyIdListNum;

    /// <summary>
    /// ShowTime counts this in frames, not seconds, so 180 frames is about three seconds at 60 fps.
    /// </summary>
    [Header("展示多少秒后自动消失")]
    int showTime1 = 180;
    int showTime2;
    bool showBool = true;

    [Header("生成的item的父节点")]
    public Transform itemParent;

    public GameObject item;

    public Camera uiCamera;

    Vector3 itemScale = new Vector3(1, 1, 1);
    Quaternion itemRotation = Quaternion.Euler(0, 0, 0);

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 显示
    /// </summary>
    public override void OnShow(object obj)
    {
        // Depth 10 draws this camera over the others; ShowTime sets it back to 2 when the dialog
        // closes.
        uiCamera.depth = 10;
        if (ScenesInfo.instance.gameType == GameType.time)
        {
            gameTypeId = 0;
            timeNum = ScenesInfo.instance.allTime;
        }
        else
        {
            gameTypeId = 1;
            timeNum = ScenesInfo.instance.steps;
        }

        int lvId = AppData.instance.lv_Id;
        // Maps the level id into the range 1 to 60: 61 gives 1, 125 gives 5, and 120 gives 60
        // rather than 0.
        if (lvId % 60 == 0)
        {
            lvId = 60;
        }
        else
        {
            lvId = lvId % 60;
        }
        if (AppData.instance.languageType == LanguageType.Chinese)
        {
            lv.text = "关卡:" + lvId;
        }
        else
        {
            lv.text = "Level:" + lvId;
        }

        timeText.text = timeNum.ToString();

        gameType.sprite = gameTypeSprite[gameTypeId];
        gameType.SetNativeSize();//把图片大小变为原始大小

        aIEnemyIdListNum = new List<int>();

        aIEnemyIdListType = ScenesInfo.instance.aIEnemyIdList;
        // Distinct followed by ToList builds a new list, so the scene's own list is left
        // unchanged. Example: [3,5,3,3] gives types [3,5], and the loops below give counts [3,1].
        aIEnemyIdListType = aIEnemyIdListType.Distinct().ToList();
        for (int i = 0; i < aIEnemyIdListType.Count; i++)
        {
            aIEnemyIdListNum.Add(0);
        }

        for (int i = 0; i < aIEnemyIdListType.Count; i++)
        {
            for (int j = 0; j < ScenesInfo.instance.aIEnemyIdList.Count; j++)
            {
                if (aIEnemyIdListType[i] == ScenesInfo.instance.aIEnemyIdList[j])
                {
                    aIEnemyIdListNum[i] = aIEnemyIdListNum[i] + 1;
                }
            }
        }

        // Enemies and player stay frozen until ShowTime's exit callback sets both flags back to
        // true.
        EnemyPool.instance.aiMoveBool = false;
        PlayerControl.instance.gameStart = false;

        base.OnShow(obj);
        showTime2 = 0;
        showBool = true;//开始计时
        CreateItem();
    }

    void Update()
    {
        ShowTime();
    }

    /// <summary>
    /// 展示多少秒后自动消失
    /// </summary>
    void ShowTime()
    {
        if (showBool)
        {
            // Increments once per frame, so the real delay varies with frame rate.
            showTime2++;
            if (showTime2 >= showTime1)
            {
                showBool = false;
                showTime2 = 0;
                anim.Play("CenterOut");
                StartCoroutine(MonoSingleton<UIManager>.instance.AnimListener(anim, "CenterOut",
                    () =>
                    {
                        uiCamera.depth = 2;
                        EnemyPool.instance.aiMoveBool = true;
                        PlayerControl.instance.gameStart = true; 
                        MonoSingleton<UIManager>.instance.HideDlg<ReadyDlg>(false);
                    }));
            }
        }
    }

    /// <summary>
    /// 创建item
    /// </summary>
    void CreateItem()
    {
        // One child means only the template is present. Five copies are then added once, giving
        // six slots for every later show.
        if (itemParent.childCount == 1)
        {
            for (int i = 0; i < 5; i++)
            {
                GameObject obj = Instantiate(item, itemParent);
                obj.transform.localScale = itemScale;
                obj.transform.localRotation = itemRotation;
            }
        }

        for (int i = 0; i < itemParent.childCount; i++)
        {
            // Slots beyond the number of distinct enemy types are hidden, and types beyond the
            // number of slots get no slot.
            if (i < aIEnemyIdListType.Count)
            {
                itemParent.GetChild(i).gameObject.SetActive(true);
                itemParent.GetChild(i).GetComponent<ReadyItem>().Init(aIEnemyIdListType[i], aIEnemyIdListNum[i]);
            }
            else
            {
                itemParent.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
}
