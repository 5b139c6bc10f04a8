/*
 * Sets up the level's surroundings from a single ground-type index. That index selects the active
 * ground object, camera background colour, ambient colours and door list. Init also writes the
 * next level number onto the door signs. OpenDoor and ShowHideGlowLines drive the exit doors and
 * portal effect for the current ground. GroundInfo exposes itself through a static instance
 * assigned in Awake.
 */
using System;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

[Serializable]
public class DoorInfo
{
    [Header("门")] public List<OpenDoor> openDoorList;
}

[Serializable]
public class ColorInfo
{
    [Header("颜色")] public List<Color> color;
}

//关卡周边环境信息
public class GroundInfo : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the most recently awakened GroundInfo is the one other code reaches.
    /// </summary>
    public static GroundInfo instance;

    [Header("关卡地图类型")] public List<GameObject> groundList;

    [Header("过关开门")] public List<DoorInfo> doorInfoList;

    [Header("当前场景的id")] public int groundTpye;

    [Header("过关，传送门")] public ParticleSystem glowLines;

    [Header("环境光颜色")] public List<ColorInfo> colorInfo;

    [Header("灯光")] public List<GameObject> lightList;

    [Header("摄像机颜色")] public List<Color> cameraColor;

    [Header("门牌上的下一关卡数")] public List<TextMeshPro> nowLvList;


    private void Awake()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// 关卡配置获取到的指定关卡环境
    /// </summary>
    /// <param name="_groundTpye"></param>
    public void Init(int _groundTpye)
    {
        groundTpye = _groundTpye;
        // _groundTpye must be a valid index into cameraColor, groundList's range and colorInfo.
        // Each ColorInfo needs at least three colours, used in order as sky, equator and ground.
        PlayerControl.instance.mCamera.backgroundColor = cameraColor[groundTpye];
        for (int i = 0; i < groundList.Count; i++)
        {
            if (i == groundTpye)
            {
                groundList[i].SetActive(true);
            }
            else
            {
                groundList[i].SetActive(false);
            }
        }

        RenderSettings.ambientSkyColor = colorInfo[groundTpye].color[0];
        RenderSettings.ambientEquatorColor = colorInfo[groundTpye].color[1];
        RenderSettings.ambientGroundColor = colorInfo[groundTpye].color[2];
        for (int i = 0; i < lightList.Count; i++)
        {
        }

        //门牌上的显示的关卡数
        for (int i = 0; i < nowLvList.Count; i++)
        {
            if (DatasInfo.instance.matchBool)
            {
                // In match mode the sign shows the levels left. Example: matchLevelCount 10 with 3
                // entries in mtachNun shows 7.
                nowLvList[i].text = (DatasInfo.instance.matchLevelCount - DatasInfo.instance.mtachNun.Count)
                    .ToString();
            }else if (AppData.instance.lv_Id % 60 == 0)
            {
                // Any lv_Id that is a multiple of 60, including 0, shows "通关" instead of a number.
                nowLvList[i].text = "通关";
            }
            else
            {
                // Once teaching passes 3, the sign follows lv_Id; otherwise it follows teaching.
                // Examples: lv_Id 61 shows 2, and teaching 2 shows 3.
                if (AppData.instance.teaching > 3)
                {
                    nowLvList[i].text = (AppData.instance.lv_Id % 60 + 1).ToString();
                }
                else
                {
                    nowLvList[i].text = (AppData.instance.teaching % 60 + 1).ToString();
                }
            }
        }
    }

    public void OpenDoorInit()
    {
    }

    /// <summary>
    /// 过关类型门的开关 
    /// </summary>
    /// <param name="_init">是否是初始化关闭的</param>
    public void OpenDoor(bool _init)
    {
        for (int i = 0; i < doorInfoList.Count; i++)
        {
            for (int j = 0; j < doorInfoList[i].openDoorList.Count; j++)
            {
                // Every DoorInfo entry is visited, but only the doors of the current ground are
                // acted on.
                if (groundTpye == i)
                {
                    if (_init)
                    {
                        doorInfoList[i].openDoorList[j].Init();
                    }
                    else
                    {
                        doorInfoList[i].openDoorList[j].OpenDoorIng();
                    }
                }
            }
        }
    }

    //传送门特效开关
    public void ShowHideGlowLines(bool _show)
    {
        glowLines.gameObject.SetActive(_show);
        // Play runs only when showing; hiding just deactivates the particle object.
        if (_show)
        {
            glowLines.Play();
        }
    }
}
