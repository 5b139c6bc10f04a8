/*
 * Sets a level-select icon from one of three sprite sets chosen by the current scene id. Each set
 * is indexed by two flags: whether this is the current level and whether the item type is Natural.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 每个选择的关卡item
/// </summary>
public class LvItme : MonoBehaviour
{
    /// <summary>
    /// 背景图片
    /// </summary>
    [Header("背景图片")]
    List<Sprite> bgSpriteList = new List<Sprite>();
    /// <summary>
    /// 图片内容
    /// </summary>
    [Header("图标")]
    public Image icon;
  
    [Header("关卡数")]
    public int lv;
    [Header("关卡数文本")]
    public Text lvText;
    public Enums.LvItmeType lvItmeType;

    /// <summary>
    /// For scene ids 0, 1 and 2 the sprite list comes from TopLevelsDlg, and any other id keeps the
    /// previous list. The index is 1 for a current Natural level, 3 for a current level of another
    /// type, 0 for a Natural level that is not current, and 2 otherwise, so each list needs at
    /// least four sprites.
    /// </summary>
    public void Init(bool nowBool)
    {
        if (ScenesInfo.instance.scenesId == 0)
        {
            bgSpriteList = TopLevelsDlg.instance.bgSprite_G;

        }
        if (ScenesInfo.instance.scenesId == 1)
        {
            bgSpriteList = TopLevelsDlg.instance.bgSprite_S;

        }
        if (ScenesInfo.instance.scenesId == 2)
        {
            bgSpriteList = TopLevelsDlg.instance.bgSprite_O;

        }
        if (nowBool)
        {
            if (lvItmeType == Enums.LvItmeType.Natural)
            {
                icon.sprite = bgSpriteList[1];

            }
            else
            {
                icon.sprite = bgSpriteList[3];
            }
        }
        else
        {
            if (lvItmeType == Enums.LvItmeType.Natural)
            {
                icon.sprite = bgSpriteList[0];

            }
            else
            {
                icon.sprite = bgSpriteList[2];
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

  
}
