/*
 * A level strip shown at the top during play. Init sets the scene title from ScenesInfo.scenesId
 * and the language, and can renumber the LvItme children. It then tweens itemParent so the current
 * level slides into place, and when the move ends it enlarges that item and refreshes RunDlg's
 * level text. Alpha fades the panel through its CanvasGroup and can hide the dialog once the fade
 * ends. StopDlg reaches lvInfo through the static instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TopLevelsDlg : BaseDlg
{
    public static TopLevelsDlg instance;
    /// <summary>
    /// Scale for the current level's item; every other item returns to startSiz.
    /// </summary>
    Vector3 maxSiz = new Vector3(1.3f, 1.3f, 1.3f);
    Vector3 startSiz = new Vector3(1, 1, 1);
    [Header("草地背景图片")]
    public List<Sprite> bgSprite_G;
    [Header("雪景背景图片")]
    public List<Sprite> bgSprite_S;
    [Header("办公室背景图片")]
    public List<Sprite> bgSprite_O;
    [Header("4个Item")]
    public List<Image> itemList;
    public List<Image> showObj = new List<Image>();
    public List<Text> showText = new List<Text>();
    [Header("bossIcon")]
    public Image bossIcon;
    public Transform lvInfo;
    [Header("当前关卡")]
    public Text nowLv;
    [Header("透明度设置组")]
    public CanvasGroup canvasGroup;
    [Header("动画")]
    public Animation mAnimation;
    [Header("关卡数字")]
    public List<Text> lvTextList;
    [Header("生成的关卡ID的存放的父节点")]
    public Transform itemParent;
    [Header("生成的LvItme")]
    public List<GameObject> lvItmeList;


    Vector3 end = Vector3.zero;
    void Awake()
    {
        instance = this;
    }
    private void Start()
    {
        // lvInfo sits at y -122 on long screens and -140 otherwise; StopDlg.BackMain applies the
        // same pair.
        if (App.instance.longScreen)
        {
            lvInfo.localPosition = new Vector3(0, -122, 0);
        }
        else
        {
            lvInfo.localPosition = new Vector3(0, -140, 0);
        }
    }
    public override void OnShow(object obj)
    {
        base.OnShow(obj);
    }
    /// <summary>
    /// Keeps its last value when scenesId is outside 0 to 3.
    /// </summary>
    private string _scenesName = "DENSE FORESTS";
    public void Init(bool _changeBool = false)
    {
        if(ScenesInfo.instance.scenesId == 0)
        {
            if(AppData.instance.languageType == Enums.LanguageType.English)
            {
                _scenesName = "1.DENSE FORESTS";
            }
            else
            {
                _scenesName = "1.幽绿森林";
            }
        }
        if (ScenesInfo.instance.scenesId == 1)
        {
            if (AppData.instance.languageType == Enums.LanguageType.English)
            {
                _scenesName = "2.SNOWY CHRISTMAS";
            }
            else
            {
                _scenesName = "2.冰雪圣诞";
            }
        }
        if (ScenesInfo.instance.scenesId == 2)
        {
            if (AppData.instance.languageType == Enums.LanguageType.English)
            {
                _scenesName = "3.MINI OFFICE";
            }
            else
            {
                _scenesName = "3.迷你办公";
            }
        }
        if (ScenesInfo.instance.scenesId == 3)
        {
            if (AppData.instance.languageType == Enums.LanguageType.English)
            {
                _scenesName = "4.WILD DESERT";
            }
            else
            {
                _scenesName = "4.荒野沙漠";
            }
        }
        nowLv.text = _scenesName;
        // When asked, labels items 1, 2, 3 and on in list order; entries without an LvItme are
        // skipped.
        if (_changeBool)
        {
            for (int i = 0; i < lvItmeList.Count; i++)
			{
                if(lvItmeList[i].GetComponent<LvItme>() != null)
                {
                    lvItmeList[i].GetComponent<LvItme>().lv = i + 1;
                    lvItmeList[i].GetComponent<LvItme>().lvText.text = (i + 1).ToString();
                }
			}
        }
        //关卡列表
        // The row holds the theme's own levels; level ids run on across themes of 60 levels each.
        end = new Vector3(-((AppData.instance.lv_Id - 1) % 60) * 92, -20, 0);
        // Items are spaced 92 units apart. Example: lv_Id 62 gives (62 - 1) % 60 = 1, so the row
        // moves to x -92 over 0.2 s.
        itemParent.DOLocalMove(end, 0.2f).OnComplete(() =>
        {
            RunDlg.instance.RefreshNowLv();
            for (int i = 0; i < lvItmeList.Count; i++)
            {
                // Same index as the tween target, so the enlarged item is the one just moved into
                // place.
                if (i == (AppData.instance.lv_Id - 1) % 60)
                {
                    lvItmeList[i].GetComponent<LvItme>().Init(true);
                    lvItmeList[i].transform.localScale = maxSiz;
                }
                else
                {
                    lvItmeList[i].GetComponent<LvItme>().Init(false);
                    lvItmeList[i].transform.localScale = startSiz;
                }
            }
        });
    }

    void Update()
    {
    }

    /// <summary>
    /// While teaching is 3 or less, the panel is made invisible at once and _show is ignored.
    /// Otherwise it fades to _alpha over _time; SetUpdate(true) runs the fade on unscaled time, so
    /// it plays even when timeScale is 0. When _show is false, the dialog is hidden after the fade.
    /// </summary>
    public void Alpha(float _alpha, float _time, bool _show = true)
    {
        if(AppData.instance.teaching <= 3)
        {
            canvasGroup.DOFade(0, 0);
        }
        else
        {
            Tweener mTweener = canvasGroup.DOFade(_alpha, _time).SetUpdate(true);
            mTweener.OnComplete(() =>
            {
                if (!_show)
                {
                    UIManager.instance.HideDlg<TopLevelsDlg>();
                }
            });
        }
    }
}
