/*
 * Each time the object is enabled, sets headImg to the local user's saved avatar for
 * PeopleType.My, or to DatasInfo's otherHead for any other type. Nothing happens if headImg is
 * unassigned, and nameText is not written here.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 头像根节点
/// </summary>
public class AvatarRoot : MonoBehaviour
{
    [Header("人物类型")]
    public Enums.PeopleType peopleType;
    [Header("人物类型")]
    public Image headImg;
    [Header("名字")]
    public Text nameText;

    void OnEnable()
    {
        if(peopleType ==Enums.PeopleType.My)
        {
            if (headImg != null)
            {
                DatasInfo.instance.ChangeHeadImg(headImg, AppData.instance.userConfig.headAvatar);
            }
        }
        else
        {
            if (headImg != null)
            {
                DatasInfo.instance.ChangeHeadImg(headImg, DatasInfo.instance.otherHead);
            }
        }
      
    }
    void Update()
    {
        
    }
}
